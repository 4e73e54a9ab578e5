/*
 * Drives the wheel's visuals: the center wheel's Animator clips, a coin particle burst and a
 * power-spin badge image animated with LeanTween, plus the shared result text from UIManager.
 * Awake creates the coin particle system from its prefab, parents it hidden under the center
 * wheel, ThrowCoins shows and plays it, and OnDestroy removes it. ShowPowerModeOnSpin records the
 * spin mode and value so that ShowPowerModeOnReset can restore the badge's visibility later. Until
 * a spin has been recorded, the stored mode is false and a reset hides the badge.
 */
using UnityEngine;
using UnityEngine.UI;
using Aptitude;


public class Wheel : MonoBehaviour {
	public GameObject centerWheel;

	public Sprite[] powerValSprite;
	public Image powerSpinImg;
    public GameObject coinPSPrefab;

    ParticleSystem _coinPS;
    public ParticleSystem coinPS { 
        get => _coinPS; 
        set => _coinPS = value; 
    }
    /// <summary>
    /// Set true in Awake and cleared by the first StartCenterWheelRotation, so it marks that no
    /// rotation has started yet.
    /// </summary>
    public bool firstRun = true;

	private bool prevSpinMode;
	private int prevSpinValue;

    private void Awake()
    {
        firstRun = true;
		Animator animator = centerWheel.GetComponent<Animator>();

        // The instance is created unparented. SetParent keeps its world transform, so local
        // position and scale are set afterwards to centre it on the wheel at 0.66 scale. It stays
        // inactive until ThrowCoins.
        coinPS = Instantiate(coinPSPrefab).GetComponent<ParticleSystem> ();
        coinPS.gameObject.SetActive(false);
        coinPS.transform.SetParent(centerWheel.transform);
        coinPS.transform.localPosition = new Vector3(0,0,0);
        coinPS.transform.localScale = new Vector3(0.66f,0.66f,0.66f);
    }

    public void StartCenterWheelRotation(string clip) {
        firstRun = false;
        Animator animator = centerWheel.GetComponent<Animator>();
		// A zero fade duration switches to the clip immediately, with no blend.
		animator.CrossFade(clip, 0);
    }
    public void StopCenterWheelRotation(string clip)
    {
        Animator animator = centerWheel.GetComponent<Animator>();
        animator.CrossFade(clip, 0);
    }

    public void Reset(){
	}
		
		
	public void CancelTweens(){
        powerSpinImg.gameObject.SetActive(false);
		// Expects the center wheel's first child to carry an Image. Pending tweens are cancelled
		// before the 0.3s fade to zero alpha so they don't fight the fade.
		Image img = centerWheel.transform.GetChild(0).GetComponent<Image>();
		LeanTween.cancel(img.GetComponent<RectTransform>());
		LeanTween.alpha(img.GetComponent<RectTransform>(), 0, 0.3f);
	}

	public void ThrowCoins(){
        coinPS.gameObject.SetActive(true);
        coinPS.Play();
        // The coin sound is triggered together with the burst.
        AudioManager.Instance.PlayEffects(AudioManager.Effects.COIN_ANIMATION);
	}

	public void ShowPowerModeBeforeSpin(int powerSpinValue, bool powerSpinMode){
	}

	public void ShowPowerModeAfterSpin(int powerSpinValue, bool powerSpinMode){
		// Pending badge and result-text tweens are stopped first so they can't override the
		// visibility, scale and position set below.
		LeanTween.cancel(powerSpinImg.GetComponent<RectTransform>());
		LeanTween.cancel(UIManager.Instance.GetResultTxt().gameObject);
		UIManager.Instance.GetResultTxt().gameObject.SetActive(true);
		UIManager.Instance.GetResultTxt().transform.localScale = new Vector3(1,1,1);


		// Both branches put the result text at the same local position. The only difference is
		// that the badge shows in bonus play when power mode is on and is hidden outside bonus
		// play.
		if(GameController.Instance.playerBonus){
			if(powerSpinMode){powerSpinImg.gameObject.SetActive(true);}
			UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0,6.5f,0);
		} else {
			powerSpinImg.gameObject.SetActive(false);
			UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0,6.5f,0);
		}
	}

	public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode){
		// Uses the mode saved by the last ShowPowerModeOnSpin; both parameters are ignored.
		if(prevSpinMode){powerSpinImg.gameObject.SetActive(true);}else{powerSpinImg.gameObject.SetActive(false);}
	}

	public void ShowPowerModeOnSpin(int powerSpinValue, bool powerSpinMode){
		Debug.Log("showOnspin");
		// Saved for ShowPowerModeOnReset.
		prevSpinMode = powerSpinMode;
		prevSpinValue = powerSpinValue;
		LeanTween.cancel(powerSpinImg.rectTransform);
		powerSpinImg.gameObject.SetActive(false);
		powerSpinImg.color = new Color32(255,255,255,255);
		// Values 0 and 1 both select sprite 0, and a value of 3 selects index 2. powerSpinValue
		// must not exceed powerValSprite.Length.
		if(powerSpinMode) {powerSpinImg.sprite = powerValSprite[(powerSpinValue == 0)? 0 : powerSpinValue-1];} else {powerSpinImg.sprite = powerValSprite[0];}
		UIManager.Instance.GetResultTxt().transform.localScale = new Vector3(1,1,1);

		// Over 0.1s the badge shrinks to 0.9, moves to local y -42 and fades to full alpha.
		LeanTween.scale(powerSpinImg.rectTransform,new Vector3(0.9f,0.9f,0.9f),0.1f);
		LeanTween.moveLocalY(powerSpinImg.gameObject,-42,0.1f);
		LeanTween.alpha(powerSpinImg.gameObject,1,0.1f);

		if(GameController.Instance.playerBonus){
			if(powerSpinMode){powerSpinImg.gameObject.SetActive(true);}
		} else {
			powerSpinImg.gameObject.SetActive(false);
		}
        // The final visibility depends only on powerSpinMode and overrides the bonus branch above.
        if (powerSpinMode) { powerSpinImg.gameObject.SetActive(true); }
        else {  powerSpinImg.gameObject.SetActive(false); }
    }

	public void ScalePowerModeOnSpin(int powerSpinValue, bool powerSpinMode){
		LeanTween.cancel(powerSpinImg.rectTransform);

		// The index rule is the same as in ShowPowerModeOnSpin: 0 or 1 maps to sprite 0.
		if(powerSpinMode) {powerSpinImg.sprite = powerValSprite[(powerSpinValue == 0)? 0 : powerSpinValue-1];} else {powerSpinImg.sprite = powerValSprite[0];}
        if (powerSpinMode) { powerSpinImg.gameObject.SetActive(true); }
        else { powerSpinImg.gameObject.SetActive(false); }
        LeanTween.cancel(powerSpinImg.rectTransform);
		powerSpinImg.color = new Color(255f,255f,255f,255f);
		LeanTween.scale(powerSpinImg.GetComponent<RectTransform>(),new Vector3(0.9f,0.9f,0.8f),0.3f);
		LeanTween.moveLocal(powerSpinImg.gameObject, new Vector3(0,-40,0),0.3f);

		UIManager.Instance.GetResultTxt().transform.localScale = new Vector3(1,1,1);
	}
     void OnDestroy(){

        Debug.Log("wheel ps destroyed");
        // delete exisitng if previously attached
        if (coinPS != null) {
            Destroy(coinPS.gameObject);
        }
    }
}
