/*
 * Fills a win dialog with the base win, the total win and a sprite for the power-spin multiplier.
 * The other methods show the dialog, hide it and reset its scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Windialog2X : MonoBehaviour
{
	public void SetWinData(string winChips, int powerSpin)
	{
		UnityEngine.Debug.Log(winChips + " winchips");
		// A multiplier of 1 or less leaves the labels and sprite unchanged.
		if (powerSpin <= 1)
		{
			return;
		}
		// Integer division gives the base win, so a total of 250 at 3x shows 83.
		this.winAmout.text = (int.Parse(winChips) / powerSpin).ToString();
		this.totalWinAmout.text = winChips;
		if (powerSpin == 2)
		{
			this.powerSpinImage.sprite = this.powerSpinImages[0];
			return;
		}
		if (powerSpin == 3)
		{
			this.powerSpinImage.sprite = this.powerSpinImages[1];
			return;
		}
		if (powerSpin == 4)
		{
			this.powerSpinImage.sprite = this.powerSpinImages[2];
			return;
		}
		if (powerSpin != 5)
		{
			return;
		}
		this.powerSpinImage.sprite = this.powerSpinImages[3];
	}

	public void DisableDia()
	{
		base.gameObject.SetActive(false);
		this.Resize();
	}

	public void EnableDialog(bool enable)
	{
		base.gameObject.SetActive(enable);
	}

	public void Resize()
	{
		base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	public Text winAmout;

	public Text totalWinAmout;

	public Image powerSpinImage;

	public Sprite[] powerSpinImages;
}
