/*
 * Holds four callbacks set by SetDelegate and runs the matching one when MouseClickDispatcher
 * calls MouseClick, MouseDown, MouseUp or MouseEnter, passing the mouse button along; a callback
 * left unset makes its call do nothing. The target type is only stored and read back, and the
 * dispatcher treats type 2 as no receiver.
 */
using UnityEngine;

/// <summary>
/// Takes the mouse events that MouseClickDispatcher hands it; each delegate gets the mouse button.
/// </summary>
public class MouseClickReceiver : MonoBehaviour
{
    System.Action<int>
        itsClick,
        itsDown,
        itsUp,
        itsEnter;
    int itsTargetType; //2: takes no click

    public void SetDelegate(System.Action<int> theClick, System.Action<int> theDown, System.Action<int> theUp, System.Action<int> theEnter)
    {
        itsClick=theClick;
        itsDown=theDown;
        itsUp=theUp;
        itsEnter=theEnter;
    }
    public void SetTargetType(int theValue)
    {
        itsTargetType=theValue;
    }
    public int RefTargetType()
    {
        return itsTargetType;
    }
    public void MouseClick(int theButton)
    {
        itsClick?.Invoke(theButton);
    }
    public void MouseDown(int theButton)
    {
        itsDown?.Invoke(theButton);
    }
    public void MouseUp(int theButton)
    {
        itsUp?.Invoke(theButton);
    }
    public void MouseEnter(int theButton)
    {
        itsEnter?.Invoke(theButton);
    }
}
