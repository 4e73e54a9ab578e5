using UnityEngine;

/// <summary>
/// Roulette win dialog. GameR shows and hides its object; its close button calls DisableDia.
/// </summary>
public class WindialogR : MonoBehaviour
{
	public void DisableDia()
	{
		gameObject.SetActive(false);
	}
}
