// A plain stand-in for the sprite library's animated sprite (PackedSprite), written for this project.
// It keeps what would be drawn: hidden or not, the animation playing, paused or not, colour and size.
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	public float width, height;
	public int animIndex = -1;	// the animation last started by PlayAnim, -1 once stopped
	public bool paused;
	public Color color = Color.white;
	bool hidden;

	public void Hide(bool tf) { hidden = tf; }
	public bool IsHidden() { return hidden; }

	public void PlayAnim(int index) { animIndex = index; paused = false; }
	public void PauseAnim() { paused = true; }
	public void UnpauseAnim() { paused = false; }
	public void StopAnim() { animIndex = -1; paused = false; }

	public bool Animating
	{
		get { return animIndex >= 0 && !paused; }
		set { paused = !value; }
	}

	public void SetColor(Color c) { color = c; }
}
