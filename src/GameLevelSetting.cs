/*
 * Keeps the difficulty from the slider: it shows the value, stores it in PlayerPrefs, loads it in
 * Start and passes it to the game field each time it changes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameLevelSetting : MonoBehaviour
{
    //難易度スライダーが変化した時に呼び出される処理
    //level数表示テキスト変更とレベル変更値のPRefs保留

    [SerializeField]
    Slider
        itsLevelSlider;
    [SerializeField]
    TextMeshProUGUI
        itsLevelDisplay;
    [SerializeField]
    GameFieldController
        itsGameField;

    int itsLevel=1;
    readonly string itsPrefsKey="UserPregs_GameLevel";
    void Start()
    {
        // Falls back to 1 when no value is stored.
        itsLevel=PlayerPrefs.GetInt(itsPrefsKey,1);
        itsGameField.SetLevel(itsLevel);
        itsLevelDisplay.text=itsLevel.ToString("N0"); //レベルを任意の表記に変換
        itsLevelSlider.SetValueWithoutNotify(itsLevel); //通知せずにスライダー値を設定する
    }
    public void SetOperationAvail(bool theValue){
        itsLevelSlider.interactable=theValue;
    }
    public void ChangeLevel(float theValue) //スライダーの値を更新した時に実行される処理
    {
        // E.g. 2.6 becomes 3 before it is passed on and saved.
        itsLevel=Mathf.RoundToInt(theValue); //キリの良い値でない時は丸める
        itsGameField.SetLevel(itsLevel); //ゲームフィールドコントローラに難易度を伝える
        itsLevelDisplay.text=itsLevel.ToString("N0");
        PlayerPrefs.SetInt(itsPrefsKey,itsLevel); //レベルが更新される度に、更新する。
    }
}
