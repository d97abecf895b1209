/*
 * Assigns the title sprite and each menu button's sprites to child objects found by name in Awake,
 * then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUiSetup : MonoBehaviour
{
    //バッチでスプライトを指定する代わり
    void Awake()
    {
        Transform itsTransform=transform;
        Sprite[] itsButtonSprite=GameSpriteProvider.GetButton();
        itsTransform.Find("GameTitle").GetComponent<Image>().sprite=GameSpriteProvider.GetTitle();
        // The last argument is an offset into the button array; each is a multiple of 4, the start
        // of one column of four frames in GameSpriteProvider's layout, and 12 is skipped.
        UiSpriteUtil.SetupButtonSprites(itsTransform.Find("QuitButton"), itsButtonSprite, 0);
        UiSpriteUtil.SetupButtonSprites(itsTransform.Find("HelpButton"), itsButtonSprite, 4);
        UiSpriteUtil.SetupButtonSprites(itsTransform.Find("StartButton"), itsButtonSprite, 8);
        UiSpriteUtil.SetupButtonSprites(itsTransform.Find("RetryButton"), itsButtonSprite, 16);
        UiSpriteUtil.SetupButtonSprites(itsTransform.Find("LevelButton"), itsButtonSprite, 20);
        UiSpriteUtil.SetupButtonSprites(itsTransform.Find("AudioButton"), itsButtonSprite, 24);
        UiSpriteUtil.SetupButtonSprites(itsTransform.Find("WinSizeButton"), itsButtonSprite, 28);
        Destroy(this); //指定が済んだので自身を削除する
    }
}
