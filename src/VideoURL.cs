using UnityEngine;

public class VideoURL : MonoBehaviour
{
	public string URL;
	
	public bool GuiPlayVideo()
	{
		// Save the current sleep mode
		float sleepMode = Screen.sleepTimeout;
		
		// Disable sleep mode while playing the Video
		Screen.sleepTimeout = 0;
		
		// Play Video
		iPhoneUtils.PlayMovieURL(Config.ASSETS_URL + URL, Color.black, 
			iPhoneMovieControlMode.Full, iPhoneMovieScalingMode.AspectFit);
		
		// Reset sleep mode
		Screen.sleepTimeout = sleepMode;
		
		return true;
	}
}
