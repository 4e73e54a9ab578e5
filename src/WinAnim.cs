/*
 * Deactivates its own GameObject whenever OnAnimationEnd is called.
 */
using UnityEngine;

public class WinAnim : MonoBehaviour
{
	public void OnAnimationEnd()
	{
		base.gameObject.SetActive(false);
	}
}
