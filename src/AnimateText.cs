/*
 * Builds a text animation in the chosen style on Start, parents its text object to anchor, and
 * steps it from Update once timeDelay runs out. Pressing Space rebuilds and replays it.
 */
using UnityEngine;

public class AnimateText : MonoBehaviour
{
	public TextAnimationStyle textAnimationStyle = TextAnimationStyle.Type;
	public string text = string.Empty;
	public float frameDelay = 1.0f;
	public float timeDelay = 0.0f;
	public Transform anchor;
	public TextStyle style;
	
	private TextAnimation animator = null;
	private int t = 0;
	
	public void Start()
	{
		// Empty text only logs a warning and leaves no animator.
		if (this.text == string.Empty) {
			Debug.LogWarning("No text on " + gameObject.name);
			return;
		}
		
		switch (textAnimationStyle) {
		case TextAnimationStyle.None:
			this.animator = new NoTextAnimation(this.text, this.style);
			break;
		
		case TextAnimationStyle.Type:
			this.animator = new TypeTextAnimation(this.text, this.style);
			break;
		
		case TextAnimationStyle.Slide_Left:
			this.animator = new SlideTextAnimation(this.text, this.style, TextDirection.left);
			break;
		
		case TextAnimationStyle.Slide_Right:
			this.animator = new SlideTextAnimation(this.text, this.style, TextDirection.right);
			break;
		
		// The zoom styles reuse SlideTextAnimation with the In and Out directions.
		case TextAnimationStyle.Zoom_In:
			this.animator = new SlideTextAnimation(this.text, this.style, TextDirection.In);
			break;
		
		case TextAnimationStyle.Zoom_Out:
			this.animator = new SlideTextAnimation(this.text, this.style, TextDirection.Out);
			break;
		}
		
		this.animator.Start();
		
		this.animator.textObject.transform.parent = this.anchor;
		this.animator.textObject.transform.position = this.anchor.position;
	}
	
	public void Update()
	{
		if (this.timeDelay > 0.0f) {
			this.timeDelay -= Time.deltaTime;
		}
		else {
			// Destroys the current text object, rebuilds through Start and restarts the frame
			// count, replaying even a finished animation.
			if (Input.GetKeyDown(KeyCode.Space) && this.animator != null) {
				Destroy(this.animator.textObject);
				this.animator = null;
				Start();
				t = 0;
			}
			else {
				// t counts frames, not seconds. With frameDelay 1.0, Step runs when t reaches 2,
				// so on every second frame. Once Step returns false, t = -1 stops further
				// stepping.
				if (this.animator != null && this.t >= 0) {
					this.t++;
					if (this.t > this.frameDelay) {
						if (this.animator.Step()) {
							this.t = 0;
						}
						else {
							this.t = -1;
						}
					}
				}
			}
		}
	}
	
	public bool IsPlaying()
	{
		return (this.animator)
			   ? this.animator.IsPlaying()
			   : false;
	}
}
