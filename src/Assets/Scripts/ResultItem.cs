/*
 * Tints this object's Image light blue (154, 216, 255) when selected and plain white otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts {
	public class ResultItem : MonoBehaviour {

		
		public void CLicked(bool selected) {
			if (selected)
				GetComponent<Image>().color = new Color32(154, 216, 255, 255);
			else
				GetComponent<Image>().color = new Color32(255, 255, 255, 255);
		}

	}
}
