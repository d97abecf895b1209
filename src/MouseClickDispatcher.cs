using UnityEngine;

/// <summary>
/// Finds the collider under the mouse each frame and hands the mouse events to its MouseClickReceiver.
/// </summary>
public class MouseClickDispatcher : MonoBehaviour
{
    bool itsActiveFlag=false; //GameMasterController turns it on after the fade-in
    MouseClickReceiver itsOverReceiver;
    MouseClickReceiver[] itsDownReceiver=new MouseClickReceiver[3]; //where each button went down

    public void SetActive(bool theValue)
    {
        itsActiveFlag=theValue;
    }
    void Update()
    {
        if (!itsActiveFlag) return;
        // A collider without a receiver, such as the guard panel, takes the event and nobody gets it.
        Collider2D theCollider=Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        MouseClickReceiver theReceiver=theCollider ? theCollider.GetComponent<MouseClickReceiver>() : null;
        if (theReceiver && theReceiver.RefTargetType()==2) theReceiver=null;
        if (theReceiver && theReceiver!=itsOverReceiver) theReceiver.MouseEnter(-1);
        itsOverReceiver=theReceiver;
        for (int i=0 ; i<3 ; i++)
        {
            if (Input.GetMouseButtonDown(i))
            {
                itsDownReceiver[i]=theReceiver;
                if (theReceiver) theReceiver.MouseDown(i);
            }
            if (Input.GetMouseButtonUp(i))
            {
                if (theReceiver)
                {
                    theReceiver.MouseUp(i);
                    // A click is a down and an up over the same receiver.
                    if (theReceiver==itsDownReceiver[i]) theReceiver.MouseClick(i);
                }
                itsDownReceiver[i]=null;
            }
        }
    }
}
