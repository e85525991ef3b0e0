/*
 * Holds one loaded stage: a grid of MapPointData indexed [x][z], the target cells, two wall lists,
 * enemy spawn entries, rewards and two time values. MapLoad fills a new Map through AddMapList and
 * the lists, and the copy constructor gives a caller its own grid rows. MapMake reads cells
 * through GetPoint and writes the prefab's cell data back with SetPoint. WallPoint turns two
 * floor-plane endpoints into a centre and a scale for a wall object, and RewardItem carries one
 * parsed reward line.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MAP {
	// マップの情報をまとめて持つクラス
	public class Map {
		
		/// <summary>
		/// MapLoad sets this to the requested stage name once it meets a non-empty line; a file
		/// with none leaves it empty.
		/// </summary>
		internal string Name;
		internal float PreparetionTime;
		internal float ActionTime;
		
		/// <summary>
		/// Outer index is x (one entry per map line read), inner index is z (one entry per
		/// character); rows may differ in length, which is why GetPoint checks each row's own
		/// Length.
		/// </summary>
		internal List<MapPointData[]>	mapData;
		/// <summary>
		/// Only cells written as 't' get an entry here; each holds the cell position with y = 0.
		/// </summary>
		internal List<TargetData>			TargetList;
		/// <summary>
		/// Fixed walls built by MapMake; AttachableWallList holds walls whose list position becomes
		/// each placed object's index.
		/// </summary>
		internal List<WallPoint>		WallList;
		internal List<WallPoint>		AttachableWallList;
		internal List<EnemyData>		EnemyDataList;
		internal List<RewardItem>		rewardList;

		/// <summary>
		/// Used by WallPoint.GetAutoScale as the height (y) of every wall scale.
		/// </summary>
		public const float SIZE_OFFSET = 1.5f;
		
		// コンストラクタであるよ
		public Map () {
			Name = string.Empty;
			mapData = new List<MapPointData[]>();
			WallList = new List<WallPoint>();
			AttachableWallList = new List<WallPoint>();
			TargetList = new List<TargetData>();
			ActionTime = 0.0f;
			PreparetionTime = 0.0f;
			EnemyDataList = new List<EnemyData>();
			rewardList = new List<RewardItem>();
		}
		
		// コンストラクタだよ
		public Map ( Map data ) {
			// 領域
			Name = data.Name;
			// Each row gets a new array, so SetPoint on the copy leaves the source rows untouched,
			// but the MapPointData objects inside are the same instances as in the source.
			mapData = new List<MapPointData[]>();
			for ( int i = 0; data.mapData.Count > i; i++ ) {
				MapPointData[] row = new MapPointData[data.mapData[i].Length];
				data.mapData[i].CopyTo( row, 0 );
				mapData.Add( row ); 
			}
			// New lists with the same element references, so adding or removing in the copy does
			// not touch the source, while changing an element does.
			WallList = new List<WallPoint>( data.WallList );
			AttachableWallList = new List<WallPoint>( data.AttachableWallList );
			TargetList = new List<TargetData>( data.TargetList );
			ActionTime = data.ActionTime;
			PreparetionTime = data.PreparetionTime;
			
			// 敵生成
			EnemyDataList = new List<EnemyData>( data.EnemyDataList );
			
			// 報酬
			rewardList = new List<RewardItem>( data.rewardList );
		}
		
		// 敵のAIの種類の一覧を返す
		internal List<EnemyData.AI_TYPE> GetEnemyAIList () {
			// Distinct AI types in first-seen order; enemies with AIs A, B, A give [A, B].
			List<EnemyData.AI_TYPE> aiTypes = new List<EnemyData.AI_TYPE>();
			
			foreach ( var item in EnemyDataList ) {
				if ( 0 > aiTypes.IndexOf( item.AI ) ) {
					aiTypes.Add( item.AI );
				}
			}
			
			return aiTypes;
		}
		
		// データの取得
		public int Length_X {
			// Number of rows, that is the x extent; 0 when the grid is null.
			get { return null != mapData ? mapData.Count : 0; }
		}
		public int Length_Z {
			// Taken from the first row only, so a shorter later row still reports this length;
			// GetPoint returns null past a row's end.
			get { return null != mapData && 0 < mapData.Count ? mapData[0].Length : 0; }
		}
		
		// 追加
		internal void AddMapList ( MapPointData[] row ) {
			// No length check, so rows of differing widths are accepted as given.
			mapData.Add( row );
		}
		
		// データ取得
		public MapPointData GetPoint ( int x, int z ) {
			// Any x or z outside the grid returns null instead of throwing; MapMake skips such
			// cells.
			if ( mapData.Count > x && 0 <= x ) {
				if ( mapData[x].Length > z && 0 <= z ) {
					return mapData[x][z];
				}
				else {
					return null;
				}
			}
			else return null;
		}
		
		// データ上書き
		internal void SetPoint ( int x, int z, MapPointData MPD ) {
			// Out-of-range coordinates are ignored without any signal to the caller.
			if ( mapData.Count > x && 0 <= x ) {
				if ( mapData[x].Length > z && 0 <= z ) {
					mapData[x][z] = MPD;
				}
			}
		}
		
		// ターゲットデータ取得
		public TargetData Target ( int index ) {
			// Out-of-range index returns null.
			if ( TargetList.Count > index && 0 <= index ) {
				return TargetList[index];
			}
			else return null;
		}
		
		// x,z に一致するターゲットを検索する
		public TargetData Target_IndexOf ( int x, int z ) {
			foreach ( var item in TargetList ) {
				// Coordinates are cut to int, so a target at x = 2.7 matches x = 2; the first
				// match in list order is returned.
				if ( x == (int)item.TargetPosition.x && z == (int)item.TargetPosition.z ) {
					return item;
				}
			}
			
			return null;
		}
		
		// position に一致するターゲットを検索する
		public TargetData Target_IndexOf ( Vector3 position ) {
			foreach ( var item in TargetList ) {
				// Uses Unity's Vector3 ==, which compares within a small tolerance rather than
				// exactly.
				if ( item.TargetPosition == position ) {
					return item;
				}
			}
			return null;
		}
		
		// ターゲットデータ上書き
		internal void SetTarget ( int index, TargetData data ) {
			// Out-of-range index is ignored, so this never grows the list.
			if ( TargetList.Count > index && 0 <= index ) {
				TargetList[index] = data;
			}
		}
		
		// 敵を追加する
		internal void AddEnemies ( EnemyData data, int number ) {
			// Adds the same EnemyData reference number times; 0 adds nothing and a negative count
			// makes Enumerable.Repeat throw.
			EnemyDataList.AddRange( Enumerable.Repeat( data, number ).ToArray() );
		}
		
		// 文字としてマップを表示する ( デバック用 )
		public override string ToString()
		{
			// 出力する文字列を格納する変数
			StringBuilder returnString = new StringBuilder();
			
			// ステージの名前
			returnString.Append( "StageName = " );
			returnString.Append( Name );
			
			// 壁データ
			returnString.Append( "\n\n壁 : \n");
			for ( int i = 0; WallList.Count > i; i++ ) {
				returnString.Append( "start. " );
				returnString.Append( WallList[i].StartPoint.ToString() );
				returnString.Append( " end. " );
				returnString.Append( WallList[i].EndPoint.ToString() );
				returnString.Append( "\n" );
			}
			
			// 設置壁
			returnString.Append( "\n\n設置壁 : \n");
			for ( int i = 0; AttachableWallList.Count > i; i++ ) {
				returnString.Append( "start. " );
				returnString.Append( AttachableWallList[i].StartPoint.ToString() );
				returnString.Append( " end. " );
				returnString.Append( AttachableWallList[i].EndPoint.ToString() );
				returnString.Append( "\n" );
			}
			
			// 敵の配置
			returnString.Append( "\n\n敵 : \n");
			for ( int i = 0; EnemyDataList.Count > i; i++ ) {
				returnString.Append( EnemyDataList[i].AI );
				returnString.Append( "\n" );
			}
			
			// マップデータ
			returnString.Append( "\nマップ概要 : \n" );
			// Active cells print their POINT_TYPE as a number, inactive ones a dash, one grid row
			// per line.
			if ( null != mapData ) {
				for ( int i = 0; mapData.Count > i; i++ ) {
					for ( int j = 0; mapData[i].Length > j; j++ ) {
						if ( mapData[i][j].isActiveAction ) {
							returnString.Append( (int)mapData[i][j].status );
						}
						else {
							returnString.Append( "-" );
						}
						returnString.Append( " " );
					}
					returnString.Append( "\n" );
				}
			}
			
			// 報酬
			returnString.Append( "\n" );
			returnString.Append( "\n\n報酬 : \n" );
			for ( int i = 0; rewardList.Count > i; i++ ) {
				returnString.Append( rewardList[i] );
				returnString.Append( "\n" );
			}
			
			// 時間
			returnString.Append( "時間:\n" );
			// Preparation time and action time, separated by a colon.
			returnString.Append( PreparetionTime );
			returnString.Append( " : " );
			returnString.Append( ActionTime );
			returnString.Append( "\n" );
			
			return returnString.ToString();
		}
	}
	
	///<summary>
	///壁に関する情報を詰め込んだクラス
	///</summary>
	public class WallPoint {
		// 変数定義
		public Vector3 StartPoint;		// 壁の始点
		/// <summary>
		/// Both endpoints lie on the floor plane; MapLoad sets y to 0 and shifts whole-number x and
		/// z by -0.5.
		/// </summary>
		public Vector3 EndPoint;			// 壁の終点
		public WALL_TYPE wallType;			// 壁の種類
		/// <summary>
		/// Stays -1 unless set elsewhere.
		/// </summary>
		public int ListIndex;				// 壁の配列添字
		public bool isBuilt;				// 作ったかどうか
		
		// 自動サイズ調節機能付き
		public Vector3 GetAutoScale () {
			// Extent between endpoints per axis, e.g. (-0.5,0,-0.5) to (2.5,0,-0.5) gives (3, 1.5,
			// 0), then z is raised to LIMIT_SIZE giving (3, 1.5, 0.1).
			Vector3 Scale = Abs( EndPoint - StartPoint );
			
			Scale.y = Map.SIZE_OFFSET;
			
			// サイズ調整
			if ( LIMIT_SIZE > Scale.x ) {
				Scale.x = LIMIT_SIZE;
			}
			if ( LIMIT_SIZE > Scale.y ) {
				Scale.y = LIMIT_SIZE;
			}
			if ( LIMIT_SIZE > Scale.z ) {
				Scale.z = LIMIT_SIZE;
			}
			
			
			return Scale;
		}
		
		// 引数を最低サイズとして返す
		public Vector3 GetAutoScale ( float minimumSize ) {
			// Same as the parameterless form with the caller's floor; MapMake passes 0.15 for
			// walls, so the example above becomes (3, 1.5, 0.15).
			Vector3 Scale = Abs( EndPoint - StartPoint );
			
			Scale.y = Map.SIZE_OFFSET;
			
			// サイズ調整
			if ( minimumSize > Scale.x ) {
				Scale.x = minimumSize;
			}
			if ( minimumSize > Scale.y ) {
				Scale.y = minimumSize;
			}
			if ( minimumSize > Scale.z ) {
				Scale.z = minimumSize;
			}
			
			
			return Scale;
		}
		
		// 中心座標を取得
		public Vector3 CenterPosition () {
			// Midpoint of the endpoints, e.g. (-0.5,0,-0.5) and (2.5,0,-0.5) give (1, 0, -0.5); y
			// is forced to 0.
			Vector3 Center = ( EndPoint + StartPoint ) / 2;
			Center.y = 0.0f;
			
			return Center;
		}
		
		// ベクトルを絶対値化
		private Vector3 Abs ( Vector3 vector ) {
			return new Vector3 ( Mathf.Abs( vector.x ), Mathf.Abs( vector.y ), Mathf.Abs( vector.z ) );
		}
		
		// 最低サイズ
		const float LIMIT_SIZE = 0.1f;
		
		// コンストラクタ
		public WallPoint () {
			StartPoint = new Vector3();
			EndPoint = new Vector3();
			isBuilt = false;
			ListIndex = -1;
			wallType = WALL_TYPE.NONE;
		}
		
		public enum WALL_TYPE {
			NONE = 0,	// 何もしない
			NORMAL = 1,	// 通常
			STRONG = 2,	// 強化
			DAMAGE = 3,	// ダメージ
		}
	}
}

// 報酬に関する情報を詰め込んだクラス
public class RewardItem {
	// 変数定義
	REWARD_TYPE type;
	string name;
	int number;
	bool isOneTime;
	
	// プロパティ
	public REWARD_TYPE Type {
		get { return this.type; }
		private set { this.type = value; }
	}
	public string Name {
		get { return this.name; }
		private set { this.name = value; }
	}
	public int Number {
		get { return this.number; }
		private set { this.number = value; }
	}
	public bool isOnce {
		get { return this.isOneTime; }
		private set { this.isOneTime = value; }
	}
	
	// 設定
	public void Set ( REWARD_TYPE reward, string rewardname = "", int rewardnumber = 0, bool isOncetime = false ) {
		// Overwrites all four values; the setters are private, so this and the constructors are
		// the only ways to change an item.
		this.Type = reward;
		this.Name = rewardname;
		this.Number = rewardnumber;
		this.isOnce = isOncetime;
	}
	
	// コンストラクタ
	public RewardItem () {
		this.type = REWARD_TYPE.NONE;
		this.name = string.Empty;
		this.number = 0;
		this.isOnce = false;
	}
	/// <summary>
	/// Name is required here, unlike in Set.
	/// </summary>
	public RewardItem ( REWARD_TYPE reward, string rewardname, int rewardnumber = 0, bool isOncetime = false ) {
		this.Type = reward;
		this.Name = rewardname;
		this.Number = rewardnumber;
		this.isOnce = isOncetime;
	}
	
	// デバック用
	public override string ToString()
	{
		// isOnce is left out of this text.
		StringBuilder returnString = new StringBuilder();
		
		returnString.Append( "種類 = " );
		returnString.Append( this.Type );
		returnString.Append( ": 名前 = " );
		returnString.Append( this.Name );
		returnString.Append( ": 数 = " );
		returnString.Append( this.Number );
		
		return returnString.ToString();
	}
}
