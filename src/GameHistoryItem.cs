/*
 * Makes a game-history row selectable. Clicking it stores the row object's name as the info
 * panel's selected ticket and enables that panel's details button, and CLicked tints the row to
 * show whether it is selected.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[RequireComponent(typeof(Button))]
public class GameHistoryItem : MonoBehaviour {

	public void selectButton()
	{
		string boxSelected = transform.name;

		UIManager.Instance.infoPanel.GetComponent<InfoPanel>().selectedTicket = boxSelected;
		UIManager.Instance.infoPanel.GetComponent<InfoPanel>().detailsBtn.interactable = true;

		if (boxSelected != "" || boxSelected !=null)
		{
			int gameIdint=0;
			// For names of two to five characters, every character but the last is parsed as a
			// number; for example, the name "1234" gives Substring(0, 3) = "123", which parses to
			// 123.
			if (boxSelected.Length == 2)
			{
				if (int.TryParse (boxSelected.Substring (0, 1), out gameIdint)) {
					
				}
			}
			else if (boxSelected.Length == 3)
			{
				if (int.TryParse (boxSelected.Substring (0, 2), out gameIdint)) {
					
				}
			}
			else if (boxSelected.Length == 4)
			{
				if (int.TryParse (boxSelected.Substring (0, 3), out gameIdint)) {
					
				}
			}
	else if (boxSelected.Length == 5)
			{
				if (int.TryParse (boxSelected.Substring (0, 4), out gameIdint)) {

				}

			}

		}
	}

	public void CLicked(bool selected)
	{
		// Selected rows turn light blue (154, 216, 255) and unselected rows go back to opaque
		// white.
		if (selected) {
			this.GetComponent<Image>().color= new Color32(154,216,255,255); 
		} else {
			
			this.GetComponent<Image>().color = new Color32(255,255,255,255);

		}
	}
}
