/*
 * Places the camera over the centre of a grid. The z offset is stretched in proportion to how much
 * StableAspect's size has grown since Start.
 */
using UnityEngine;

public class CameraAutoMove : MonoBehaviour {

    [SerializeField]
    private float offset_x;
    [SerializeField]
    private float offset_z;

    private float X;
    private float Z;

    private float offset = 1;

    // カメラサイズ比からオフセットを取得
    [SerializeField]
    private StableAspect aspect;

    public void SetPosition(int Xlength, int Zlength)
    {
        X = Xlength / 2f;
        Z = Zlength / 2f;
        // For an 8 by 10 grid, X is 4 and Z is 5, so x becomes 3.5 + offset_x. z becomes 4.5 +
        // offset_z times the current size divided by the size at Start.
        transform.localPosition = new Vector3(X - 0.5f + offset_x/ 1 ,transform.position.y, Z - 0.5f + offset_z* aspect.size/offset);
    }

    // オフセット取得は初フレーム
    void Start()
    {
        // Until this runs, offset is 1, so the z offset is scaled by the raw size.
        offset = aspect.size;
    }
}
