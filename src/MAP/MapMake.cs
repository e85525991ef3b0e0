/*
 * Builds the scene objects for a Map: it fits the camera to the grid size, creates a parent object
 * per category under one "ステージ" root, instantiates a prefab for each bed, entrance and target
 * cell, then one per fixed wall and per attachable wall. makeMode decides what differs between
 * play and viewing: GAME keeps navigation obstacles on walls and tags cells for the nav mesh,
 * WATCH removes the obstacles and pins highlights on. Set_ObjectTransform also writes each
 * prefab's MapPoint data back into the Map, so later status changes on the objects are visible
 * through the grid.
 */
using UnityEngine;
using MAP;

namespace MAP {
	public class MapMake : MonoBehaviour {
		// 壁ナビゲーションメッシュ障害物の半径
		[SerializeField]
		private	float	Wall_Obstacle_Radius;
		
		[SerializeField]
		private	MAKE_MODE		makeMode;
		
		// 各オブジェクトのプレハブ
		[SerializeField]
		private	GameObject	prefabBeds;				// ベッド
		[SerializeField]
		private	GameObject	prefabWalls;			// 壁
		[SerializeField]
		private	GameObject	prefabTargets;			// ターゲット
		[SerializeField]
		private	GameObject	prefabEnters;			// エンターポイント
		[SerializeField]
		private	GameObject _prfbAttachAbleWalls;	// ステージ設置壁
		
		[SerializeField]
		private Camera	mainCamera;		// 画面内に収めるためにオーソグラフィックサイズいじりたかった
		
		[SerializeField]
		private Material		material_dummy;
		
		
		
		// 各オブジェクトのサイズにかける数値
			// 地面
		const float	PLANE_SIZE_OFFSET = 0.1f;
		
		
		
		// マップオブジェクトの作成
		internal void MakeMapObject ( Map data ) {
			// マップのサイズに合わせて
			mainCamera.GetComponent<StableAspect>().AutoScale( data.Length_X, data.Length_Z ); 
			// Both camera helpers take the grid size, so they must see the final Length_X and
			// Length_Z before objects are built.
			mainCamera.GetComponent<CameraAutoMove>().SetPosition( data.Length_X, data.Length_Z );
			
			
			// それぞれの親オブジェクトを作っていくよ
				// ステージ
			GameObject rootObject = new GameObject( "ステージ" );
				// ステージ - 床
			GameObject RootPlane = new GameObject( "床" );
				RootPlane.transform.parent = rootObject.transform;
				// ステージ - 壁
			GameObject RootWallObject = new GameObject( "壁" );
				RootWallObject.transform.parent = rootObject.transform;
				// ステージ - 入口
			GameObject RootEntrancePoint = new GameObject( "入口" );
				RootEntrancePoint.transform.parent = rootObject.transform;
				// ステージ - 隠れ
			GameObject RootHiddenPoint = new GameObject( "隠れ場所" );
				RootHiddenPoint.transform.parent = rootObject.transform;
				// ステージ - 敵
			GameObject RootEnemyObject = new GameObject( "敵" );
				RootEnemyObject.transform.parent = rootObject.transform;
				// ステージ - 設置壁
			GameObject RootAttachableWallObject = new GameObject( "設置壁" );
				RootAttachableWallObject.transform.parent = rootObject.transform;
				// ステージ - 罠
			GameObject RootTrapObject = new GameObject( "罠" );
				// The trap parent is the only child given a tag.
				RootTrapObject.tag = "TRAP_ROOT";
				RootTrapObject.transform.parent = rootObject.transform;
			
			
			for ( int x = 0; data.Length_X > x; x++ ) {
				for ( int z = 0; data.Length_Z > z; z++ ) {
					
					GameObject makeObject;
					POINT_TYPE pointType;
					
					// Null for cells past the end of a shorter row, which are skipped.
					MapPointData MPD = data.GetPoint( x, z );
					
					// nullチェック
					if ( null == MPD ) { continue; }
					
					pointType = MPD.status;
					// Read before Set_ObjectTransform, which may replace this cell with the
					// prefab's own MapPointData; the flag from the file is what decides
					// touchability.
					var isActive = MPD.isActiveAction;
					
					// マップの作成
					switch ( pointType ) {		// ここから
					
					// ベッドの場合
					case POINT_TYPE.BED:
						makeObject = GameObject.Instantiate( prefabBeds );
						makeObject.transform.parent = RootPlane.transform;
						Set_ObjectTransform( makeObject, pointType, x, z, data );
						
						makeObject.AddComponent<NavMeshSourceTag>();
						
						// Inactive beds and entrances stay visible but lose Call_OnTouch.
						if ( !isActive ) {
							Call_OnTouch call_OnTouch = makeObject.GetComponent<Call_OnTouch>();
							if ( null != call_OnTouch ) {
								Destroy( call_OnTouch );
							}
						}
						
						if ( MAKE_MODE.WATCH == makeMode ) {
							// Set right after Instantiate, before the object's Start runs, so
							// ObjectHighlighter.Start takes the fixed-highlight branch.
							makeObject.GetComponent<ObjectHighlighter>().staticActivate = true;
						}
						
						break;
					
					// エンターポイントの場合
					case POINT_TYPE.ENTER:
						makeObject = GameObject.Instantiate( prefabEnters );
						makeObject.transform.parent = RootEntrancePoint.transform;
						Set_ObjectTransform( makeObject, pointType, x, z, data );
						
						makeObject.AddComponent<NavMeshSourceTag>();
						
						if ( !isActive ) {
							Call_OnTouch call_OnTouch = makeObject.GetComponent<Call_OnTouch>();
							if ( null != call_OnTouch ) {
								Destroy( call_OnTouch );
							}
						}
						
						break;
					
					// ターゲットの場合
					case POINT_TYPE.TARGET:
						makeObject = GameObject.Instantiate( prefabTargets );
						makeObject.transform.parent = RootHiddenPoint.transform;
						Set_ObjectTransform( makeObject, pointType, x, z, data );
						
						// Only 't' cells have TargetData, so 'd' cells keep whatever targetData
						// the prefab has.
						if ( null != data.Target_IndexOf( x, z ) ) {	// 一致するデータがいる場合
							makeObject.GetComponent<TargetObject>().targetData = data.Target_IndexOf( x, z );
						}
						
						if ( !isActive ) {
							// マテリアル変更
							makeObject.transform.Find("画像").GetComponent<Renderer>().material = material_dummy;
							
							// タッチ不能
							Destroy( makeObject.GetComponent<Call_OnTouch>() );
							
							// 色が変わることを禁止
							Destroy( makeObject.GetComponent<ChangeColor_Material>() );
							
							Destroy( makeObject.GetComponent<ObjectHighlighter>() );
						}
						
						break;
					default:
						break;
					}
				}
			}
			
			// 壁を作ってくで
			for ( int i = 0; data.WallList.Count > i; i++ ) {
				// 壁の作成
				GameObject makeObject = GameObject.Instantiate( prefabWalls );
					makeObject.transform.localPosition = data.WallList[i].CenterPosition();
					// Floor of 0.15 so a wall running along one axis still has some thickness on
					// the other.
					makeObject.transform.localScale = data.WallList[i].GetAutoScale( 0.15f );
				
				// ナビゲーションメッシュ障害物の場合は
				if ( MAKE_MODE.GAME == makeMode ) {
					Vector3 scale = makeObject.transform.localScale;
					// Obstacle height is fixed at 3 whatever the wall's own height.
					makeObject.GetComponent<UnityEngine.AI.NavMeshObstacle>().size = new Vector3( scale.x.Plus_Multiplex( Wall_Obstacle_Radius ), 3f, scale.z.Plus_Multiplex( Wall_Obstacle_Radius ) );
				}
				// 監視モードの場合はそんなものよりも邪魔
				else {
					UnityEngine.AI.NavMeshObstacle obstacle = makeObject.GetComponent<UnityEngine.AI.NavMeshObstacle>();
					// In WATCH mode the obstacle is removed so it plays no part in navigation.
					Destroy( obstacle );
				}
				
				// 一掃利たい
				makeObject.transform.parent = RootWallObject.transform;
			}
			
			// 設置壁を作ってくで
			for ( int i = 0; data.AttachableWallList.Count > i; i++ ) {
				// 設置壁の作成
				GameObject makeObject = GameObject.Instantiate( _prfbAttachAbleWalls );
					makeObject.transform.localPosition = data.AttachableWallList[i].CenterPosition();
					// Attachable walls use a larger floor of 0.25.
					makeObject.transform.localScale = data.AttachableWallList[i].GetAutoScale( 0.25f );
				
				// 親オブジェクトの変更
				makeObject.transform.parent = RootAttachableWallObject.transform;
				
				// 監視モードの場合
				if ( MAKE_MODE.WATCH == makeMode ) {
					makeObject.GetComponent<attachableWallData>().isGameMode = false;
					makeObject.GetComponent<ObjectHighlighter>().staticActivate = true;
				}
				
				// データ
				makeObject.GetComponent<ItemObject>().item = null;
				// The index ties each placed wall to its position in AttachableWallList.
				makeObject.GetComponent<attachableWallData>().index = i;
			}
		}
		
		// ローカル座標から小数を省いただけのやつ
		// + テーブルの設置位置の平面化もしてるよ
			// + RectTransformが入っていてもとりあえずいけるっしょ
		private	void Set_ObjectTransform ( GameObject obj, POINT_TYPE status, int x, int z, Map data ) {
			// Cells sit at integer (x, 0, z) with a uniform scale of 0.1; walls from MapLoad are
			// offset by half a cell to fit between them.
			obj.transform.localPosition = new Vector3( (float)x, 0.0f, (float)z );
			obj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f ) * PLANE_SIZE_OFFSET;
			
			// オブジェクトにコンポーネントが入っていてそれにデータを格納して、それが存在するのはマップ座標だけだからMapを見ることにしてる
			MapPoint mapPoint = obj.GetComponent<MapPoint>();
			// Prefabs without MapPoint keep the loaded cell data and get no nav mesh tag here.
			if ( null == mapPoint ) { return; }
			mapPoint.GetMapPoint().status = status;
			
			// Mapを書き換えるよ
			data.SetPoint( x, z, mapPoint.GetMapPoint() );
			
			// ナビゲーションメッシュをゲームで作る場合だけ作るぜ
			if ( MAKE_MODE.GAME == makeMode ) {
				obj.AddComponent<NavMeshSourceTag>();
			}
			
		}
		
		public enum MAKE_MODE {
			GAME,
			WATCH,
		}
	}
}
