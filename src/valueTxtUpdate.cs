/*
 * Half a second after Start, this shows the name of its parent GameObject in the Text component on
 * the same object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class valueTxtUpdate : MonoBehaviour
{
	private void Start()
	{
		this.Number = base.GetComponent<Text>();
		base.StartCoroutine("Txt");
	}

	private IEnumerator Txt()
	{
		yield return new WaitForSeconds(0.5f);
		this.Number.text = base.transform.gameObject.name.ToString();
		this.Number.text = base.transform.parent.name.ToString();
		yield break;
	}

	private void Update()
	{
	}

	private Text Number;
}
