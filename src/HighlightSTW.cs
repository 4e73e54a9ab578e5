/*
 * Plays or stops the WheelFrame animation on a frame object; stopping disables its Animator and
 * puts frameImage back, so the frame is left on that sprite rather than on an animation frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighlightSTW : MonoBehaviour
{
	public GameObject frame;
	Animator animator;
	public Sprite frameImage;

	public GameObject HighLightBG;

	// Use this for initialization
	void Start()
    {
		animator = frame.GetComponent<Animator>();
		StopHighlightAnim();
    }

    public void Reset(){
        HighLightBG.SetActive(false);
    }

	public void PlayHighlightAnim()
	{
		animator.enabled = true;
		animator.speed = 1f;
		animator.CrossFade("WheelFrame", 0f);
	}

	public void StopHighlightAnim()
	{

		// animator stays null until Start runs, so an earlier stop does nothing.
		if (animator != null)
		{
			animator.speed = 1f;
			animator.enabled = false;
			frame.GetComponent<Image>().sprite = frameImage;
		}
	}
}
