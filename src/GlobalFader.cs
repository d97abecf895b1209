using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fades the panel's Image in at start and out on request, then runs the given action.
/// </summary>
public class GlobalFader : MonoBehaviour
{
    static GlobalFader itsFaderInstance;
    static float itsStartTime;
    static System.Action itsStartAction;
    Image itsImage;
    void Awake()
    {
        itsFaderInstance=this;
        itsImage=GetComponent<Image>();
    }
    void Start()
    {
        StartCoroutine(Fade(1.0f,0.0f,itsStartTime,itsStartAction));
    }
    // Called from another object's Awake; the fade-in runs at this one's Start.
    public static void SetStartAction(float theTime, System.Action theAction)
    {
        itsStartTime=theTime;
        itsStartAction=theAction;
    }
    public static void FadeOut(float theTime, System.Action theAction)
    {
        itsFaderInstance.StartCoroutine(itsFaderInstance.Fade(0.0f,1.0f,theTime,theAction));
    }
    IEnumerator Fade(float theFrom, float theTo, float theTime, System.Action theAction)
    {
        Color theColor=itsImage.color;
        for (float theElapsed=0.0f ; theElapsed<theTime ; theElapsed+=Time.deltaTime)
        {
            theColor.a=theFrom+(theTo-theFrom)*theElapsed/theTime; //alpha follows the elapsed time
            itsImage.color=theColor;
            yield return null;
        }
        theColor.a=theTo;
        itsImage.color=theColor;
        theAction?.Invoke();
    }
}
