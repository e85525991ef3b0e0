/*
 * Measures a NavMesh path by summing straight segments from a start point through each corner in
 * order.
 */
using UnityEngine;
using UnityEngine.AI;

public class PathDistanceFunc {

    // arg1 : 経路情報  arg2 : 距離を求める起点
    // return : 起点から終点での距離
    public float PathDistance(NavMeshPath path, Vector3 startPosition) {
        float pathDistance = 0.0f;
        Vector3 prev = startPosition;

        // Start (0,0,0) with corners (3,0,4) and (3,0,10) gives 5 + 6 = 11; no corners gives 0.
        for (int i = 0; path.corners.Length > i; i++) {
            Vector3 current = path.corners[i];
            pathDistance += Vector3.Distance(prev, current);

            prev = current;
        }

        return pathDistance;
    }

}
