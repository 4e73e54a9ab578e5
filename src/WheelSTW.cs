/*
 * Controls the wheel's center: a rotation Animator on the first child of centerWheel, a power-spin
 * multiplier image with LeanTween effects, and a coin particle burst. ShowPowerModeOnSpin records
 * the mode it was given, and ShowPowerModeOnReset later reuses that record. Sprites are picked as
 * powerValSprite[value - 1] with value 0 kept at index 0, so value 3 shows index 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class WheelSTW : MonoBehaviour
{

	public GameObject centerWheel;
	public Sprite[] powerValSprite;
	public Image powerSpinImg;

	public bool firstRun;

    //coin animmation
	public GameObject coinPSPrefab;
    public ParticleSystem coinPS { get; set; }

    bool previousPowerSpin;
    int previousPowerValue;

    /// <summary>
    /// Builds the coin particle system once under centerWheel, centered and scaled to 0.66, and
    /// leaves it inactive until ThrowCoins; the rotation Animator also starts disabled.
    /// </summary>
    void Awake()
    {
        firstRun = true;

        Animator animator = centerWheel.GetComponent<Animator>();

        coinPS = Instantiate(coinPSPrefab).GetComponent<ParticleSystem>();
        coinPS.gameObject.SetActive(false); //disable coin pr...
        coinPS.transform.SetParent(centerWheel.transform);
        coinPS.transform.localPosition = new Vector3(0f, 0f, 0f);
        coinPS.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);

        centerWheel.transform.GetChild(0).GetComponent<Animator>().enabled = false; // PowerAnimation disable...

    }

	/// <summary>
	/// Cancels any tween on the power image, including the endless alpha loop from
	/// ShowPowerModeOnSpin, and restores full opacity before switching the Animator straight to
	/// clip.
	/// </summary>
	public void StartCenterWheelRotation(string clip)
	{
		firstRun = false;

		LeanTween.cancel(powerSpinImg.gameObject);
		powerSpinImg.color = new Color32(255, 255, 255, 255);

        centerWheel.transform.GetChild(0).gameObject.SetActive(true); // Enable center wheel...
		Animator animator = centerWheel.transform.GetChild(0).GetComponent<Animator>();
		animator.enabled = true;
		animator.CrossFade(clip, 0f);
	}

	/// <summary>
	/// Turns off the Animator and hides the rotating child; StartCenterWheelRotation turns both
	/// back on.
	/// </summary>
	public void StopCenterWheelRotation(string clip)
	{
		Animator animator = centerWheel.transform.GetChild(0).GetComponent<Animator>();
		animator.enabled = false;
        centerWheel.transform.GetChild(0).gameObject.SetActive(false); // disable center wheel
	}

	public void Reset()
	{
	}

	public void ShowPowerModeBeforeSpin(int powerSpinValue, bool powerSpinMode)
	{

	}

	public void CancelTweens()
	{
	}

    public void ThrowCoins(){
        
        coinPS.gameObject.SetActive(true);
        coinPS.Play();
        AudioManager.Instance.PlayEffects(AudioManager.Effects.COIN_ANIMATION);

    }

	/// <summary>
	/// Puts the image back at its resting place (-2, -37) at scale 1. It becomes visible only when
	/// the player has a bonus and mode is on; the result text moves to (0, 40) in both cases. With
	/// mode off the first sprite is set.
	/// </summary>
	public void ShowPowerModeAfterSpin(int powerSpinValue, bool powerSpinMode)
	{

		powerSpinImg.transform.localPosition = new Vector3(-2f, -37f, 0f);
		powerSpinImg.transform.localScale = new Vector3(1f, 1f, 1f);


		if (Aptitude.GameController.Instance.playerBonus)
		{
            
      		if(powerSpinMode)
      		{
      			powerSpinImg.gameObject.SetActive(true);
      		}
      		else
      		{
      			powerSpinImg.gameObject.SetActive(false);
      		}

			UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0f, 40f, 0f);	
		}
		else{
			powerSpinImg.gameObject.SetActive(false);
            UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0f, 40f, 0f);	
		}

		if(!powerSpinMode){
			powerSpinImg.sprite = powerValSprite[0];
			return;
		}
		powerSpinImg.sprite = powerValSprite[powerSpinValue == 0 ? 0 : powerSpinValue -1];
	}

    public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode)
    {
        
        // Reads the mode recorded by the last ShowPowerModeOnSpin rather than its arguments;
        // before any spin that is false, so the image is hidden.
        if (previousPowerSpin)
        {
			powerSpinImg.gameObject.SetActive(true);
        }
        else{
            powerSpinImg.gameObject.SetActive(false);    
        }
    }

	/// <summary>
	/// The second if/else runs after the bonus check, so the image's final visibility follows
	/// powerSpinMode alone.
	/// </summary>
	public void ShowPowerModeOnSpin(int powerSpinValue, bool powerSpinMode)
	{
		previousPowerSpin = powerSpinMode;
    	previousPowerValue = powerSpinValue;

        powerSpinImg.transform.localPosition = new Vector3(-2f, -37f, 0f);
		powerSpinImg.transform.localScale = new Vector3(1f, 1f, 1f);
        powerSpinImg.color = new Color32(255, 255, 255, 255);
		powerSpinImg.sprite = powerValSprite[powerSpinValue == 0 ? 0 : powerSpinValue - 1];

		if (Aptitude.GameController.Instance.playerBonus)
		{
			powerSpinImg.gameObject.SetActive(true);
		}
		else{
			powerSpinImg.gameObject.SetActive(false);
		}

		if(powerSpinMode){
			powerSpinImg.gameObject.SetActive(true); // Activating power spiner
		}
		else{
			powerSpinImg.gameObject.SetActive(false);
		}

        powerSpinImg.color = new Color(255f, 255f, 255f, 255f); //alpha 1.0 color...

        Animator animator = centerWheel.transform.GetChild(0).GetComponent<Animator>();
        animator.StopPlayback();

        UIManager.Instance.GetResultTxt().transform.localScale = new Vector3(1f, 1f, 1f);

        // The ping-pong alpha tween loops int.MaxValue times, so in practice it runs until
        // StartCenterWheelRotation or ScalePowerModeOnSpin cancels it.
        LeanTween.alpha(powerSpinImg.GetComponent<RectTransform>(), 1f, 1f).setLoopPingPong(int.MaxValue);
	}

    /// <summary>
    /// Cancels running tweens on the image, then animates it over one second back to scale 1 at
    /// (-2, -37), the same resting values the other methods set directly.
    /// </summary>
    public void ScalePowerModeOnSpin(int powerSpinValue, bool powerSpinMode){

        if (Aptitude.GameController.Instance.playerBonus)
        {
            UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0f, 40f, 0f);
        }
        else
        {
            UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0f, 40f, 0f);
        }

        Image iDisc = centerWheel.transform.GetChild(0).GetComponent<Image>();


        powerSpinImg.sprite = powerValSprite[powerSpinValue == 0 ? 0 : powerSpinValue - 1];

        if(powerSpinMode)
        {
            powerSpinImg.gameObject.SetActive(true);
        }
        else{
            powerSpinImg.gameObject.SetActive(false);
        }

        LeanTween.cancel(powerSpinImg.GetComponent<RectTransform>());
        LeanTween.scale(powerSpinImg.gameObject, new Vector3(1f, 1f, 1f), 1f);
        LeanTween.moveLocal(powerSpinImg.gameObject, new Vector3(-2f, -37f, 0f), 1f);
    }

    void OnDestroy()
    {
    }
}
