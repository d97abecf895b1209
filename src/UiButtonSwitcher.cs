using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns its button on and off.
/// </summary>
public class UiButtonSwitcher : MonoBehaviour
{
    public void SetInteractable(bool theValue)
    {
        GetComponent<Button>().interactable=theValue;
    }
}
