/*
 * Enables the menu buttons, the level slider and the click dispatcher in Opening, which Awake
 * hands to GlobalFader. CommandQuit disables them all again before handing Ending to
 * GlobalFader.FadeOut.
 */
using UnityEngine;

public class GameMasterController : MonoBehaviour
{
    [SerializeField]
    GameFieldController
        itsGameField;
    [SerializeField]
    UiButtonSwitcher
        itsQuitButton,
        itsHelpButton,
        itsLevelButton,
        itsAudioButton,
        itsWinSizeButton;
    [SerializeField]
    GameLevelSetting
        itsLevelSetting;

    void Awake()
    {
        GlobalFader.SetStartAction(0.5f,Opening);
    }
    void Opening()
    {
        gameObject.GetComponent<MouseClickDispatcher>().SetActive(true);
        itsQuitButton.SetInteractable(true);
        itsHelpButton.SetInteractable(true);
        itsLevelButton.SetInteractable(true);
        itsAudioButton.SetInteractable(true);
        itsWinSizeButton.SetInteractable(true);
        itsLevelSetting.SetOperationAvail(true);
        itsGameField.GameOpen();
    }

    public void CommandQuit() //終了ボタンが押された時に設定したUnityEvent
    {
        // GameClose clears the board and disables start and retry before the menu controls are
        // locked.
        itsGameField.GameClose();
        itsQuitButton.SetInteractable(false);
        itsHelpButton.SetInteractable(false);
        itsLevelButton.SetInteractable(false);
        itsAudioButton.SetInteractable(false);
        itsWinSizeButton.SetInteractable(false);
        itsLevelSetting.SetOperationAvail(false);
        gameObject.GetComponent<MouseClickDispatcher>().SetActive(false);

        GlobalFader.FadeOut(0.5f,Ending);
    }
    void Ending()
    {
        // In the editor Application.Quit has no effect, so a message is printed instead.
        if (Application.isEditor)
            print("QUIT"); //ゲームを終了します
        else
            Application.Quit();
    }
}
