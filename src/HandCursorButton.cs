/*
 * Sets the object's scale back to one when the pointer clicks or leaves; entering does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HandCursorButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public bool btnEnabled = false;

    private Vector2 hotSpot = Vector2.zero;

    void Start ()
    {

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        this.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Resetting on exit as well as on click keeps the button at normal size when the pointer
    /// leaves without clicking.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        this.transform.localScale = new Vector3(1f, 1f, 1f);
    }
}
