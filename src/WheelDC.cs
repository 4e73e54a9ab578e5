/*
 * Drives the Double Chance centre wheel and its power-spin badge. Awake creates a coin particle
 * system under the wheel; ThrowCoins plays it and OnDestroy removes it. Starting and stopping a
 * spin cross-fades the wheel's Animator to a named clip. The ShowPowerMode methods set the badge
 * sprite, tween it with LeanTween, and in each of them that touches the badge its final visibility
 * follows powerSpinMode. firstRun stays true until the first spin, and until then the reset path
 * also plays the wheel's idle state.
 */
using UnityEngine;

public class  WheelDC : MonoBehaviour
{
    public GameObject centerWheel;
    public Sprite[] powerValSprite;
    public UnityEngine.UI.Image powerSpinImg;
    public GameObject coinPSPrefab;
    public bool firstRun;

    public ParticleSystem coinPS {
        get;
        set;
    }


    private bool previousPowerSpin;
    private int previousPowerValue;

    void Awake()
    {
        firstRun = true;
        var wheelAnimator = centerWheel.GetComponent<Animator>();
        // The particle object is a separate instance, reparented to the wheel's centre at 0.66
        // scale. It starts inactive until ThrowCoins.
        coinPS = Instantiate(coinPSPrefab). GetComponent<ParticleSystem> ();
        coinPS.gameObject.SetActive (false);
        coinPS.transform.SetParent (centerWheel.transform);
        coinPS.transform.localPosition= new Vector3 (0, 0, 0);
        coinPS.transform.localScale = new Vector3 (0.66f, 0.66f, 0.66f);

    }

    public void StartCenterWheelRotation(string clip){
        firstRun = false;
        centerWheel.SetActive (true);
        var wheelAnimator = centerWheel.GetComponent<Animator>();
        // A transition time of zero switches straight to the clip with no blend.
        wheelAnimator.CrossFade(clip, 0);
    }

    public void StopCenterWheelRotation(string clip){
        var wheelAnimator = centerWheel.GetComponent<Animator>();
        wheelAnimator.CrossFade(clip, 0);
    }

    public void Reset()
    {
    }

    public void CancelTweens()
    {
        powerSpinImg.gameObject.SetActive(false);
        UnityEngine.UI.Image img = centerWheel.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();
        // Stops any tweens running on the wheel's first child image and fades it to transparent
        // over 0.3 seconds.
        LeanTween.cancel(img.GetComponent<RectTransform>());
        LeanTween.alpha(img.GetComponent<RectTransform>(), 0, 0.3f);
    }

    public void ThrowCoins(){
        coinPS.gameObject.SetActive (true);
        coinPS.Play ();
        AudioManager.Instance.PlayEffects (AudioManager.Effects.COIN_ANIMATION);
    }

    public void ShowPowerModeBeforeSpin(int powerSpinValue, bool powerSpinMode)
    {
        powerSpinImg.gameObject.SetActive(false);

        // Before a spin, the badge ends up visible exactly when powerSpinMode is true.
        if (powerSpinMode)
        {
            powerSpinImg.gameObject.SetActive (true);
        }
            //If power spin mode is disabled on server, hide power mode
        else
        {
            powerSpinImg.gameObject.SetActive (false);
        }
    }

    public void ShowPowerModeAfterSpin(int powerSpinValue, bool powerSpinMode)
    {
        LeanTween.cancel (powerSpinImg.GetComponent<RectTransform> ());
        LeanTween.cancel (UIManager.Instance.GetResultTxt ().gameObject);

        // playerBonus shows the result text and makes the badge opaque. In either case the
        // powerSpinMode check below decides the badge's final visibility.
        if (Aptitude.GameController.Instance.playerBonus)
        {
            powerSpinImg.gameObject.SetActive(true);
            UIManager.Instance.GetResultTxt ().gameObject.SetActive (true);

            powerSpinImg.color = new Color32 (0xFF, 0xFF, 0xFF, 0xFF); 
            UIManager.Instance.GetResultTxt ().transform.localPosition = new Vector3 (5, 10, 0);

        } else
        {
            powerSpinImg.gameObject.SetActive(false);
            UIManager.Instance.GetResultTxt ().transform.localPosition = new Vector3 (5, 10, 0);
        }

        //If power spin mode is disabled on server, hide power mode
        if (powerSpinMode)
        {
            powerSpinImg.gameObject.SetActive (true);
        }
        else
        {
            powerSpinImg.gameObject.SetActive(false);
        }
    }

    public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode){
        coinPS.gameObject.SetActive (false);
        // After the first spin only the coin particles are hidden; before any spin, the wheel also
        // plays its DoubleChance state.
        if (!firstRun) {
            return;
        }
        centerWheel.GetComponent<Animator> ().Play ("DoubleChance");

    }

    public void ShowPowerModeOnSpin(int powerSpinValue, bool powerSpinMode)
    {
        previousPowerSpin = powerSpinMode;
        previousPowerValue = powerSpinValue;
        LeanTween.cancel(powerSpinImg.rectTransform);
        powerSpinImg.gameObject.SetActive(false);
        powerSpinImg.color = new Color32 (0xFF, 0xFF, 0xFF, 0xFF);

        LeanTween.cancel (UIManager.Instance.GetResultTxt ().gameObject);

        if (Aptitude.GameController.Instance.playerBonus)
        {
            UIManager.Instance.GetResultTxt ().transform.localPosition = new Vector3 (5, 10, 0);
        } else
        {
            UIManager.Instance.GetResultTxt ().transform.localPosition = new Vector3 (5, 10, 0);
        }

        if (powerSpinMode)
        {
            // Sprite values count from one, so value 3 picks powerValSprite[2], and both 0 and 1
            // pick index 0. Values must not exceed the array's length.
            powerSpinImg.sprite = powerValSprite[(powerSpinValue == 0) ? 0 : powerSpinValue-1];
        }
        else
        {
            powerSpinImg.sprite = powerValSprite [0];
        }

        // Brings the badge back to full scale, local y 0 and full alpha over 0.1 seconds, undoing
        // the shrink and move that ScalePowerModeOnSpin applies.
        LeanTween.scale(powerSpinImg.rectTransform, new Vector3(1f, 1f, 1f), 0.1f);
        LeanTween.moveLocalY(powerSpinImg.gameObject, 0f, 0.1f);
        LeanTween.alpha(powerSpinImg.gameObject, 1f, 0.1f);

        if (Aptitude.GameController.Instance.playerBonus)
        {
            powerSpinImg.gameObject.SetActive(true);
        } else
        {
            powerSpinImg.gameObject.SetActive(false);
        }

        //If power spin mode is disabled on server, hide power mode
        if (powerSpinMode)
        {
            powerSpinImg.gameObject.SetActive(true);
        }
        else
        {
            powerSpinImg.gameObject.SetActive(false);
        }
    }

    public void ScalePowerModeOnSpin(int powerSpinValue, bool powerSpinMode)
    {
        if (powerSpinMode)
        {
            powerSpinImg.sprite = powerValSprite[(powerSpinValue == 0) ? 0 : powerSpinValue-1];
        }
        else
        {
            powerSpinImg.sprite = powerValSprite [0];
        }
        LeanTween.cancel(powerSpinImg.rectTransform);
        powerSpinImg.color = new Color(255, 255, 255, 255);
        // Shrinks the badge to 0.75 and moves it to (5, -60) over 0.3 seconds; when the move
        // finishes, any tweens still on the badge are cancelled.
        LeanTween.scale(powerSpinImg.GetComponent<RectTransform>(), new Vector3(0.75f, 0.75f, 0.65f), 0.3f);
        LeanTween.moveLocal(powerSpinImg.gameObject, new Vector3(5f,-60f,0f), 0.3f).setOnComplete(() =>
            {
                LeanTween.cancel(powerSpinImg.GetComponent<RectTransform>());
            });

        //If power spin mode is disabled on server, hide power mode
        if (powerSpinMode)
        {
            powerSpinImg.gameObject.SetActive(true);
        }
        else
        {
            powerSpinImg.gameObject.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        
        Debug.Log ("wheel ps destroyed");
        // Unity's overloaded null check is also false for an object that has already been
        // destroyed, so the particle instance is destroyed only if it still exists.
        if (coinPS != null) {
            Destroy (coinPS.gameObject);

        }


    }
}
