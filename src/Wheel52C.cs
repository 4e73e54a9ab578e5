/*
 * Drives a wheel's centre display: it plays Animator clips on the centre wheel, fires a coin
 * particle burst, and tweens a power-spin image and the shared ResultJJ display.
 * ScalePowerModeOnSpin records the spin mode and shrinks the image into a small offset spot.
 * ShowPowerModeOnReset reads that recorded mode to start endless pulse tweens, and CancelTweens
 * stops them and snaps everything back to the shrunk placement. The image is shown only while
 * GameController.Instance.playerBonus is true. The coin particle system is created in Awake and
 * destroyed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Aptitude;

public class Wheel52C : MonoBehaviour {

    public ParticleSystem centreWheelHit { get; set; }
    public Sprite[] powerValSprite;
    public GameObject centerWheel;
    private bool firstRun;
    public GameObject coinPSPrefab;
    public ParticleSystem coinPS { get; set; }
    public Image powerSpinImg;
    public Animator animator;

    void Awake()
    {
        // Any Animator assigned in the Inspector is replaced here by the one on centerWheel.
        animator = this.centerWheel.GetComponent<Animator>();
        firstRun = true;
        // The coin effect is parented to the centre wheel at its local origin and scale 0.66. It
        // stays hidden until ThrowCoins.
        coinPS = GameObject.Instantiate (coinPSPrefab).GetComponent<ParticleSystem> ();
        coinPS.gameObject.SetActive (false);
        coinPS.transform.SetParent (centerWheel.transform);
        coinPS.transform.localPosition = new Vector3 (0, 0, 0);
        coinPS.transform.localScale = new Vector3 (0.66f, 0.66f, 0.66f);

        powerSpinImg.gameObject.SetActive (false);

        animator.Play("idle");
    }

    public void StartCenterWheelRotation(string clip){
        // A zero-length cross-fade switches to the clip at once, like Play, but from whatever
        // state is current.
        animator.CrossFade (clip, 0);
    }

    public void StopCenterWheelRotation(string clip){
        animator.Play (clip);
    }

    public void CancelTweens(){
        // Child 0, child 1 and the root are all cancelled so no pulse loop from
        // ShowPowerModeOnReset survives. Alpha is forced back to 1 because the fade may have
        // stopped mid-cycle.
        LeanTween.cancel(UIManager.Instance.ResultJJ.GetChild(0).gameObject);
        LeanTween.cancel(UIManager.Instance.ResultJJ.GetChild(1).gameObject);
        LeanTween.cancel(UIManager.Instance.ResultJJ.gameObject);
        UIManager.Instance.ResultJJ.GetComponent<CanvasGroup>().alpha=1;

        powerSpinImg.gameObject.SetActive (false);
        powerSpinImg.color=new Color (255f, 255f, 255f, 255f);
        LeanTween.cancel(powerSpinImg.GetComponent<RectTransform>());
        // These values match the end state of ScalePowerModeOnSpin's 0.3 s tweens.
        powerSpinImg.transform.localPosition = new Vector3 (-10,-55,0);
        powerSpinImg.transform.localScale=new Vector3 (0.5f, 0.5f,1);
    }

    public void ThrowCoins () {
        coinPS.gameObject.SetActive (true);
        coinPS.Play ();

        AudioManager.Instance.PlayEffects (AudioManager.Effects.COIN_ANIMATION);
    }

    public void ShowPowerModeBeforeSpin(int powerSpinValue, bool powerSpinMode) {

    }

    public void ShowPowerModeAfterSpin(int powerSpinValue, bool powerSpinMode) {

    }

    public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode) {
        coinPS.gameObject.SetActive (false);
        // This branches on the mode stored by the last ScalePowerModeOnSpin call, not the
        // powerSpinMode argument. Before any such call it is false, so only the coins are hidden.
        if (prevSpinMode) {
            LeanTween.cancel(powerSpinImg.GetComponent<RectTransform>());
            LeanTween.cancel(UIManager.Instance.ResultJJ.GetChild(0).gameObject);
            LeanTween.cancel(UIManager.Instance.ResultJJ.GetChild(1).gameObject);
            LeanTween.cancel(UIManager.Instance.ResultJJ.gameObject);
            powerSpinImg.transform.localPosition =new Vector3 (-10,10,0);
            powerSpinImg.transform.localScale =new Vector3 (1,1,1);
            // The image ping-pongs between full size and zero. With int.MaxValue loops it runs
            // until CancelTweens or another cancel stops it.
            LeanTween.scale(powerSpinImg.gameObject, new Vector3(0f, 0f, 0f), 1f).setLoopPingPong(int.MaxValue);
            if (GameController.Instance.playerBonus) {
                UIManager.Instance.ResultJJ.localPosition = new Vector3 (-10,10);
            }
            else {
                UIManager.Instance.ResultJJ.localPosition = new Vector3 (-10,10);     
            }
            // Alpha starts at 0 so the looping fade pulses the result display in from invisible;
            // CancelTweens stops the fade and restores alpha to 1.
            UIManager.Instance.ResultJJ.GetComponent<CanvasGroup>().alpha=0;
            LeanTween.alphaCanvas(UIManager.Instance.ResultJJ.GetComponent<CanvasGroup>(), 1f, 1f).setLoopPingPong(int.MaxValue);
        }
    }

    public void ShowPowerModeOnSpin(bool powerSpinMode, int powerSpinValue) {
        LeanTween.cancel(powerSpinImg.rectTransform);
        powerSpinImg.color = new Color32 (255, 255, 255, 255);
        if (powerSpinMode) {
            // Value 0 and value 1 both pick sprite 0, and value 3 picks sprite 2. powerValSprite
            // must hold at least powerSpinValue entries.
            powerSpinImg.sprite = powerValSprite [(powerSpinValue == 0) ? 0 : powerSpinValue - 1];
        }
        else {
            powerSpinImg.sprite = powerValSprite [0];
        }
        powerSpinImg.transform.localScale = new Vector3 (1, 1, 1);
        // Short 0.1 s tweens settle the image at full scale, local Y -10 and full opacity, undoing
        // the shrunk placement.
        LeanTween.scale (powerSpinImg.rectTransform, new Vector3 (1f,1f,1f), 0.1f);
        LeanTween.moveLocalY (powerSpinImg.gameObject, -10, 0.1f);
        LeanTween.alpha (powerSpinImg.gameObject, 1, 0.1f);
        if (GameController.Instance.playerBonus) {
            powerSpinImg.gameObject.SetActive (true);
        }
        else {
            powerSpinImg.gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// Mode and value from the last ScalePowerModeOnSpin call; ShowPowerModeOnReset reads the mode.
    /// </summary>
    private bool prevSpinMode;
    private int prevSpinValue;
    public void ScalePowerModeOnSpin(int powerSpinValue, bool powerSpinMode) {
        this.prevSpinMode = powerSpinMode;
        this.prevSpinValue = powerSpinValue;
        // Earlier scale and move tweens on the image are cancelled so they cannot fight the new
        // ones started below.
        LeanTween.cancel(powerSpinImg.rectTransform);
        if (powerSpinMode) {
            powerSpinImg.sprite = powerValSprite [(powerSpinValue == 0) ? 0 : powerSpinValue - 1];
            UIManager.Instance.ResultJJ.localPosition = new Vector3 (-10f, 10f);
        }
        else {
            powerSpinImg.sprite = powerValSprite [0];
            UIManager.Instance.ResultJJ.localPosition = new Vector3 (-10f, 10f);
        }
        if (GameController.Instance.playerBonus) {
            powerSpinImg.gameObject.SetActive (true);
            UIManager.Instance.ResultJJ.localPosition = new Vector3 (-10f, 10f);
        }
        else {
            powerSpinImg.gameObject.SetActive (false);
            UIManager.Instance.ResultJJ.localPosition = new Vector3 (-10f, 10f);
        }
        LeanTween.cancel(powerSpinImg.rectTransform);
        powerSpinImg.color=new Color (255f, 255f, 255f, 255f);
        // Over 0.3 s the image shrinks to half size and slides to (-10, -55), the spot
        // CancelTweens snaps to.
        LeanTween.scale (powerSpinImg.GetComponent<RectTransform>(), new Vector3 (0.5f,0.5f,0.5f), 0.3f);
        LeanTween.moveLocal (powerSpinImg.gameObject, new Vector3 (-10,-55,0), 0.3f);
    }

    void OnDestroy () {
        // coinPS is still null if Awake never ran, so the check avoids dereferencing it.
        if (coinPS != null) {
            Destroy (coinPS.gameObject);
        }
    }
}
