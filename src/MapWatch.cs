/*
 * Holds scene references to a map loader and a camera mover. Its start coroutine only waits until
 * FirstLoader.SetToGlobalData is true and then ends.
 */
using UnityEngine;
using System.Collections;

using MAP;

using UnityEngine.SceneManagement;
using CHARACTER;
public class MapWatch : MonoBehaviour {
    [SerializeField]
    private MapLoad ML;
    [SerializeField]
    private CameraAutoMove CameraMove;

    private Map map;

    private void Start()
    {
        StartCoroutine(startAction());
    }

    private IEnumerator startAction()//ここに来るまでに各読み込みはほとんど済ましてしまわないと後が大変だよ
    {
        while (!FirstLoader.SetToGlobalData)
        {
            yield return null;
        }
    }

}
