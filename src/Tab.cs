using UnityEngine;

/// <summary>
/// State of one hundreds tab (tab000-tab900) of the triple-number panel, written by
/// tripleNumberPanelSwitch and UISetup. The sprites live in tripleNumberPanelSwitch.
/// </summary>
public class Tab : MonoBehaviour
{
	public tripleNumberPanelSwitch.TabState tabState = tripleNumberPanelSwitch.TabState.UNSELECTED;
	public bool isSelected;
	public bool isBet;
}
