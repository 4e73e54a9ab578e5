/*
 * Controls the centre wheel of the JJ games: its Animator clips, a coin particle burst and the
 * power-spin image shown over the result area. Awake must run first, since it caches the Animator,
 * creates the coin particles under centerWheel and hides the power-spin image for later calls to
 * reuse. ShowPowerModeOnSpin raises the image into place and ScalePowerModeOnSpin shrinks it back
 * toward the result, both choosing the sprite from powerValSprite and showing it only while the
 * controller's playerBonus is set. CancelTweens stops these tweens and returns the image and the
 * two result bulbs to their starting state.
 */
using UnityEngine;

using UnityEngine.UI;
using Aptitude;

public class WheelJJ : MonoBehaviour
{
    public Sprite[] powerValSprite;

    public GameObject centerWheel;

    private bool firstRun;
    

    public ParticleSystem centreWheelHit
    {
        get; set;
    }

    public ParticleSystem coinPS
    {
        get; set;
    } 

    public GameObject coinPSPrefab;
    public Image powerSpinImg;

    [Header("GameJJ1")] public Animator animator;
    
    

    private void Awake()
    {
        // animator comes from centerWheel, which must be assigned; the idle clip at the end of
        // Awake plays on it.
        animator = centerWheel.GetComponent<Animator>();

        firstRun = true;
        
        // The particles are a fresh copy of the prefab, parented to the wheel centre at its origin
        // with 0.66 scale, and OnDestroy destroys that copy separately.
        coinPS = Instantiate(coinPSPrefab).GetComponent<ParticleSystem>();
        coinPS.gameObject.SetActive(false);
        coinPS.transform.SetParent(centerWheel.transform);
        coinPS.transform.localPosition = new Vector3(0f, 0f, 0f);
        coinPS.transform.localScale = new Vector3(0.66f,0.66f,0.66f);

        // The power-spin image stays hidden until a spin with playerBonus shows it.
        powerSpinImg.gameObject.SetActive(false);
        animator.Play("idle");
    }

    

    public void StartCenterWheelRotation(string clip)
    {
        // A zero-length cross-fade switches to the clip at once, without blending from the current
        // state.
        animator.CrossFade(clip , 0f);
    }

    public void StopCenterWheelRotation(string clip)
    {
        animator.Play(clip);
    }
    

    

    public void CancelTweens()
    {
        // Running tweens on ResultJJ's first two children stop before their colours are reset, so
        // a tween cannot overwrite the reset.
        LeanTween.cancel(UIManager.Instance.ResultJJ.GetChild(0).gameObject);
        LeanTween.cancel(UIManager.Instance.ResultJJ.GetChild(1).gameObject);

        Image leftBulb = UIManager.Instance.ResultJJ.GetChild(0).GetComponent<Image>();
        Image rightBulb = UIManager.Instance.ResultJJ.GetChild(1).GetComponent<Image>();

        leftBulb.color = new Color(255, 255, 255, 255);
        rightBulb.color = new Color(255, 255, 255, 255);

        // The image is hidden and returned to local position (1.5, 3.3) at full scale, the spot
        // ScalePowerModeOnSpin moves it to for GameJJ1.
        powerSpinImg.gameObject.SetActive(false);
        powerSpinImg.color = new Color(255, 255, 255, 255);
        LeanTween.cancel(powerSpinImg.GetComponent<RectTransform>());
        powerSpinImg.transform.localPosition = new Vector3(1.5f, 3.3f, 0f);
        powerSpinImg.transform.localScale = new Vector3(1f, 1f, 1f);       
    }

    public void ThrowCoins()
    {
        // Activated before Play because Awake leaves the particle object inactive.
        coinPS.gameObject.SetActive(true);
        coinPS.Play();
        AudioManager.Instance.PlayEffects(AudioManager.Effects.COIN_ANIMATION);
    }

    public void ShowPowerModeBeforeSpin(int powerSpinValue, bool powerSpinMode)
    {
        
    }

    public void ShowPowerModeAfterSpin(int powerSpinValue, bool powerSpinMode)
    {
        
    }

    public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode)
    {
        
    }

    public void ShowPowerModeOnSpin(bool powerSpinMode, int powerSpinValue)
    {
        // Stops any shrink tween from ScalePowerModeOnSpin so it does not fight the rise below.
        LeanTween.cancel(powerSpinImg.rectTransform);

        powerSpinImg.color = new Color32(255, 255, 255, 255);

        if (powerSpinMode)
        {
            // Power values map to the sprite one index lower: 3 uses index 2, while 0 and 1 both
            // use index 0; a value above the array length goes out of range.
            powerSpinImg.sprite = powerValSprite[(powerSpinValue == 0) ? 0 : (powerSpinValue - 1)];
        }
        else
        {
            powerSpinImg.sprite = powerValSprite[0];
        }

        powerSpinImg.transform.localScale = new Vector3(1f, 1f, 1f);

        // Tweens to the scale just set, so the image holds full size for 0.1 s.
        LeanTween.scale(powerSpinImg.rectTransform, new Vector3(1f, 1f, 1f), .1f);
        
        // GameJJ1 lifts the image to local Y 55, Game16C and Game52C to 25; other game types leave
        // it in place.
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.GameJJ1:
                LeanTween.moveLocalY(powerSpinImg.gameObject, 55f, 0.1f);
                break;
            case UIManager.GameType.Game16C:
            case UIManager.GameType.Game52C:
                LeanTween.moveLocalY(powerSpinImg.gameObject, 25f, 0.1f);
                break;
        }

        LeanTween.alpha(powerSpinImg.gameObject, 1f, 0.1f);

        // The tweens above run either way; playerBonus only decides whether the image is visible.
        if (GameController.Instance.playerBonus)
        {
            powerSpinImg.gameObject.SetActive(true);
        }
        else
        {
            powerSpinImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Last arguments given to ScalePowerModeOnSpin.
    /// </summary>
    int prevSpinValue;
    bool prevSpinMode;

    public void ScalePowerModeOnSpin(int powerSpinValue , bool powerSpinMode)
    {
        prevSpinMode = powerSpinMode;
        prevSpinValue = powerSpinValue;

        LeanTween.cancel(powerSpinImg.rectTransform);
        // Both branches place ResultJJ at (1.5, 60) for GameJJ1 and (1.5, 30) for Game16C and
        // Game52C; only the sprite differs, chosen by the same rule as ShowPowerModeOnSpin.
        if (powerSpinMode)
        {
            powerSpinImg.sprite = powerValSprite[(powerSpinValue == 0) ? 0 : (powerSpinValue - 1)];
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.GameJJ1:
                    UIManager.Instance.ResultJJ.localPosition = new Vector3(1.5f, 60f);
                    break;
                case UIManager.GameType.Game16C:
                case UIManager.GameType.Game52C:
                    UIManager.Instance.ResultJJ.localPosition = new Vector3(1.5f, 30f);
                    break;
            }
        }
        else
        {
            powerSpinImg.sprite = powerValSprite[0];
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.GameJJ1:
                    UIManager.Instance.ResultJJ.localPosition = new Vector3(1.5f, 60f);
                    break;
                case UIManager.GameType.Game16C:
                case UIManager.GameType.Game52C:
                    UIManager.Instance.ResultJJ.localPosition = new Vector3(1.5f, 30f);
                    break;
            }
        }

        //showResultImageOnBonus
        if (GameController.Instance.playerBonus)
        {
            powerSpinImg.gameObject.SetActive(true);
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.GameJJ1:
                    UIManager.Instance.ResultJJ.localPosition = new Vector3(1.5f, 60f);
                    break;
                case UIManager.GameType.Game16C:
                case UIManager.GameType.Game52C:
                    UIManager.Instance.ResultJJ.localPosition = new Vector3(1.5f, 30f);
                    break;
            }
        }
        else
        {
            powerSpinImg.gameObject.SetActive(false);
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.GameJJ1:
                    UIManager.Instance.ResultJJ.localPosition = new Vector3(1.5f, 60f);
                    break;
                case UIManager.GameType.Game16C:
                case UIManager.GameType.Game52C:
                    UIManager.Instance.ResultJJ.localPosition = new Vector3(1.5f, 30f);
                    break;
            }
        }

        // Cancelled again so only the tweens started below run.
        LeanTween.cancel(powerSpinImg.rectTransform);

        powerSpinImg.color = new Color(255, 255, 255, 255);

        // Shrinks the image to half size over 0.3 s, moving it to (1.5, 3.3) for GameJJ1 or (0,
        // -35) for Game16C and Game52C; other game types get no tween.
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.GameJJ1:
                LeanTween.moveLocal(powerSpinImg.gameObject, new Vector3(1.5f, 3.3f, 0f), 0.3f);
                LeanTween.scale(powerSpinImg.GetComponent<RectTransform>(),new Vector3(0.5f, 0.5f, 0.5f), 0.3f);
                break;
            case UIManager.GameType.Game16C:
            case UIManager.GameType.Game52C:
                LeanTween.scale(powerSpinImg.GetComponent<RectTransform>(), new Vector3(0.5f, 0.5f, 0.5f), 0.3f);
                LeanTween.moveLocal(powerSpinImg.gameObject,new Vector3(0f, -35,0f), 0.3f);
                break;
        }
    }

    private void OnDestroy()
    {
        // The coin particles were created as their own object, so they are destroyed here along
        // with the wheel.
        if (coinPS != null)
            Destroy(coinPS.gameObject);
    }
}
