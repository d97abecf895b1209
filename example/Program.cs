// Stand-in for the Unity player: runs the frames, turns typed commands into input and prints the screen as text.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Program
{
    /// <summary>
    /// Indexed by quarter turns: Screen negates the cursor's z angle and divides by 90, so z 0
    /// gives "up", -90 gives "right" and -180 gives "down".
    /// </summary>
    static readonly string[] itsFacing={"up","right","down","left"};

    public static void Main()
    {
        // Scene.Load has already run every Awake, so this first second of frames runs each Start
        // and the opening coroutines before the first screen is printed.
        Transform theScene=Scene.Load();
        RunSecond(theScene);
        string theLine;
        // The loop stops at the end of input or once Quit has been called, and each command is
        // followed by a second of frames and a fresh screen.
        while (!Application.hasQuit && (theLine=Console.ReadLine())!=null)
        {
            Command(theScene,theLine);
            RunSecond(theScene);
        }
    }
    public static void Command(Transform theScene, string theLine)
    {
        // Repeated spaces are dropped, so a line with two spaces between "press" and the name
        // still has two words.
        string[] theWords=theLine.Split(' ',StringSplitOptions.RemoveEmptyEntries);
        GameObject theCanvas=theScene.Find("Canvas").gameObject;
        Slider theSlider=theCanvas.transform.Find("LevelSlider").GetComponent<Slider>();
        // An unknown name gives null through Scene.Button, so a bad press falls through to the
        // help text instead of throwing.
        Button theButton=theWords.Length==2 && theWords[0]=="press" ? Scene.Button(theCanvas,theWords[1]) : null;
        if (theButton)
        {
            if (theButton.interactable) theButton.onClick.Invoke(); //the event system skips a button that is off
        }
        else if (theWords.Length==3 && theWords[0]=="click" && float.TryParse(theWords[1],NumberStyles.Float,CultureInfo.InvariantCulture,out float theX) &&
                 float.TryParse(theWords[2],NumberStyles.Float,CultureInfo.InvariantCulture,out float theY))
        {
            // The pointer goes to the point; button 0 goes down one frame and up the next.
            Input.mousePosition=new Vector3(theX,theY,0);
            // Press and release need separate frames because Input clears both flags at the end of
            // every frame. MouseClickDispatcher reports a click only when the up lands on the same
            // receiver as the down, which holds here unless the frame in between changes what lies
            // under the point.
            Input.SetMouseButton(0,true);
            RunFrames(1);
            Input.SetMouseButton(0,false);
            RunFrames(1);
        }
        else if (theWords.Length==2 && theWords[0]=="level" && float.TryParse(theWords[1],NumberStyles.Float,CultureInfo.InvariantCulture,out float theLevel))
        {
            // Setting value clamps to the slider's 1..8 range and calls ChangeLevel only when the
            // value changes, so "level 12" gives 8 and repeating the current level does nothing.
            if (theSlider.interactable) theSlider.value=theLevel; //a locked slider does not move
        }
        else
            Console.WriteLine("commands: press NAME (QuitButton, StartButton, RetryButton, ...), click X Y (board column and row 0..6), level V (1..8)");
    }
    // Frames of 1/60 s, until Application.Quit.
    public static void RunFrames(int theCount)
    {
        // Checked before each frame, so no frame runs after the one in which Quit was called.
        for (int i=0 ; i<theCount && !Application.hasQuit ; i++)
            MonoBehaviour.RunFrame(1.0f/60);
    }
    // One second of frames, then the screen; the last screen before quitting too.
    static void RunSecond(Transform theScene)
    {
        // The screen is printed even when quitting cut the frames short.
        RunFrames(60);
        Console.Write(Screen(theScene));
    }
    // The screen as a renderer would read it from the objects.
    public static string Screen(Transform theScene)
    {
        StringBuilder theScreen=new StringBuilder();
        Transform theCanvas=theScene.Find("Canvas");
        theScreen.Append("level "+theCanvas.Find("LevelText").GetComponent<TextMeshProUGUI>().text+
                         (theCanvas.Find("LevelSlider").GetComponent<Slider>().interactable ? " (slider on)" : " (slider off)")+"\nbuttons:");
        // Children are read in creation order, and only those with a Button are listed, so
        // GameTitle, LevelSlider and LevelText are skipped.
        foreach (Transform theChild in theCanvas)
            if (theChild.GetComponent<Button>() is Button theButton)
                theScreen.Append(" "+theChild.name+(theButton.interactable ? " on" : " off"));
        theScreen.Append('\n');
        // A cell shows the index of its sprite in this array, or -1 if the sprite is not in it. A
        // disabled or empty number shows as a dot.
        Sprite[] theNumbers=GameSpriteProvider.GetNumber();
        // Row 6 is printed first so row 0 ends up at the bottom. The cell index is row*7+column;
        // for example, row 2, column 3 is cell 17.
        for (int j=6 ; 0<=j ; j--)
        {
            theScreen.Append(j+" |");
            for (int i=0 ; i<7 ; i++)
            {
                SpriteRenderer theNumber=GameCellController.GetCell(j*7+i).transform.Find("CellNumber").GetComponent<SpriteRenderer>();
                theScreen.Append(theNumber.enabled && theNumber.sprite ? " "+Array.IndexOf(theNumbers,theNumber.sprite) : " .");
            }
            theScreen.Append('\n');
        }
        theScreen.Append("   0 1 2 3 4 5 6\ncursor: ");
        Transform theCursor=theScene.Find("Field").Find("CellCursor");
        if (theCursor.GetComponent<SpriteRenderer>().enabled)
            theScreen.Append(theCursor.localPosition.x+" "+theCursor.localPosition.y+" "+itsFacing[Mathf.RoundToInt(-theCursor.localEulerAngles.z/90)%4]);
        else
            theScreen.Append("hidden");
        // Scene.Load starts this alpha at 1.00.
        theScreen.Append("\nfader: "+theScene.Find("FaderPanel").GetComponent<Image>().color.a.ToString("0.00",CultureInfo.InvariantCulture)+"\n\n");
        return theScreen.ToString();
    }
}
