/*
 * Shows the normal JJ sprite at rest and plays the win animation on request, restoring the stored
 * sprite five seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteChangeJJ : MonoBehaviour {

    public Sprite currentSprite;

    void Start()
    {
        GetComponent<Animator>().enabled = false;
        currentSprite = UIManager.Instance.normalSpriteJJ;
        GetComponent<Image>().sprite = currentSprite;
        GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }

    public void SpriteChange()
    {
        GetComponent<Animator>().enabled = false;
        GetComponent<Image>().sprite = currentSprite;
        GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }
    public void PlayAnimation()
    {
        GetComponent<Animator>().enabled = true;
        // SpriteChange then stops the Animator and puts currentSprite back at full opaque white,
        // undoing what the animation left on the Image.
        Invoke("SpriteChange", 5);
        GetComponent<Animator>().Play("WinAnim");
    }
}
