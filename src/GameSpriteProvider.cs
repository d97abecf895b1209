/*
 * Cuts every sprite the game uses out of one texture in Awake and hands them out through static
 * getters. Callers such as FaderPanelSetup and GameUiSetup read them in their own Awake, so this
 * Awake has to have run first or they get null. Game sprites use 120 pixels per unit and UI
 * sprites 200; bordered sprites carry a 12-pixel border on each side for sliced drawing.
 */
using UnityEngine;

public class GameSpriteProvider : MonoBehaviour 
{
    //ゲーム用のスプライト管理
    [SerializeField]
    Texture2D itsBaseTexture;
    /// <summary>
    /// Twelve slots, but only 0 to 9 are filled.
    /// </summary>
    static Sprite[] itsNumberSprites=new Sprite[12];
    static Sprite[] itsButtonSprites=new Sprite[36];
    static Sprite[] itsTabFrameSprites=new Sprite[5];
    static Sprite[] itsSliderSprites=new Sprite[3];
    static Sprite[] itsToggleSprites=new Sprite[2];

    static Sprite itsCellSprite;
    static Sprite itsArrowSprite;
    static Sprite itsBackSprite;
    static Sprite itsUiFrameSprite;
    static Sprite itsWinSizeLabelSprite;
    static Sprite itsAudioLabelSprite; //音量表示ラベル
    static Sprite itsLevelLabelSprite; //レベル表示ラベル
    static Sprite itsTitleSprite;
    static Sprite itsPlaneSprite;

    void Awake()
    {
        Vector2 thePivot=new Vector2(0.5f,0.5f);
        Vector4 theBorder=new Vector4(12.0f, 12.0f, 12.0f, 12.0f);
        // At this scale a UI sprite comes out 0.6 times the world size of the same pixels at 120.
        float thePixelsPerUnit=120.0f;
        float theUiPixelsPerUnit=200.0f;
        uint theExtrude=0;
        SpriteMeshType theMeshType=SpriteMeshType.FullRect;
        Rect theRect=new Rect(0.0f, 0.0f, 32.0f, 32.0f);

        int i, j;
        //ナンバ画像の切り出し
        for (j=0 ; j<2 ; j++){
            for (i=0 ; i<5 ; i++){
                theRect.x=258+i*36;
                // Rect coordinates are texture pixels from the bottom-left corner, so a larger j
                // moves down the texture.
                theRect.y=110-j*36;
                itsNumberSprites[j*5+i]=Sprite.Create(itsBaseTexture, theRect, thePivot, thePixelsPerUnit, theExtrude, theMeshType);
            }
        }
        //外部ボタン画像の切り出し
        theRect.width=60; theRect.height=60;
        // Nine columns of four 60-pixel frames, stored as i*4+j so each column's four frames are
        // consecutive; e.g. column 2 fills 8 to 11 from x=578, with y at 194, 130, 66 and 2.
        for (i=0 ; i<9 ; i++){
            theRect.x=450+i*64;
            for (j=0 ; j<4 ; j++){
                theRect.y=194-64*j;
                itsButtonSprites[i*4+j]=Sprite.Create(itsBaseTexture, theRect, thePivot, theUiPixelsPerUnit, theExtrude, theMeshType);
            }
        }
        //外部UI画像のフレーム
        theRect.width=28; theRect.height=28; theRect.y=42;
        // Five 28-pixel frames at y=42 and x=290+32i, each with the 12-pixel border so it can
        // stretch.
        for (i=0 ; i<5 ; i++){
            theRect.x=290+i*32;
            itsTabFrameSprites[i]=Sprite.Create(itsBaseTexture, theRect, thePivot, theUiPixelsPerUnit, theExtrude, theMeshType, theBorder);
        }
        itsSliderSprites[0]=Sprite.Create(itsBaseTexture, new Rect(290.0f, 2.0f, 36.0f, 36.0f), thePivot, theUiPixelsPerUnit, theExtrude, theMeshType, theBorder);
        itsSliderSprites[1]=itsSliderSprites[0];
        itsSliderSprites[2]=Sprite.Create(itsBaseTexture, new Rect(332.0f, 4.0f, 32.0f, 32.0f), thePivot, theUiPixelsPerUnit, theExtrude, theMeshType);
        itsToggleSprites[0]=Sprite.Create(itsBaseTexture, new Rect(372.0f, 4.0f, 32.0f, 32.0f), thePivot, theUiPixelsPerUnit, theExtrude, theMeshType);
        itsToggleSprites[1]=Sprite.Create(itsBaseTexture, new Rect(420.0f, 12.0f, 16.0f, 16.0f), thePivot, theUiPixelsPerUnit, theExtrude, theMeshType);

        //GAMEステージ要素の切り出し
        itsCellSprite=Sprite.Create(itsBaseTexture, new Rect(4.0f, 4.0f, 120.0f, 120.0f), thePivot, thePixelsPerUnit, theExtrude, theMeshType);
        itsArrowSprite=Sprite.Create(itsBaseTexture, new Rect(132.0f, 4.0f, 120.0f, 120.0f), thePivot, thePixelsPerUnit, theExtrude, theMeshType);
        itsBackSprite=Sprite.Create(itsBaseTexture, new Rect(258.0f, 2.0f, 28.0f, 28.0f), thePivot, thePixelsPerUnit, theExtrude, theMeshType, theBorder);
        itsUiFrameSprite=Sprite.Create(itsBaseTexture, new Rect(258.0f, 42.0f, 28.0f, 28.0f), thePivot, theUiPixelsPerUnit, theExtrude, theMeshType, theBorder);
        itsWinSizeLabelSprite=Sprite.Create(itsBaseTexture, new Rect(2.0f, 162.0f, 220, 28), thePivot, theUiPixelsPerUnit, theExtrude, theMeshType);
        itsAudioLabelSprite=Sprite.Create(itsBaseTexture, new Rect(2.0f, 130.0f, 60, 28), thePivot,theUiPixelsPerUnit, theExtrude, theMeshType);
        itsLevelLabelSprite=Sprite.Create(itsBaseTexture, new Rect(66.0f, 130.0f, 76, 28), thePivot,theUiPixelsPerUnit, theExtrude, theMeshType);
        itsTitleSprite=Sprite.Create(itsBaseTexture, new Rect(2.0f, 194.0f, 252, 60), thePivot, theUiPixelsPerUnit, theExtrude, theMeshType);
        // Same texture region as itsBackSprite, but at the UI scale.
        itsPlaneSprite=Sprite.Create(itsBaseTexture, new Rect(258.0f, 2.0f, 28.0f, 28.0f), thePivot, theUiPixelsPerUnit, theExtrude, theMeshType, theBorder);
    }
    /// <summary>
    /// Returns the shared array itself, so a change made by one caller is seen by all.
    /// </summary>
    public static Sprite[] GetNumber(){ //ナンバ-A
        return itsNumberSprites;
    }
    public static Sprite[] GetButton(){
        return itsButtonSprites;
    }
    public static Sprite[] GetTabFrame(){
        return itsTabFrameSprites;
    }
    public static Sprite[] GetSlider(){
        return itsSliderSprites;
    }
    public static  Sprite[] GetToggle(){
        return itsToggleSprites;
    }
    public static Sprite GetCell(){ //セル-A
        return itsCellSprite;
    }
    public static Sprite GetArrow(){
        return itsArrowSprite;
    }
    public static Sprite GetBack(){ //背景-A
        return itsBackSprite;
    }
    public static Sprite GetUiFrame(){
        return itsUiFrameSprite;
    }
    public static Sprite GetLevelLabel(){
        return itsLevelLabelSprite;
    }
    public static Sprite GetAudioLabel(){
        return itsAudioLabelSprite;
    }
    public static Sprite GetWinSizeLabel(){
        return itsWinSizeLabelSprite;
    }
    public static Sprite GetTitle(){ //タイトル-A
        return itsTitleSprite;
    }
    public static Sprite GetPlane(){
        return itsPlaneSprite;
    }
}
