/*
 * Builds the stage for viewing once global data and save data are ready, then highlights every
 * target the save data marks as cleared.
 */
using UnityEngine;
using System.Collections;
using MAP;
public class MapLoadForWatch : MonoBehaviour {
	[SerializeField]	MapMake				mapMake;
	[SerializeField]	ChangeText_ClearedCount			textChanger;
	
	// Use this for initialization
	void Start () {
		StartCoroutine( startAction() );
	}
	
	IEnumerator startAction () {
		Map map = new Map();
		
		// Waits frame by frame until both FirstLoader and SaveDataObject report they are loaded.
		while ( !FirstLoader.SetToGlobalData || !SaveDataObject.SaveDataLoaded ) { yield return null; }
		
		// The parsed map is cached in SelectedData.map and reused; building works on a copy so
		// SetPoint writes go into new rows, not the cached ones.
		if ( null == SelectedData.map ) { SelectedData.map = MapLoad.ReadFile( SelectedData.Stage.StageName ); }
		map = new Map( SelectedData.map );
		
		// ステージの作成
		mapMake.MakeMapObject( map );
		
		textChanger.Set( SelectedData.Stage, -1 );
		
		// 獲得したターゲットの色変更
		Display_ClearedPoint();
		
		yield break;
	}
	
	// クリアフラグが立っていたらそこのマスにゴースト表示
	void Display_ClearedPoint () {
		// Runs in the same frame as MakeMapObject, so the new targets' Start has not yet run and
		// sees the static flags set here.
		GameObject[] targetList = GameObject.FindGameObjectsWithTag( "TARGET" );
		SaveData data = SaveDataObject.Get_Stage_Data( SelectedData.Stage );
		
		for ( int i = 0; targetList.Length > i; i++ ) {
			Vector3 position = targetList[i].transform.localPosition;
			ObjectHighlighter oh = targetList[i].GetComponent<ObjectHighlighter>();
			
			if ( null == oh ) { continue; }
			
			if ( null == data ) { 
				oh.SetStaticActive( false );
			}
			else {
				// A target counts as cleared when the save data has an index for its (x, z) floor
				// position; with no save data every target is shown off.
				oh.SetStaticActive( -1 < data.GetClearedPointIndex( new Vector2( position.x, position.z ) ) );
			}
		}
	}
}
