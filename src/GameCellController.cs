/*
 * Holds one of the 49 board cells: a count shown as a color and a digit, eight neighbor links, and
 * a click state. Each Awake registers its cell in a static array in creation order, and GetCell
 * and SetNeighbor index that array by id, so a cell's slot must match the id later given in Setup.
 * Counts change through SetNumber and AddNumber but are drawn only while the shared visible flag
 * is on. Clicks on an armed cell reach the static callback from SetupClass with the cell's slot, 0
 * to 2.
 */
using UnityEngine;

public class GameCellController : MonoBehaviour
{
    //メモリセルの表示と状態管理

    SpriteRenderer itsFaceRenderer; //マス目のスプライトレンダラコンポーネント
    SpriteRenderer itsNumberRenderer; //カウンタ表示のスプライトレンダラーコンポーネント
    MouseClickReceiver itsReceiver; //マウスクリックを受け取るトリガーコンポーネント

    GameCellController[] itsNeighbor=new GameCellController[8]; //8方向の隣のマス(0:+7,1:+8,2:+1…)
    int itsId;
    int itsNumber;
    int itsSavedNumber;
    int itsClickType=-1; //-1:trigger OFF,0～3:進む向き
    int itsClickIndex=-1; //0:左,1:前,2:右
    static GameCellController[] itsInstance=new GameCellController[49];
    static int itsInstanceCount=0;
    static Sprite[] itsNumberSprite; //スキンのグラフィック　0～9
    static System.Action<int> itsClickSignal;
    void Awake()
    {
        itsInstance[itsInstanceCount]=this;
        itsInstanceCount++;
        itsFaceRenderer=GetComponent<SpriteRenderer>(); //自分のスプライトレンダラーコンポーネントを取得する
        itsNumberRenderer=transform.Find("CellNumber").GetComponent<SpriteRenderer>();
        itsReceiver=GetComponent<MouseClickReceiver>(); //コンポーネントを取得する
        itsReceiver.SetDelegate(MouseClicked,null,null,null);
    }
    public void SetNumber(int theNumber)
    {
        itsNumber=theNumber;
        SetNumber();
    }
    public void AddNumber(int theValue)
    {
        itsNumber+=theValue;
        SetNumber();
    }
    /// <summary>
    /// While visible, the count must stay within 0 to 9: it indexes the 10-entry color table, and
    /// values 1 to 9 pick a digit sprite.
    /// </summary>
    void SetNumber(){
        if (itsVisibleFlag)
        {
            itsFaceRenderer.color=itsColorTable[itsNumber];
            if (0<itsNumber)
            {
                itsNumberRenderer.sprite=itsNumberSprite[itsNumber];
                itsNumberRenderer.enabled=true;
            }
            else
                itsNumberRenderer.enabled=false;
        }
    }
    public int RefNumber()
    {
        return itsNumber;
    }
    void BlankCell(){
        itsFaceRenderer.color=itsColorTable[0];
        itsNumberRenderer.enabled=false;
    }
    public void SetClickType(int theClickType, int theClickIndex){
        itsClickType=theClickType;
        itsClickIndex=theClickIndex;
        // The receiver type is the click type plus 3: 2 when disarmed, and 3 to 6 for facings 0 to
        // 3.
        itsReceiver.SetTargetType(itsClickType+3);
    }
    void MouseClicked(int theButton){
        if (0<=itsClickType)
            itsClickSignal(itsClickIndex);
    } 

    public GameCellController[] GetPartNeighbor(int theDirection1, bool theWallFlag){
        // Slot 3 copies the straight cell before the wall filter runs, so callers still see it
        // when slot 1 is dropped; e.g. direction 0 returns neighbors 7, 0 and 1.
        GameCellController[] theReturnValue=new GameCellController[4];
        int itsNeighborDirection0=(theDirection1+8-1)%8;
        int itsNeighborDirection2=(theDirection1+1)%8;
        theReturnValue[0]=itsNeighbor[itsNeighborDirection0];
        theReturnValue[1]=itsNeighbor[theDirection1];
        theReturnValue[2]=itsNeighbor[itsNeighborDirection2];
        theReturnValue[3]=theReturnValue[1];
        // A side cell is dropped when its own neighbor one more step outward is missing
        // (direction-1 for slot 0, direction+1 for slot 2); slot 1 checks straight on.
        if (theWallFlag) //その先に隣のないマスは除外する
        {
            if (theReturnValue[0]!=null && theReturnValue[0].GetPartNeighbor((itsNeighborDirection0+8-1)%8,false)[1]==null)
                theReturnValue[0]=null;
            if (theReturnValue[1]!=null && theReturnValue[1].GetPartNeighbor((theDirection1)%8,false)[1]==null)
                theReturnValue[1]=null;
            if (theReturnValue[2]!=null && theReturnValue[2].GetPartNeighbor((itsNeighborDirection2+1)%8,false)[1]==null)
                theReturnValue[2]=null;
        }
        return theReturnValue;
    }
    public void SetNeighbor(int[] theNeighbor){
        for(int i=0 ; i<8 ; i++)
            itsNeighbor[i]=(theNeighbor[i]<0)?null:itsInstance[theNeighbor[i]];
    }
    void SaveStatus(){
        itsSavedNumber=itsNumber;
    }
    void RevertStatus(){
        itsNumber=itsSavedNumber;
        SetNumber();
    }
    public int RefId()
    {
        return itsId;
    }

    public void Setup(int theId){
        itsId=theId;
        itsFaceRenderer.sprite=GameSpriteProvider.GetCell();
        SetNumber();
    }
    public static GameCellController GetCell(int theId)
    {
        return itsInstance[theId];
    }
    public static void SaveAllStatus(){
        // Expects all 49 slots to be filled.
        foreach (GameCellController theScript in itsInstance) theScript.SaveStatus();
    }
    public static void RevertAllStatus(){
        foreach (GameCellController theScript in itsInstance) theScript.RevertStatus();
    }
    /// <summary>
    /// Values go through SetNumber, so while the cells are hidden the display is untouched until
    /// SetVisible(true).
    /// </summary>
    public static void Reset(){
        foreach (GameCellController theCell in itsInstance){
            theCell.SetNumber(0);
            theCell.SetClickType(-1,-1);
        }
    }
    static bool itsVisibleFlag=false;
    public static void SetVisible(bool theValue)
    {
        itsVisibleFlag=theValue;
        if (itsVisibleFlag)
            foreach(GameCellController theScript in itsInstance) theScript.SetNumber(); //RevertAllStatusのあとなのでカウンタのないセルも戻る
        else
            foreach(GameCellController theScript in itsInstance) theScript.BlankCell(); //何も表示していないセルに戻る
    }
    public static void SetupClass(System.Action<int> theClickSignal)
    {
        itsClickSignal=theClickSignal;
        itsNumberSprite=GameSpriteProvider.GetNumber();
    }
    /// <summary>
    /// Reports any slot whose id differs from its index, which means creation order and Setup ids
    /// disagree.
    /// </summary>
    public static void TestCells()
    {
        for(int i=0 ; i<49 ; i++)
            if (itsInstance[i].itsId!=i)
                print("Cell error"+i);
    }
    /// <summary>
    /// Index 0 is the color of an empty cell; entries 1 to 9 lower red and green by 17 at each
    /// step.
    /// </summary>
    static readonly Color32[] itsColorTable={
        new Color32(0,0,255,255), new Color32(255,255,0,255), new Color32(238,238,0,255),
        new Color32(221,221,0,255), new Color32(204,204,0,255), new Color32(187,187,0,255),
        new Color32(170,170,0,255), new Color32(153,153,0,255), new Color32(136,136,0,255),
        new Color32(119,119,0,255),
    };
}
