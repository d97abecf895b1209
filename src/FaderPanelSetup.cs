/*
 * Gives its Image the plane sprite once in Awake, then removes this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class FaderPanelSetup : MonoBehaviour
{
    //フェーダーパネルのスプライト画像を指定する

    void Awake()
    {
        GetComponent<Image>().sprite=GameSpriteProvider.GetPlane(); //スプライトを指定する。
        Destroy(this); //指定が済んだので自身を削除する
    }
}
