/*
 * Plays its configured SystemSE sound on request, finding the sound manager through the
 * SEController tag at Start.
 */
using UnityEngine;

public class SEObject : MonoBehaviour
{

    SystemSE seManager;

    [SerializeField]
    SystemSE.SE_TYPE type;
	// Use this for initialization
	void Start ()
    {
        // SystemSE.cs のアタッチされたオブジェクトを拾う
        Find();
	}

    public void Find()
    {
        // FindGameObjectWithTag returns null when no object has the tag, so in that case this line
        // throws rather than leaving seManager null.
        seManager = GameObject.FindGameObjectWithTag("SEController").GetComponent<SystemSE>();
    }
    public void play()
    {
        // nullチェック
        if (null == seManager) return;

        // キーに指定された効果を再生
        seManager.Play(type);
    }
}
