/*
 * Shows a pair of up and down arrow buttons beside a switch button and turns their clicks into
 * Next or Prev calls on the ISwitchButton found on the parent object. The arrows start hidden and
 * appear when the control is selected. They stay visible while focus moves between the main, up
 * and down buttons, so the player can step through values several times in a row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class FloatingSpinButton : MonoBehaviour
{
    [SerializeField] Button mainButton;
    [SerializeField] Button upButton;
    [SerializeField] Button downButton;

    [SerializeField] public ISwitchButton button;

    void Start()
    {
        // The ISwitchButton is looked up on the parent transform, so this component must sit
        // directly under that object; if none is found, button stays null and both arrow handlers
        // do nothing.
        button = transform.parent.GetComponent<ISwitchButton>();
        // Passing null skips the pointer check below, so both arrows are hidden at startup.
        OnDeselect(null);
    }

    public void OnSelect()
    {
        upButton.gameObject.SetActive(true);
        downButton.gameObject.SetActive(true);
        // Making the parent the last sibling draws it above its siblings, so the arrows are not
        // covered by neighbouring controls.
        transform.parent.SetAsLastSibling();
    }

    public void OnDeselect(BaseEventData data)
    {
        var pointerData = data as PointerEventData;
        if (pointerData != null)
        {
            // Deselect also fires when the player presses one of this control's own three buttons;
            // in that case the arrows are left visible.
            if (pointerData.pointerPressRaycast.gameObject != null)
            {
                var obj = pointerData.pointerPressRaycast.gameObject;
                if (obj == upButton.gameObject || obj == downButton.gameObject || obj == mainButton.gameObject)
                {
                    return;
                }
            }
        }
        upButton.gameObject.SetActive(false);
        downButton.gameObject.SetActive(false);
    }

    public void OnUpClicked()
    {
        if (button != null)
        {
            // IsReversal swaps the arrow directions, so up calls Prev and down calls Next.
            if (button.IsReversal)
            {
                button.Prev();
            }
            else
            {
                button.Next();
            }
        }
    }

    public void OnDownClicked()
    {
        if (button != null)
        {
            if (button.IsReversal)
            {
                button.Next();
            }
            else
            {
                button.Prev();
            }
        }
    }
}
