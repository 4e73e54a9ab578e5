/*
 * Chip image placed on a bet seat. Its second child is a value highlight that
 * EnableChipHighlightValue shows for three seconds. Undo finds the seat object by seatNo and calls
 * BetButton.Undo when seat is set, otherwise ButtonConnecter.Undo.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class BetChip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

    [HideInInspector]
    public Button undo;
    public bool seat = false;
    public string seatNo;
    public Text chipHighLightTxt;

    void Start() {
        transform.GetChild(1).gameObject.SetActive(false);
        chipHighLightTxt = transform.GetChild(1).GetChild(0).GetComponent<Text>();
    }

    void Undo() {
        // GameObject.Find returns the first active object with this name, so seat names must be
        // unique.
        GameObject butt = GameObject.Find(seatNo);
        if (seat) {
            butt.GetComponent<BetButton>().Undo();
        } else {
            butt.GetComponent<ButtonConnecter>().Undo();
        }
    }

    public void EnableChipHighlightValue() {
        transform.GetChild(1).gameObject.SetActive(true);
        Invoke("DisableCH", 3.0f);
    }

    void DisableCH() {
        transform.GetChild(1).gameObject.SetActive(false);
    }

    public void OnPointerEnter(PointerEventData eventData) {
    }
    public void ShowUndo() {
    }

    void HideUndo() {
        undo.gameObject.SetActive(false);
    }

    public void OnPointerExit(PointerEventData eventData) {
    }


    /// <summary>
    /// Waits one second, tweens to the parent's origin over 2.5 seconds, then destroys this chip.
    /// </summary>
    public IEnumerator MoveToParent() {
        yield return new WaitForSeconds(1f);
        LeanTween.moveLocal(gameObject, new Vector3(0f, 0f, 0f), 2.5f).setOnComplete(()=> { Debug.Log("Created");
            Destroy(this.gameObject);});
    }
}
