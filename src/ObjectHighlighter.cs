/*
 * Colours a renderer each frame to show whether a bed, target or attachable wall is usable now.
 * Awake finds MapColor through the "COLOR" tag, Start picks that type's colour set from
 * ActiveStatus and then runs one of three paths: a fixed highlight, a fixed default colour, or a
 * per-type loop. The loops read global game state (phase, player placement, selected item) and
 * each ends once a static flag is set. Other scripts switch to the fixed paths through
 * staticActivate or SetStaticActive.
 */
using UnityEngine;
using System.Collections;

public class ObjectHighlighter : MonoBehaviour {
	// 変数
	MapColor mapColor;
	ChangeColor colorChanger;
	
	[SerializeField]
	Renderer rendererObj;
	[SerializeField]
	Phase ActivePhase;
	[SerializeField]
	public bool	staticActivate;		// 固定して使う
	[SerializeField]
	bool	StaticNotActivate;	// 固定して使わない
	[SerializeField]
	POINT_TYPE ActiveStatus;
	
	
	
	// Use this for initialization
	void Awake () {
		// ないとダメなやつ
		GameObject obj = GameObject.FindGameObjectWithTag( "COLOR" );
		
		// With no "COLOR" object mapColor stays null.
		if ( null != obj ) { mapColor = obj.GetComponent<MapColor>(); }
	}
	
	void Start () {
		Set_ColorChanger();
		
		// 色切り替え機能が固定されている場合
		if ( staticActivate ) { StaticNotActivate = false; StartCoroutine( StaticActivated() ); }
		
		// 色切り替えしない場合
		else if ( StaticNotActivate ) { StartCoroutine( StaticNotActivated() ); }
		
		// 通常の場合
		else {
			
			switch ( ActiveStatus ) {
			
			case POINT_TYPE.BED:
				StartCoroutine( Update_BED() );
				break;
			
			case POINT_TYPE.TARGET:
				StartCoroutine( Update_TARGET() );
				break;
			
			case POINT_TYPE.ATTACHABLEWALL:
				StartCoroutine( Update_ATTACHABLEWALL() );
				break;
			
			default:
				break;
			}
		}
	}
	
	IEnumerator Update_BED () {
		// Reads the MapPoint data shared with the Map grid, so status changes made through the
		// grid show up here.
		MapPointData pointData = this.GetComponent<MapPoint>().GetMapPoint();
		
		while ( true ) {
			// 固定だったら静かに終了
			if ( staticActivate || StaticNotActivate ) { yield break; }
			
			// Until the player is placed, the bed holds the default colour and the phase is not
			// checked.
			while ( !GameSystemController.playerLocated ) {
				rendererObj.material.color = colorChanger.DefaultColor;
				yield return null;
			}
			
			// フェイズチェック
			if ( ActivePhase == GameSystemController.phase ) {
				// 表示チェック
				if ( ActiveStatus != pointData.status ) {
					rendererObj.material.color = colorChanger.DefaultColor;
				}
				else {
					// Shows the result colour only when the bed's status matches, a trap item is
					// selected and that item is not used yet.
					if ( ITEM_SPICES.TRAP == ItemSelectController.activeItemType && !ItemSelectController.activeItemButton.item.isAlreadyUsed ) {
						rendererObj.material.color = colorChanger.ResultColor;
					}
					else {
						rendererObj.material.color = colorChanger.DefaultColor;
					}
				}
			}
			// 違うフェイズだったら
			else {
				rendererObj.material.color = colorChanger.DefaultColor;
			}
			
			yield return null;
		}
	}
	
	IEnumerator Update_TARGET () {
		MapPointData pointData = this.GetComponent<MapPoint>().GetMapPoint();
		
		// Types without a colour set leave colorChanger null, and this loop then never runs.
		if ( null == colorChanger ) { yield break; }	// 空だったら終了
		
		while ( true ) {
			// 固定だったら静かに終了
			if ( staticActivate || StaticNotActivate ) { yield break; }
			
			// Once the player is placed, targets highlight only while the player is inside their
			// TargetData.
			if ( GameSystemController.playerLocated ) {
				// デフォル
				rendererObj.material.color = colorChanger.DefaultColor;
				
				// もし近かったら
				if ( this.GetComponent<TargetObject>().targetData.isPlayerInside ) {
					rendererObj.material.color = colorChanger.HighlightColor;
				}
			}
			// プレイヤーがいないとき
			else {
				// フェイズチェック
				if ( ActivePhase == GameSystemController.phase ) {
					
					// 表示チェック
					if ( ActiveStatus == pointData.status ) {
						rendererObj.material.color = colorChanger.ResultColor;
					}
					else {
						rendererObj.material.color = colorChanger.DefaultColor;
					}
				}
				// 違うフェイズだったら
				else {
					rendererObj.material.color = colorChanger.DefaultColor;
				}
			}
			
			yield return null;
		}

	}
	
	IEnumerator Update_ATTACHABLEWALL () {
		// 変数定義
		attachableWallData wallData = this.GetComponent<attachableWallData>();
		
		while ( true ) {
			// 固定だったら静かに終了
			if ( staticActivate || StaticNotActivate ) { yield break; }
			
			while ( !GameSystemController.playerLocated ) {
				rendererObj.material.color = colorChanger.DefaultColor;
				yield return null;
			}
			
			// フェイズチェック
			if ( ActivePhase == GameSystemController.phase ) {
				
				if ( null != wallData ) {
					// 作っていたらhighlightColor
					if ( wallData.isBuilt ) {
						rendererObj.material.color = colorChanger.HighlightColor;
					}
					// 作っていなくて設置アイテムが選択されていて使用済みでなかったらresultColor
					else if ( ITEM_SPICES.WALL == ItemSelectController.activeItemType && !ItemSelectController.activeItemButton.item.isAlreadyUsed && !wallData.isBuilt ) {
						rendererObj.material.color = colorChanger.ResultColor;
					}
					else {
						rendererObj.material.color = colorChanger.DefaultColor;
					}
				}
				else {
					rendererObj.material.color = colorChanger.DefaultColor;
				}
			}
			// 違うフェイズだったら
			else {
				rendererObj.material.color = colorChanger.DefaultColor;
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Repaints every frame while staticActivate holds, so other colour changes are overridden.
	/// </summary>
	IEnumerator StaticActivated () {
		// Stops as soon as staticActivate is cleared, which is how SetStaticActive(false) ends it.
		while ( staticActivate ) {
			if ( null != colorChanger ) { rendererObj.material.color = colorChanger.ResultColor; }
			yield return null;
		}
	}
	
	IEnumerator StaticNotActivated () {
		// Paints once and ends; the per-type loops also stop because StaticNotActivate is now set.
		if ( null != colorChanger ) { rendererObj.material.color = colorChanger.DefaultColor; }
		yield break;
	}
	
	/// <summary>
	/// The false case paints once; an earlier StaticActivated loop ends when it sees the flag off.
	/// </summary>
	public	void	SetStaticActive ( bool value ) {
		
		if ( value ) {
			staticActivate = true;
			StaticNotActivate = false;
			// Calling this repeatedly with true starts a further loop each time; each one ends
			// when the flag goes off.
			StartCoroutine( StaticActivated() );
		}
		else {
			staticActivate = false;
			StaticNotActivate = true;
			StartCoroutine( StaticNotActivated() );
		}
	}
	
	private	void	Set_ColorChanger () {
		// Statuses other than BED, TARGET and ATTACHABLEWALL leave colorChanger null.
		switch ( ActiveStatus ) {
		
		case POINT_TYPE.BED:
			colorChanger = mapColor.col_bed;
			break;
		
		case POINT_TYPE.TARGET:
			colorChanger = mapColor.col_target;
			break;
		
		case POINT_TYPE.ATTACHABLEWALL:
			colorChanger = mapColor.col_wall;
			break;
		
		default:
			break;
		}
	}
}

public class MapPointData {
	/// <summary>
	/// status is not serialized, so it comes from the constructors or from code.
	/// </summary>
	[System.NonSerialized]
	public	POINT_TYPE	status;		// ポインタの状態
	
	public	bool	isActiveAction;	// オブジェクト使えるか否か
	
	// コンストラクタ
	public MapPointData () {
		this.status = POINT_TYPE.NONE;
		// Defaults to usable; MapLoad sets the flag per character it reads.
		this.isActiveAction = true;
	}
	public MapPointData ( POINT_TYPE PS, bool value ) {
		this.status = PS;
		this.isActiveAction = value;
	}
}
