/*
 * Tracks the player's cursor as a cell index and a facing from 0 to 3, and moves counts between
 * cells. ForwardPre arms the reachable cells for clicks, ForwardMove applies the chosen move, and
 * Backward applies the exact reverse of a move at random to build a puzzle. SaveStatus and
 * RevertStatus keep a start point for retries.
 */
using UnityEngine;

public class CellCursorController : MonoBehaviour
{
    //メモリセルカーソルの回転、移動制御

    Transform itsTransform; //カーソルのトランスフォームコンポーネント
    SpriteRenderer itsRenderer; //カーソルのスプライトレンダラコンポーネント
    int itsPosition; //今のセル位置
    int itsDirection; //0～3の4方向、1つにつき-90度回転
    int itsSavedPosition;
    int itsSavedDirection;

    Vector3 itsPosXY, itsEulerZ;

    GameCellController[] itsMoveCell;
    void Awake()
    {
        itsTransform=transform; //自分のトランスフォームコンポーネントを取得する
        itsPosXY=itsTransform.localPosition; //カーソル位置を覚える
        itsEulerZ=itsTransform.localEulerAngles; //カーソル回転値を覚える
        itsRenderer=GetComponent<SpriteRenderer>(); //自分のスプライトレンダラーコンポーネントを取得する
    }
    public void SetVisible(bool theValue)
    {
        itsRenderer.enabled=theValue;//カーソルのスプライトレンダラーオン・オフ
    }
    public void StartCursor(int thePosition, int theDirection)
    {
        MoveCursor(thePosition,theDirection);
    }
    void MoveCursor(int thePosition, int theDirection)
    {
        itsPosition=thePosition; //解く時に戻る位置
        itsDirection=theDirection; //解く時に戻る方向
        // Index to grid: e.g. 17 gives x=3, y=2, matching the 7-wide layout GameFieldController
        // builds.
        itsPosXY.x=itsPosition%7;
        itsPosXY.y=itsPosition/7;
        itsTransform.localPosition=itsPosXY; //指定位置に移動
        itsEulerZ.z=itsDirection*-90; //指定方向に向き、
        itsTransform.localEulerAngles=itsEulerZ; //向くように回転する。
    }

    public bool ForwardPre(){
        bool theGoFlag=false;
        // The neighbor direction is facing*2, so facing 1 looks at direction 2 (+1); slot 1 is the
        // straight cell and slots 0 and 2 are the diagonals on either side of it.
        itsMoveCell=GameCellController.GetCell(itsPosition).GetPartNeighbor(itsDirection*2,false);
        // A move exists only while the straight cell has a positive count; each diagonal target
        // also needs a count above zero of its own.
        if (itsMoveCell[1] && 0<itsMoveCell[1].RefNumber()) {
            itsMoveCell[1].SetClickType(itsDirection,1);
            if (itsMoveCell[0] && 0<itsMoveCell[0].RefNumber())
                itsMoveCell[0].SetClickType((itsDirection+3)%4,0);
            if (itsMoveCell[2] && 0<itsMoveCell[2].RefNumber())
                itsMoveCell[2].SetClickType((itsDirection+1)%4,2);
            theGoFlag=true;
        }
        return theGoFlag;
    }
    public void ForwardMove(int theClickIndex){ //RefNumberは1以上で呼ばれているので安心
        foreach(GameCellController theCell in itsMoveCell) //クリックタイプをクリアする
            theCell?.SetClickType(-1,-1);
        // Leaving costs 2 on the source, a diagonal move also takes 1 from the straight cell, and
        // the target gains 1; the new facing turns left for slot 0 and right for slot 2, e.g.
        // facing 0 with click 2 gives (0+3+2)%4=1.
        GameCellController.GetCell(itsPosition).AddNumber(-2);
        if (theClickIndex!=1)
            itsMoveCell[1]?.AddNumber(-1);
        itsMoveCell[theClickIndex].AddNumber(1);
        MoveCursor(itsMoveCell[theClickIndex].RefId(),(itsDirection+3+theClickIndex)%4);
    }
    public bool Backward(int theLevel){
        bool theGoFlag=false;
        GameCellController itsTargetCell=GameCellController.GetCell(itsPosition);
        GameCellController[] theMoveCell=itsTargetCell.GetPartNeighbor((itsDirection*2+4)%8,true);
        GameCellController itsSelectCell;
        int[] itsSelectBuffer={0,0,0};
        int itsSelectCount=0;
        // Cells qualify only while below theLevel, so a chosen cell reaches at most theLevel+1
        // after its +2; a diagonal also needs the straight-behind cell below theLevel.
        if (theMoveCell[0] && theMoveCell[0].RefNumber()<theLevel &&
             theMoveCell[3].RefNumber()<theLevel) //壁の数だけ移動可能セルが少ない
        {
            itsSelectBuffer[itsSelectCount]=0;
            itsSelectCount++;
        }
        if (theMoveCell[1] && theMoveCell[1].RefNumber()<theLevel)
        {
            itsSelectBuffer[itsSelectCount]=1;
            itsSelectCount++;
        }
        if (theMoveCell[2] && theMoveCell[2].RefNumber()<theLevel &&
             theMoveCell[3].RefNumber()<theLevel) //壁の数だけ移動可能セルが少ない
        {
            itsSelectBuffer[itsSelectCount]=2;
            itsSelectCount++;
        }

        if (0<itsSelectCount)
        {
            // Picks uniformly among the first itsSelectCount entries of the buffer.
            int theClickIndex=itsSelectBuffer[Random.Range(0,itsSelectCount)];
            itsSelectCell=theMoveCell[theClickIndex];

            // Undoes exactly what ForwardMove does: -1 here, +1 on the straight cell for a
            // diagonal, and +2 on the chosen source cell.
            itsTargetCell.AddNumber(-1);
            if (theClickIndex!=1)
                theMoveCell[3].AddNumber(1);

            itsSelectCell.AddNumber(2);
            MoveCursor(itsSelectCell.RefId(),(itsDirection+3+theClickIndex)%4);

            theGoFlag=true;
        }
        return theGoFlag;
    }
    public void Reset(){
        itsRenderer.enabled=false;
    }
    public void SaveStatus(){
        itsSavedPosition=itsPosition;
        itsSavedDirection=itsDirection;
    }
    public int RefPosition(){
        return itsPosition;
    }
    public void RevertStatus(){
        MoveCursor(itsSavedPosition,itsSavedDirection);
    }
}
