/*
 * Places this marker at the static player position plus Offset, in local space, each time Set is
 * called.
 */
using UnityEngine;

public class youAreHere : MonoBehaviour {
    // プレイヤー位置までのオフセット
    [SerializeField]
    private Vector3 Offset;

    public void Set () {
        // キャラクター位置
        gameObject.transform.localPosition = TargetController.PlayerPosition + Offset;
    }
}
