/*
 * Holds one MapPointData per object; MapMake writes that same instance into the Map grid.
 */
using UnityEngine;

// このマップポイントに存在していいデータとは「currentPoint」のみだよ
public class MapPoint : MonoBehaviour {
	private	MapPointData point;
	
	public MapPoint () {
		// 絶対入れとかないと怒られるよ
		point = new MapPointData();
	}
	
	public	MapPointData	GetMapPoint () {
		return point;
	}
	
	public void SetMapPointData ( MapPointData data ) {
		point = data;
	}
}
