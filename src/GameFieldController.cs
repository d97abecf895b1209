/*
 * Builds the 7 by 7 board and runs each round. Start instantiates the cells with index y*7+x,
 * links each cell to its eight neighbors, and sets up the cursor and the background. GameStart
 * puts a count of 2 under the cursor, runs Backward repeatedly to scramble the board and saves
 * that state, and the player then undoes it by clicking; GameRetry restores the saved state. After
 * each click, CellClicked asks ForwardPre whether a move remains, and if none does,
 * GameEndSequence judges the board.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameFieldController: MonoBehaviour
{
    //メモリセル表示と制御の中枢

    [SerializeField]
    private GameObject
        itsCellPrefab;
    [SerializeField]
    private UiButtonSwitcher
        itsStartButton,
        itsRetryButton;
    [SerializeField]
    private GameObject
        itsGuardPanel;

    GameCellController[] itsCells=new GameCellController[49];
    CellCursorController itsCellCursor;

    int itsGameLevel=1;

    void Start()
    {
        Transform theFieldTransform=transform;
        Vector3 theCellPosition=Vector3.zero; //cellのローカル座標をここに入れて、prefabを置いたあと相対座標を入れる
        GameCellController itsCell;
        // Registers the click callback and the number sprites before any cell is set up.
        GameCellController.SetupClass(CellClicked); //クリックされたことを知る。
        for (int j=0 ; j<7 ; j++)
        {
            theCellPosition.y=j;
            for (int i=0 ; i<7 ; i++)
            {
                theCellPosition.x=i;
                int theIndex=j*7+i;
                // Instantiate runs the cell's Awake at once, so the static slot order follows this
                // loop, and TestCells can check it against theIndex.
                GameObject theObj=Instantiate(itsCellPrefab,theFieldTransform);
                theObj.transform.localPosition=theCellPosition; //相対座標
                itsCell=theObj.GetComponent<GameCellController>();
                itsCell.Setup(theIndex);
                itsCells[theIndex]=itsCell;
            }
        }

        GameCellController.TestCells();

        for (int j=0 ; j<7 ; j++)
            for (int i=0 ; i<7 ; i++)
            {
                int itsCurrent=j*7+i;
                // The direction order 0 to 7 matches GameCellController's neighbor array; e.g.
                // cell 0 (i=0, j=0) gets 7, 8 and 1, and -1 for the rest after the edge rules.
                int[] theBuffer=new int[8];
                theBuffer[0]=itsCurrent+7;
                theBuffer[1]=itsCurrent+7+1;
                theBuffer[2]=itsCurrent+1;
                theBuffer[3]=itsCurrent+1-7;
                theBuffer[4]=itsCurrent-7;
                theBuffer[5]=itsCurrent-7-1;
                theBuffer[6]=itsCurrent-1;
                theBuffer[7]=itsCurrent-1+7;
                if (i==0) //左端
                {
                    theBuffer[5]=-1;
                    theBuffer[6]=-1;
                    theBuffer[7]=-1;
                }
                else if (i==6) //右端
                {
                    // Without this, +1 on the right column would wrap to the first cell of the
                    // next row.
                    theBuffer[1]=-1;
                    theBuffer[2]=-1;
                    theBuffer[3]=-1;
                }
                if (j==0) //上端
                {
                    theBuffer[3]=-1;
                    theBuffer[4]=-1;
                    theBuffer[5]=-1;
                }
                else if (j==6) //下端
                {
                    theBuffer[7]=-1;
                    theBuffer[0]=-1;
                    theBuffer[1]=-1;
                }
                itsCells[itsCurrent].SetNeighbor(theBuffer);
            }

        Transform itsCursor=theFieldTransform.Find("CellCursor");
        itsCellCursor=itsCursor.GetComponent<CellCursorController>();
        itsCursor.GetComponent<SpriteRenderer>().sprite=GameSpriteProvider.GetArrow();
        SpriteRenderer itsBack=theFieldTransform.Find("FieldBack").GetComponent<SpriteRenderer>(); //フィールドにある背景のスプライトレンダラーコンポーネントを取得する
        itsBack.sprite= GameSpriteProvider.GetBack(); //フィールド背景のスプライトを参照する
        itsBack.size=new Vector2(7.0333f, 7.0333f);
    }

    public void GameOpen(){ //スタートボタンを操作可にする。
        itsStartButton.SetInteractable(true);
    }
    public void GameClose(){ //スタートボタンとリトライボタンを操作不可にする。
        itsStartButton.SetInteractable(false);
        itsRetryButton.SetInteractable(false);
        GameCellController.Reset();
        itsCellCursor.Reset();
    }
    public void GameStart(){ //スタートボタンが押されたら、ボタンを無効にして、ゲームを開始する。
        StartCoroutine(GameStartSequence());
    }
    IEnumerator GameStartSequence(){
        // Caps the scramble length: level 1 allows 10 Backward steps and level 3 allows 16.
        int theMoveLimit=itsGameLevel*3+7;
        itsStartButton.SetInteractable(false);
        itsRetryButton.SetInteractable(false);
        yield return null;

        itsGuardPanel.SetActive(true); //イベントを一時止めておく
        // Hiding first lets Reset and the scramble change counts without drawing them, since cells
        // draw only while visible.
        GameCellController.SetVisible(false);
        itsCellCursor.SetVisible(false);
        yield return new WaitForSeconds(0.1f); //カーソルが見えなくなってセルが変化する瞬間を見せたくないので、少し待つ
        GameCellController.Reset();
        itsCellCursor.Reset();

        // The start cell comes from the inner 5 by 5 area, with x and y each from 1 to 5.
        int theRandomPosition=Random.Range(1,6)*7+Random.Range(1,6); //あたりのスタートセルを決める
        itsCells[theRandomPosition].SetNumber(2);
        itsCellCursor.StartCursor(theRandomPosition,Random.Range(0,4)); //あたりのスタートセル上にカーソルを置く
        int theLoopCount=0;
        // Stops when Backward finds no legal source cell or the step cap is reached.
        while(itsCellCursor.Backward(itsGameLevel)){
            if (theMoveLimit<=++theLoopCount) break;
        }

        GameCellController.SaveAllStatus(); //セルの情報が壊れないようにセーブしておく
        itsCellCursor.SaveStatus();
        yield return null;

        GameCellController.SetVisible(true);
        itsCellCursor.SetVisible(true);
        yield return new WaitForSeconds(0.1f); //カーソルが現れてセルが変化する瞬間を見せたくないので、少し待つ
        itsCellCursor.ForwardPre(); // 動く可能性を事前にチェックしておく
        itsGuardPanel.SetActive(false); //イベントを再開する

        yield return null;
        // Only the start button comes back here; retry waits until the round ends.
        itsStartButton.SetInteractable(true);
    }
    public void GameRetry(){
        StartCoroutine(GameRetrySequence());
    }
    IEnumerator GameRetrySequence(){
        itsStartButton.SetInteractable(false);
        itsRetryButton.SetInteractable(false);
        yield return null;

        itsGuardPanel.SetActive(true); //イベントを一時止めておく
        GameCellController.SetVisible(false);
        itsCellCursor.SetVisible(false);
        yield return new WaitForSeconds(0.1f); //カーソルが見えなくなってセルが変化する瞬間を見せたくないので、少し待つ
        // Reset zeroes the counts and clears click arming before the saved counts are restored.
        GameCellController.Reset();
        itsCellCursor.Reset();

        GameCellController.RevertAllStatus(); //記録を再現する
        itsCellCursor.RevertStatus();
        yield return null;

        GameCellController.SetVisible(true);
        itsCellCursor.SetVisible(true);
        yield return new WaitForSeconds(0.1f); //カーソルが現れてセルが変化する瞬間を見せたくないので、少し待つ
        itsCellCursor.ForwardPre(); // 動く可能性を事前にチェックしておく
        itsGuardPanel.SetActive(false); //イベントを再開する

        yield return null;
        itsStartButton.SetInteractable(true);
    }
    void CellClicked(int theClickIndex)
    {
        AudioClipPlayer.PlayMove();
        itsCellCursor.ForwardMove(theClickIndex);
        // ForwardMove has cleared the old arming, so when no move remains no cell reacts to
        // further clicks.
        if (!itsCellCursor.ForwardPre())
            StartCoroutine(GameEndSequence());
    }
    IEnumerator GameEndSequence(){
        int theCursorPosition=itsCellCursor.RefPosition();
        bool theDeadendFlag=false;
        yield return new WaitForSeconds(0.2f); //ピアノ音を聞かせたい。

        int theCountValue;
        //セル全体から回数の残を調べて潰れているかを調べる処理
        for (int i=0 ; i<49 ; i++){
            theCountValue=itsCells[i].RefNumber();
            if (i==theCursorPosition){
                if (theCountValue!=2) theDeadendFlag=true; //カーソルのあるセルは2でなければならない
            }
            else {
                if (0<theCountValue) theDeadendFlag=true;
            }
        }

        if (theDeadendFlag)
            AudioClipPlayer.PlayDeadend();
        else
            AudioClipPlayer.PlayClear();

        // Retry is enabled whether the round cleared or not.
        itsRetryButton.SetInteractable(true);
    }
    public void SetLevel(int theValue)
    {
        itsGameLevel=theValue;
    }
}
