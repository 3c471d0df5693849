using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's own button component. Interactable reads and writes the Button on the same object.
/// </summary>
[RequireComponent(typeof(Button))]
public class ButtonBase : MonoBehaviour
{
    public bool Interactable
    {
        get { return GetComponent<Button>().interactable; }
        set { GetComponent<Button>().interactable = value; }
    }
}
