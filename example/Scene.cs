// Stand-in for the Unity scene: the game's objects, their serialized fields and the UI's events.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Scene
{
    /// <summary>
    /// Buttons are made in this order, which is also the order in which Program.Screen lists them.
    /// </summary>
    static readonly string[] itsButtonNames={"QuitButton","HelpButton","StartButton","RetryButton","LevelButton","AudioButton","WinSizeButton"};

    // Builds the scene under an inactive root, then activates it, so every Awake runs after its fields are set.
    public static Transform Load()
    {
        // While the root is inactive, AddComponent only attaches, because Attach wakes a behaviour
        // only under an active hierarchy. This leaves time to set fields by reflection before any
        // Awake.
        GameObject theRoot=new GameObject("Scene");
        theRoot.SetActive(false);

        // Each name must match a private instance field of the component's own class exactly;
        // otherwise GetField returns null and SetValue throws.
        Set(Make("SpriteProvider",theRoot).AddComponent<GameSpriteProvider>(),"itsBaseTexture",new Texture2D(1024,256)); //blank placeholder sheet
        GameObject theAudio=Make("Audio",theRoot);
        theAudio.AddComponent<AudioSource>();
        AudioClipPlayer thePlayer=theAudio.AddComponent<AudioClipPlayer>();
        // 4410 samples at 44100 Hz on one channel make a tenth of a second each.
        Set(thePlayer,"itsMoveClip",AudioClip.Create("Move",4410,1,44100,false)); //blank placeholder clips
        Set(thePlayer,"itsClearClip",AudioClip.Create("Clear",4410,1,44100,false));
        Set(thePlayer,"itsDeadendClip",AudioClip.Create("Deadend",4410,1,44100,false));
        Set(thePlayer,"itsMoveVolume",0.5f);
        Set(thePlayer,"itsClearVolume",1.0f);
        Set(thePlayer,"itsDeadendVolume",1.0f);

        GameObject theCanvas=Make("Canvas",theRoot);
        theCanvas.AddComponent<GameUiSetup>();
        Make("GameTitle",theCanvas).AddComponent<Image>();
        foreach (string theName in itsButtonNames)
        {
            GameObject theButton=Make(theName,theCanvas);
            theButton.AddComponent<Image>();
            // Every button starts off, so press ignores it until something calls its
            // UiButtonSwitcher.SetInteractable(true).
            theButton.AddComponent<Button>().interactable=false;
            theButton.AddComponent<UiButtonSwitcher>();
        }
        Slider theSlider=Make("LevelSlider",theCanvas).AddComponent<Slider>();
        theSlider.minValue=1;
        theSlider.maxValue=8; //keeps every counter within the colour table, level+1 at most
        theSlider.interactable=false;
        TextMeshProUGUI theText=Make("LevelText",theCanvas).AddComponent<TextMeshProUGUI>();

        GameObject theFader=Make("FaderPanel",theRoot);
        // Opaque black, so the first screens show fader 1.00 until GlobalFader's fade-in brings
        // alpha down to 0.
        theFader.AddComponent<Image>().color=new Color(0,0,0,1);
        theFader.AddComponent<FaderPanelSetup>();
        theFader.AddComponent<GlobalFader>();

        GameObject theMaster=Make("GameMaster",theRoot);
        GameMasterController theMasterController=theMaster.AddComponent<GameMasterController>();
        // MouseClickDispatcher ignores the mouse until its SetActive(true) is called.
        theMaster.AddComponent<MouseClickDispatcher>();

        GameObject theField=Make("Field",theRoot);
        GameFieldController theFieldController=theField.AddComponent<GameFieldController>();
        GameObject theCursor=Make("CellCursor",theField);
        theCursor.AddComponent<SpriteRenderer>().enabled=false; //shown once a puzzle starts
        theCursor.AddComponent<CellCursorController>();
        Make("FieldBack",theField).AddComponent<SpriteRenderer>();

        GameObject theGuard=Make("GuardPanel",theRoot);
        // At z -1 it lies in front of the cells, and OverlapPoint keeps the lowest z. While active
        // it therefore takes every point from -0.5 to 6.5 on both axes, a 7 by 7 area centred on
        // (3,3).
        theGuard.transform.localPosition=new Vector3(3,3,-1); //in front of the board
        theGuard.AddComponent<BoxCollider2D>().size=new Vector2(7,7);
        // OverlapPoint skips inactive boxes, so the board takes clicks until this panel is turned
        // on.
        theGuard.SetActive(false);

        GameLevelSetting theLevelSetting=Make("LevelSetting",theRoot).AddComponent<GameLevelSetting>();
        Set(theLevelSetting,"itsLevelSlider",theSlider);
        Set(theLevelSetting,"itsLevelDisplay",theText);
        Set(theLevelSetting,"itsGameField",theFieldController);
        theSlider.onValueChanged.AddListener(theLevelSetting.ChangeLevel);

        GameObject thePrefabs=Make("Prefabs",theRoot);
        // The cell template lives here. Instantiate copies it with its children, and each copy is
        // woken once it is parented under an active object.
        thePrefabs.SetActive(false); //never wakes
        GameObject theCell=Make("CellPrefab",thePrefabs);
        theCell.AddComponent<SpriteRenderer>();
        // The constructor registers this box with Physics2D, but as part of an inactive object it
        // never matches a point.
        theCell.AddComponent<BoxCollider2D>();
        theCell.AddComponent<MouseClickReceiver>();
        theCell.AddComponent<GameCellController>();
        Make("CellNumber",theCell).AddComponent<SpriteRenderer>();

        // All cross-references are set before activation so each Awake already sees them.
        Set(theFieldController,"itsCellPrefab",theCell);
        Set(theFieldController,"itsStartButton",Switcher(theCanvas,"StartButton"));
        Set(theFieldController,"itsRetryButton",Switcher(theCanvas,"RetryButton"));
        Set(theFieldController,"itsGuardPanel",theGuard);
        Set(theMasterController,"itsGameField",theFieldController);
        foreach (string theName in new[]{"QuitButton","HelpButton","LevelButton","AudioButton","WinSizeButton"})
            Set(theMasterController,"its"+theName,Switcher(theCanvas,theName));
        Set(theMasterController,"itsLevelSetting",theLevelSetting);

        // Listeners go on each Button's onClick, which Program's press command invokes directly.
        Button(theCanvas,"StartButton").onClick.AddListener(theFieldController.GameStart);
        Button(theCanvas,"RetryButton").onClick.AddListener(theFieldController.GameRetry);
        Button(theCanvas,"QuitButton").onClick.AddListener(theMasterController.CommandQuit);

        // Wakes the hierarchy depth first in creation order, so SpriteProvider and Audio wake
        // before Canvas. The Prefabs subtree is skipped because it is inactive.
        theRoot.SetActive(true);
        return theRoot.transform;
    }
    static GameObject Make(string theName, GameObject theParent)
    {
        GameObject theObject=new GameObject(theName);
        theObject.transform.SetParent(theParent.transform);
        return theObject;
    }
    // Private serialized fields are set by name, as scene loading does.
    static void Set(object theTarget, string theField, object theValue)
    {
        theTarget.GetType().GetField(theField,BindingFlags.Instance|BindingFlags.NonPublic).SetValue(theTarget,theValue);
    }
    static UiButtonSwitcher Switcher(GameObject theCanvas, string theName)
    {
        return theCanvas.transform.Find(theName).GetComponent<UiButtonSwitcher>();
    }
    public static Button Button(GameObject theCanvas, string theName)
    {
        // The null-conditional gives null for a name with no matching child.
        return theCanvas.transform.Find(theName)?.GetComponent<Button>();
    }
}
