/*
 * Holds state shared by all enemies: spawn entrances, a per-AI-type record of entrances already
 * used, the target list and the enemy list. SetSpawn positions a new enemy by its spawn rule, and
 * Get_TargetTable finds the TargetTable for a goal position by floored coordinates.
 * GetEnterObjects must run before SetSpawn, and Set_TargetList before any target lookup. Each
 * frame, Update starts or stops the looping break, slow-trap and damage-trap sounds depending on
 * whether any listed enemy is in that state.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class EnemyController : MonoBehaviour
{
	[SerializeField] private MainGameData      MGD;
	[SerializeField] private AudioSource source_BREAK;       // speak sound
	[SerializeField] private AudioSource source_TRAP_SLOW;       // speak sound
	[SerializeField] private AudioSource source_TRAP_DAMAGE;       // speak sound
	[SerializeField] internal AudioSource source_SEARCH;       // speak sound
	[SerializeField] internal AudioSource source_TRAP_STOP;       // speak sound
	/// <summary>
	/// For each AI type, the entrance indices already handed out, so enemies of one type spread
	/// over all entrances before any is reused.
	/// </summary>
	private Dictionary< EnemyData.AI_TYPE,List<int> > spawnMap;
	private List<TargetTable> targetMap;

	internal List<EnemyDataObject> enemyList;

	private GameObject[] enterObject;

	internal List<TargetTable> Target_List { get { return targetMap; } }


	// Use this for initialization
	void Start () 
	{
		
		enemyList = new List<EnemyDataObject>();
		
		spawnMap = new Dictionary< EnemyData.AI_TYPE,List<int> >();
		targetMap = new List<TargetTable>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		PlaySE( EnemyDataObject.AI_STATUS.BREAK, source_BREAK );
		PlaySE( ITEM_TYPE.TRAP_SLOW, source_TRAP_SLOW );
		PlaySE( ITEM_TYPE.TRAP_DAMAGE, source_TRAP_DAMAGE );
	}
	
	internal void GetEnterObjects()
	{
		enterObject = GameObject.FindGameObjectsWithTag("ENTER");
	}
	
	internal void ResetSpawnList()
	{
		spawnMap.Clear();
	}
	

	
	internal void SetSpawn(GameObject obj)
	{
		// With no entrances the enemy keeps its position but is still raised below.
		if ( 0 < enterObject.Length)
		{
			EnemyData EnemyData = obj.GetComponent<EnemyDataObject>().Data;
			switch ( EnemyData.SpawnType )
			{
				// With 3 entrances and [0,2] already used for this AI type, the roll repeats until
				// it gives 1; once all 3 are used the list is cleared and the roll is kept,
				// starting a new round.
				case EnemyData.SPAWN_TYPE.RANDOM:
					List<int> SpawnValue = new List<int>();
					int entranceIndex = UnityEngine.Random.Range(0, enterObject.Length);
					if ( spawnMap.TryGetValue ( EnemyData.AI, out SpawnValue ))
					{
						if ( enterObject.Length > SpawnValue.Count )
						{
							while ( SpawnValue.Contains(entranceIndex) )
							{
								entranceIndex = UnityEngine.Random.Range(0, enterObject.Length);
							}
						}
						else
						{
							SpawnValue.Clear();
						}
						SpawnValue.Add(entranceIndex);
					}
					else
					{
						SpawnValue = new List<int>();
						SpawnValue.Add(entranceIndex);
						spawnMap.Add(EnemyData.AI, SpawnValue);
					}
					obj.transform.localPosition = enterObject[entranceIndex].transform.localPosition;
					break;
				case EnemyData.SPAWN_TYPE.FAR:
				        GameObject entrance = GetSpawn_Far( obj );
					if ( null != entrance )
					{
					 obj.transform.localPosition = entrance.transform.localPosition;
					}
					break;
				case EnemyData.SPAWN_TYPE.NEAR:
					entrance = GetSpawn_Near( obj );
					if ( null != entrance )
					{
						obj.transform.localPosition = entrance.transform.localPosition;
					}
					break;
			}
			
		}
		// Always lifts the enemy 0.1 along its own up axis, since Translate defaults to local
		// space.
		obj.transform.Translate(0, 0.1f, 0);
	}
	
	/// <summary>
	/// Picks the entrance farthest from the player; ties keep the earlier one, and if every
	/// entrance sits at distance 0 it returns null and the enemy stays put.
	/// </summary>
	GameObject GetSpawn_Far( GameObject obj )
	{
		GameObject farthest = null;
		float maxDistance = 0f;
		for( int i =  0; enterObject.Length > i; i++ )
		{
			float dist = Vector3.Distance( TargetController.PlayerPosition ,enterObject [ i ].transform.localPosition );
			if ( maxDistance < dist )
			{
				farthest = enterObject [ i ];
				maxDistance = dist;
			}
		}
		return farthest;
	}
	
	/// <summary>
	/// Picks the entrance nearest the player, skipping any at exactly distance 0 and any 9999 or
	/// more away; null leaves the enemy where it is.
	/// </summary>
	GameObject GetSpawn_Near( GameObject obj )
	{
		GameObject nearest = null;
		float minDistance = 9999;
		Vector3 PlayerPos = TargetController.PlayerPosition;
		for( int i =  0; enterObject.Length > i; i++ )
		{
			float dist =  Vector3.Distance( PlayerPos ,enterObject [ i ].transform.localPosition );
			if ( minDistance > dist && 0 < dist) 
			{
				nearest = enterObject [ i ];
				minDistance = dist;
			}
		}
		return nearest;
	}
	
	
	
	/// <summary>
	/// Appends without clearing, so a second call duplicates every target.
	/// </summary>
	internal void Set_TargetList()
	{
		GameObject[] targets = GameObject.FindGameObjectsWithTag("TARGET");
		foreach (GameObject target in targets)
		{
			targetMap.Add(new TargetTable(target));
		}
	}
	
	/// <summary>
	/// Returns the first table whose floored position equals the floored argument, or null when
	/// none matches.
	/// </summary>
	internal TargetTable Get_TargetTable( Vector3 position )
	{
		foreach( TargetTable table in targetMap)
		{
			Vector3 flooredPosition = Floor( position );
			Vector3 targetVector = Floor( table.TargetVector );
			
			if (flooredPosition == targetVector)
			{
				return table;
			}
		}
		return null;
	}
	
	internal TargetTable Get_TargetTable( GameObject obj )
	{
		return Get_TargetTable ( obj.transform.localPosition );
	}
	
	/// <summary>
	/// Looping sound: started when any enemy has this status and stopped when none does; the END
	/// phase always stops it.
	/// </summary>
	private void PlaySE( EnemyDataObject.AI_STATUS aiStatus, AudioSource audio )
	{
		if ( GameSystemController.phase == Phase.END )
		{
			audio.Stop();
			return;
		}
		bool activated = false;
		foreach ( EnemyDataObject e in enemyList)
		{
			if ( aiStatus == e.aiStatus )
			{
				activated = true;
				break;
			}
		}
		if ( activated )
		{
			if ( !audio.isPlaying )
			{
				audio.Play();
			}
		}
		else if ( audio.isPlaying )
		{
			audio.Stop();
		}
	}
	
	private void PlaySE( ITEM_TYPE type, AudioSource audio )
	{
		if ( GameSystemController.phase == Phase.END )
		{
			audio.Stop();
			return;
		}
		bool activated = false;
		foreach ( EnemyDataObject e in enemyList)
		{
			if ( type == e.trapType )
			{
				activated = true;
				break;
			}
		}
		if ( activated )
		{
			if ( !audio.isPlaying )
			{
				audio.Play();
			}
		}
		else if ( audio.isPlaying )
		{
			audio.Stop();
		}
	}

	Vector3 Floor( Vector3 value )
	{
		return new Vector3( MathFunc.floor( value.x, 1 ), MathFunc.floor( value.y, 1 ), MathFunc.floor( value.z, 1 ) );
	}
	
}

public class TargetTable
{
	public Vector3 TargetVector;
	
	
	internal bool isVisited;
	internal bool Focused;
	
	public TargetTable() 
	{
		TargetVector = Const.NULL_VECTOR; isVisited = false; Focused = false;
	}
	public TargetTable(GameObject GO)
	{
		TargetVector = GO.transform.localPosition; isVisited = false; Focused = false;
	}
}
