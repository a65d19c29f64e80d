using UnityEngine;

public class AnimTrigger : MonoBehaviour {

    public GameObject[] ObjectsToPlay;    												// Array List of Objects we want to play
    private bool bIsPlaying;
    
	/// <summary>
	/// Play each Animation linked to these objects if there is some.
	/// </summary>
	/// <returns><c>true</c>, if play was gui-ed, <c>false</c> otherwise.</returns>
	public bool GuiPlay()
	{
		if (bIsPlaying == false) {
			// Play our ObjectsToPlay array
			for (int i = 0; i < ObjectsToPlay.Length; i++) {
				// Play Animation
				Animation animation = ObjectsToPlay[i].animation;
				if (animation)
					animation.Play();		
				
				// Play Sound
				AudioSource sound = ObjectsToPlay[i].GetComponent<AudioSource>();
				if (sound)
					sound.Play();
			}
			
			// Set so it doesnt repeat
			bIsPlaying = true;
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Gets a value indicating whether this instance is playing.
	/// </summary>
	/// <returns><c>true</c> if this instance is playing; otherwise, <c>false</c>.</returns>
	public bool GetIsPlaying()
	{
		return bIsPlaying;
	}
}
