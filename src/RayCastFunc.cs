/*
 * Casts a ray from the main camera through a screen point, reaching at most 10 world units, and
 * returns the GameObject of the first collider hit, or null when nothing is hit.
 */
using UnityEngine;

public class RayCastFunc {

    // タッチ位置からレイキャストして
    // あたったColliderのゲームオブジェクトを返す 
    // あたったコライダーがない場合はnull
    public GameObject RayCastToScreenPoint(Vector3 position) {
        Ray ray = Camera.main.ScreenPointToRay(position);

        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 10)) {
            if(null != hit.collider.gameObject)
                return hit.collider.gameObject;

            return null;
        } else {
            return null;
        }
    }
}
