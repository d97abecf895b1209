using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gives a button its four state sprites.
/// </summary>
public static class UiSpriteUtil
{
    // theIndex is the normal sprite; highlighted, pressed and disabled follow it in the sheet.
    public static void SetupButtonSprites(Transform theButton, Sprite[] theSprites, int theIndex)
    {
        theButton.GetComponent<Image>().sprite=theSprites[theIndex];
        Button theControl=theButton.GetComponent<Button>();
        SpriteState theState=new SpriteState();
        theState.highlightedSprite=theSprites[theIndex+1];
        theState.pressedSprite=theSprites[theIndex+2];
        theState.disabledSprite=theSprites[theIndex+3];
        theControl.spriteState=theState;
        theControl.transition=Selectable.Transition.SpriteSwap;
    }
}
