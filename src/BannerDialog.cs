/*
 * Hides both banner buttons at start; closing the dialog deactivates it, shows the buttons again
 * and clears showBanner on the parent's LobbyCS.
 */
using UnityEngine;

public class BannerDialog : MonoBehaviour {
    public GameObject bannerTCBtn;
    public GameObject bannerTezBtn;

    // Use this for initialization
    void Start () {
        bannerTCBtn.SetActive(false);
        bannerTezBtn.SetActive(false);
    }

    public void OnCloseDialog ()
    {
        gameObject.SetActive (false);
        bannerTCBtn.SetActive(true);
        bannerTezBtn.SetActive(true);
        transform.parent.GetComponent<LobbyCS>().showBanner = false;
    }
}
