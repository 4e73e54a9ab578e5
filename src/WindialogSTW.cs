/*
 * Fills a win dialog with one of two layouts: a plain amount, or, when the multiplier is above 1,
 * the amount per multiplier, the total and a badge for multipliers 2 to 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindialogSTW : MonoBehaviour
{

    [Header("Normal")]
    public Text winTxt;
    public GameObject winDialog1;

    [Space]
    [Header("PowerSPin")]
    public Text winAmout;
    public Text totalWinAmout;
    public GameObject winDialog2;

    public Image powerSpinImage;

    public Sprite[] powerSpinImages;

	public void SetWinData(string winChips, int powerSpin)
	{
        if (powerSpin > 1)
        {

            winDialog1.SetActive(false);
            winDialog2.SetActive(true);

            // Integer division truncates before F formatting, so 251 at multiplier 2 shows 125 and
            // a total of 251, each with two decimals. int.Parse throws on non-numeric text.
            winAmout.text = (int.Parse(winChips) / powerSpin).ToString("F");
            totalWinAmout.text = (int.Parse(winChips)).ToString("F");

            // Multipliers above 5 keep whatever badge was set before.
            switch (powerSpin)
            {
                case 2:
                    powerSpinImage.sprite = powerSpinImages[0];
                    break;
				case 3:
					powerSpinImage.sprite = powerSpinImages[1];
					break;
                case 4:
                    powerSpinImage.sprite = powerSpinImages[2];
                    break;
                case 5:
                    powerSpinImage.sprite = powerSpinImages[3];
                    break;
                    
            }

        }
        else
        {
            winDialog1.SetActive(true);
            winDialog2.SetActive(false);

            winTxt.text = (int.Parse(winChips)).ToString("F");

        }
        
	}

	/// <summary>
	/// Hides the dialog and resets its scale to 1, so the next showing starts at normal size.
	/// </summary>
	public void DisableDia()
	{
		gameObject.SetActive(false);
		Resize();
	}

	public void EnableDialog(bool enable)
	{
		gameObject.SetActive(enable);
	}

	public void Resize()
	{
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
	}
}
