/*
 * Plain data for one enemy: fixed stats (speed, power, AI type, spawn rule, start delay, image
 * file name) read through properties, and runtime state (goal position, enable flag, action timer,
 * saved position, goal tag) written by the AI. Const.NULL_VECTOR marks an unset goal or position.
 * Set copies another instance into this one and flags it through TempDataPlanted.
 */
using UnityEngine;

public class EnemyData
{
	//flag for initialized.
	//if data sent from editor, this set true.
	public bool TempDataPlanted;
	
	//TypeName = Type of the enemy like Ghost, Skeleton, Bat , etc.   

	internal string FileName;
	
	//Stats
	private string TypeName;
	private AI_TYPE ai;
	private SPAWN_TYPE spawn;
	private float StartDelay;
	private float Speed;
	private int Power;
	
	//for NavMeshGoal
	private int GoalObject_Index;
	private Vector3 GoalVector;
	private bool thisEnabled;
	
	//for SearchAI
	public bool returning; //true means looking for target to its spawnposition
	
	/// <summary>
	/// Shared timer, in seconds, for stop traps and for the wait before each search or break
	/// action.
	/// </summary>
	internal float ActionTime;
	
	public enum AI_TYPE
	{
		NONE = 0,
		SEARCH_DEFAULT,
		BREAK_ITEM,
		SEARCH_ALL,
		SEARCH_SINGLE
	}
	
	public enum SPAWN_TYPE
	{
		RANDOM = 0,
		FAR,
		NEAR
	}
	
	//for "return to empty space"
	public Vector3 LocalPosition;
	
	//for temporal nextgoal
	public string GoalTag;
	
	/// <summary>
	/// Defaults are speed 1, power 10, SEARCH_DEFAULT, RANDOM spawn and no delay, with runtime
	/// state cleared.
	/// </summary>
	public EnemyData()
	{
		Speed = 1;
		Power = 10;
		ai = AI_TYPE.SEARCH_DEFAULT;
		TypeName = string.Empty;
		spawn = SPAWN_TYPE.RANDOM;
		StartDelay = 0;
		
		StatsInitialize();
		thisEnabled = false;
		FileName = string.Empty;
	}
	
	public EnemyData( EnemyData ED )
	{
		Speed = ED.Speed;
		Power = ED.Power;
		ai = ED.ai;
		TypeName = ED.TypeName;
		spawn = ED.spawn;
		StartDelay = ED.StartDelay;
		thisEnabled = ED.thisEnabled;
		LocalPosition = ED.LocalPosition;
		GoalTag = ED.GoalTag;
		returning = ED.returning;
		ActionTime = ED.ActionTime;
		GoalVector = ED.GoalVector;
		FileName = ED.FileName;
	}
	
	//statsConstructer
	public EnemyData(float speed, int power, AI_TYPE aitype, string name, SPAWN_TYPE spawnType, float delay, string filename)
	{
		Speed = speed;
		Power = power;
		ai = aitype;
		TypeName = name;
		spawn = spawnType;
		StartDelay = delay;
		thisEnabled = false;
		FileName = filename;
		
		StatsInitialize();
	}
	
	/// <summary>
	/// Resets goal, goal index, position, tag and flags; stats and ActionTime are left as they are.
	/// </summary>
	public void StatsInitialize()
	{
		Goal = Const.NULL_VECTOR;
		GoalObject_Index = -1;
		returning = false;
		thisEnabled = false;
		LocalPosition = Const.NULL_VECTOR;
		GoalTag = string.Empty;
		TempDataPlanted = false;
	}
	public string name { get{ return TypeName; } }
	public AI_TYPE AI { get{ return ai; } }
	
	public SPAWN_TYPE SpawnType { get { return spawn; } }
	
	public float startDelay { get{ return StartDelay; } }
	
	public float speed { get{ return Speed; } }
	
	public int power { get{ return Power; } }
	  
	public int Goal_Index
	{
		get{ return GoalObject_Index; }
		set { if ( value != GoalObject_Index ){ GoalObject_Index = value; } }
	}
	
	public Vector3 Goal
	{
		get{ return GoalVector; }
		set { if ( value != GoalVector ) { GoalVector = value; } }
	}
	
	public bool isEnabled()
	{
		return thisEnabled;
	}
	
	public void SetEnabled( bool enabled )
	{
		thisEnabled = enabled;
	}
	
	/// <summary>
	/// Unlike the copy constructor, overwrites an existing instance and sets TempDataPlanted.
	/// </summary>
	public void Set( EnemyData ED )
	{
		thisEnabled = ED.thisEnabled;
		LocalPosition = ED.LocalPosition;
		GoalTag = ED.GoalTag;
		returning = ED.returning;
		ActionTime = ED.ActionTime;
		GoalVector = ED.GoalVector;
		ai = ED.ai;
		spawn = ED.spawn;
		StartDelay = ED.StartDelay;
		Speed = ED.Speed;
		TypeName = ED.TypeName;
		Power = ED.Power;
		
		TempDataPlanted = true;
		FileName = ED.FileName;
	}
}
