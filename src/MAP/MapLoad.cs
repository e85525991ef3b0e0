/*
 * Reads a stage text file into a new Map, one section at a time. Each section starts with a header
 * from ConstStr_Stage and runs until its matching end marker, and the END_STAGE marker stops the
 * whole read. Section lines are turned into grid rows with targets, fixed walls, attachable walls,
 * enemy counts, rewards and the two times. After a read the static MapLoaded flag turns true and
 * the finished Map is logged through its ToString.
 */
using UnityEngine;
using System.Collections.Generic;
namespace MAP {
	public class MapLoad : MonoBehaviour {
		// 何かとフラグ保持用に
		static bool	mapDataMade = false;
		
		// ロード済みか否か
		public static bool	MapLoaded { get { return mapDataMade; } }
		
		// ファイルを読み込んで新規のマップを作成し返す
		internal	static	Map		ReadFile ( string stageName )
		{
			// Lines come back normalized through ReadingFile.Normalize_Check_StartWith; tempStr is
			// what each check hands back, and empty ones are skipped.
			Debug.Log("READING MAP FILE");
			Map map = new Map();
			
			// File path is "/Text/Stage" plus the stage part from MakeFilePath, read from
			// streaming assets with the ".dat" extension.
			string FILE_NAME = "/Text/Stage" + MakeFilePath.GetPath_Stage( stageName );
			List<string> lines = new List<string>();
			string tempStr = string.Empty;
			
			lines = FileLoad_FromStreaming.ReadFile_ReturnList( FILE_NAME, ".dat" );
			
			for ( int i = 0; lines.Count > i; i++ )
			{
				// END_STAGE ends the read even if more sections follow it.
				if ( ReadingFile.Normalize_Check_StartWith( lines[i], ConstStr_Stage.END_STAGE, out tempStr ) ) break;
				
				// nullでない場合
				if ( !string.IsNullOrEmpty(tempStr) ) {
					map.Name = stageName;
					
					// Replace removes every copy of the prefix, not just the leading one;
					// float.Parse throws on a value it cannot read, ending the whole read.
					if ( tempStr.StartsWith( ConstStr_Stage.TIME_PREPARE ) ) {
						// 文字切り捨て
						tempStr = tempStr.Replace( ConstStr_Stage.TIME_PREPARE, string.Empty );
						// 数値化
						float prepareTime = float.Parse( tempStr );
						// データに格納
						map.PreparetionTime = prepareTime;
					}
					
					// アクション時間を取得
					else if ( tempStr.StartsWith( ConstStr_Stage.TIME_ACTION ) ) {
						// 文字切り捨て
						tempStr = tempStr.Replace( ConstStr_Stage.TIME_ACTION, string.Empty );
						// 数値化
						float action = float.Parse( tempStr );
						// データに格納
						map.ActionTime = action;
					}
					// マップデータ取得
					else if ( tempStr.StartsWith( ConstStr_Stage.MAP ) ) {
						// マップの横軸を取得するやつ
						int maxLength_X = 0;
						
						
						// Skips the header line; when the inner loop stops on the end marker, the
						// outer for's i++ steps past that marker too.
						i++;
						for ( ; lines.Count > i; i++ ) {
							if ( ReadingFile.Normalize_Check_StartWith( lines[i], ConstStr_Stage.END_MAP, out tempStr ) ) break;
							// nullでない場合
							if ( !string.IsNullOrEmpty(tempStr) ) {
								// 横軸の長さを取得
								maxLength_X = map.Length_X;
								
								// 中身
								int number;
								
								// マップ作成
								MapPointData[] tempMapData = new MapPointData[tempStr.Length];	// 縦軸準備
								for ( int j = 0; tempStr.Length > j; j++ ) {
									tempMapData[j] = new MapPointData();
								}
								
								// Each character is one z cell; e.g. as the third row (x = 2),
								// "1te" gives a BED at z 0, a TARGET at z 1 with a TargetData at
								// (2,0,1), and an ENTER at z 2.
								for ( int z = 0; tempStr.Length > z; z++ ) {
								
									// ターゲット作成状態の場合
									Vector3 targetPosition = new Vector3 ( (float)maxLength_X, 0.0f, (float)z );
									
									// 文字列が数字であった場合
									if ( int.TryParse( tempStr[z].ToString(), out number ) ) {
										// Any single digit counts as a bed, whichever digit it is.
										tempMapData[z].status = POINT_TYPE.BED;
										tempMapData[z].isActiveAction = true;
									}
									// 文字列が数字でなかった場合
									else {
										// 文字列に対応する場所を作る
										switch ( tempStr[z].ToString() ) {
										case "e":
											tempMapData[z].status = POINT_TYPE.ENTER;
											tempMapData[z].isActiveAction = false;
											break;
										case "t":
											tempMapData[z].status = POINT_TYPE.TARGET;
											map.TargetList.Add( new TargetData( targetPosition, false ) );
											tempMapData[z].isActiveAction = true;
											break;
										// A 'd' cell is a TARGET that is inactive and gets no
										// TargetData, so MapMake finds nothing to link for it.
										case "d":
											tempMapData[z].status = POINT_TYPE.TARGET;
											tempMapData[z].isActiveAction = false;
											break;
										// Any other character, including spaces, becomes an
										// inactive NONE cell that MapMake does not build.
										default:
											tempMapData[z].status = POINT_TYPE.NONE;
											tempMapData[z].isActiveAction = false;
											break;
										}
									}
								}
								
								map.AddMapList( tempMapData );
							}
						}
					}
					// 壁設置
					else if ( tempStr.StartsWith( ConstStr_Stage.WALL ) ) {
						i++;
						for ( ; lines.Count > i; i++ ) {
							if ( ReadingFile.Normalize_Check_StartWith( lines[i], ConstStr_Stage.END_WALL, out tempStr ) ) break;
							// nullでない場合
							if ( !string.IsNullOrEmpty(tempStr) ) {
								// データが格納されるポインタ
								WallPoint tempWall = GetWallDataFromString( tempStr );
								if ( null != tempWall ) {
									map.WallList.Add( tempWall );
								}
							}
						}
					}
					// 敵配置
					else if ( tempStr.StartsWith( ConstStr_Stage.ENEMY ) ) {
						i++;
						for ( ; lines.Count > i; i++ ) {
							if ( ReadingFile.Normalize_Check_StartWith( lines[i], ConstStr_Stage.END_ENEMY, out tempStr ) ) break;
							// nullでない場合
							if ( !string.IsNullOrEmpty(tempStr) ) {
								// Lines have the form "name:count"; anything not splitting into
								// exactly two parts is skipped.
								string[] SplitTemp = tempStr.Split( new string[] {":"}, System.StringSplitOptions.RemoveEmptyEntries );
								
								if ( 2 != SplitTemp.Length ) { continue; }
								
								// A count that is not an integer makes int.Parse throw and stops
								// the whole read.
								int tempNum = int.Parse( SplitTemp[1] );
								EnemyData enemy = new EnemyData();
								
								// The name is prefixed with "敵_" before lookup; unknown names add
								// no enemies.
								if ( TryParse.Enemy_TryParse_OnString( "敵_" + SplitTemp[0], out enemy ) ) {
									map.AddEnemies( enemy, tempNum );
								}
							}
						}
					}
					// 設置壁
					else if ( tempStr.StartsWith( ConstStr_Stage.ATTACHABLEWALL ) ) {
						i++;
						for ( ; lines.Count > i; i++ ) {
							if ( ReadingFile.Normalize_Check_StartWith( lines[i], ConstStr_Stage.END_ATTACHABLEWALL, out tempStr ) ) break;
							// nullでない場合
							if ( !string.IsNullOrEmpty(tempStr) ) {
								WallPoint tempWall = GetWallDataFromString( tempStr );
								if ( null != tempWall ) {
									map.AttachableWallList.Add( tempWall );
								}
							}
						}
					}
					// 報酬
					else if ( tempStr.StartsWith( ConstStr_Stage.REWARD ) ) {
						i++;
						for ( ; lines.Count > i; i++ ) {
							if ( ReadingFile.Normalize_Check_StartWith( lines[i], ConstStr_Stage.END_REWARD, out tempStr ) ) break;
							// nullでない場合
							if ( !string.IsNullOrEmpty(tempStr) ) {
								
								RewardItem tempReward = new RewardItem();
								
								// Lines have the form "type,name[,number[,flag]]"; fewer than two
								// fields are skipped.
								string[] splitTemp = tempStr.Split( new string[] {","}, System.StringSplitOptions.RemoveEmptyEntries );
								
								// 最低2はないとダメ
								if ( 2 > splitTemp.Length ) { continue; }
								
								REWARD_TYPE tempType = REWARD_TYPE.NONE;
								TryParse.REWARD_TYPE_TryParse( splitTemp[0], out tempType );
								
								if ( 3 <= splitTemp.Length ) {
									int tempNum = 0;
									// A number that does not parse leaves 0, since int.TryParse
									// writes 0 on failure.
									int.TryParse( splitTemp[2], out tempNum );
									
									if ( 4 <= splitTemp.Length ) {
										bool isOnce = false;
										
										// Any fourth field starting with "N" marks the reward as
										// one-time; anything else leaves it repeatable.
										if ( splitTemp[3].StartsWith( "N" ) ) { isOnce = true; }
										
										tempReward.Set( tempType, splitTemp[1], tempNum, isOnce );
									}
									else {
										tempReward.Set( tempType, splitTemp[1], tempNum, false );
									}
								}
								else {
									tempReward.Set( tempType, splitTemp[1], 0, false );
								}
								
								map.rewardList.Add( tempReward );
							}
						}
					}
				}
			}
			
			Debug.Log ( map );
			// Set after every read, so MapLoaded only says some map has been read at least once.
			mapDataMade = true;
			
			// 情報を格納したマップを返せ
			return map;
		}
		
		// 壁のString情報が与えられたときWallPointクラス型のデータに変換
		private	static	WallPoint GetWallDataFromString ( string str ) {
			// 返されるデータのポインタ
			WallPoint data = new WallPoint();
			
			
			// "^"で要素を分割
			string[] splitText = str.Split( new string[] {"^"}, System.StringSplitOptions.RemoveEmptyEntries );
			
			// 前後二つ以外を除外
			if ( 2 != splitText.Length ) { return null; }
			
			// 前後で一つの壁を形成してる
			// その要素をfloat型に変換
			for ( int i = 0; splitText.Length > i; i++ ) {
				// カンマで頂点の座標に対応してる
				string[] wall = splitText[i].Split( new string[] {","}, System.StringSplitOptions.RemoveEmptyEntries );
				
				// 2以外は除外
				if ( 2 != wall.Length ) { return null; }
				
				// 二つの数値を格納する配列
				float[] wallPos = new float[2];
				// 数字化したものを格納
				for ( int j = 0; 2 > j; j++) {
					// 数値でないものを格納した場合0にする
					if ( !float.TryParse( wall[j], out wallPos[j] ) ) { wallPos[j] = 0.0f; }
					
					// 整数に対してはオフセットをかける
					else if ( wallPos[j] == (int)wallPos[j] ) {
						// Whole numbers move half a cell, onto the edge between cells that MapMake
						// places at integer positions; "0,0^3,0" gives (-0.5,0,-0.5) to
						// (2.5,0,-0.5), while 1.5 stays 1.5.
						wallPos[j] -= 0.5f;
					}
				}
				
				// 代入
				switch ( i ) {
				case 0:
					data.StartPoint = new Vector3( wallPos[0], 0.0f, wallPos[1] );
					break;
				case 1:
					data.EndPoint = new Vector3( wallPos[0], 0.0f, wallPos[1] );
					break;
				
				default:
					break;
				}
			}
			
			// 返す
			return data;
		}
	}
}
