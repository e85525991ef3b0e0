/*
 * Plays its configured GameSE_Item sound on request, finding the sound player through the GameSE
 * tag at Start.
 */
using UnityEngine;

public class SEObject_Game : MonoBehaviour
{

    GameSE_Item seManager;

    [SerializeField]
    GameSE_Item.SE_TYPE type;
    // Use this for initialization
    void Start ()
    {
        // GameSE_Item.cs のアタッチされたオブジェクトを拾う
        Find();
    }

    public void Find()
    {
        // With no object tagged GameSE this line throws. play stays silent only while Find has not
        // yet run.
        seManager = GameObject.FindGameObjectWithTag("GameSE").GetComponent<GameSE_Item>();
    }
    public void play()
    {
        // nullチェック
        if (null == seManager) return;

        // キーに指定された効果を再生
        seManager.Play(type);
    }
}
