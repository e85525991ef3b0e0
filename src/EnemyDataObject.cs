/*
 * Holds an enemy's data and the runtime fields shared by EnemyAI, EnemyAnimation and
 * EnemyController. Start supplies default EnemyData when none was assigned and resets status,
 * goal, corner index and path. Update keeps Data.Goal and Data.LocalPosition in step with the goal
 * object and transform, clears trapType outside TRAP and highlights enabled enemies.
 */
using System;
using UnityEngine;

public class EnemyDataObject : MonoBehaviour
{
	[SerializeField] ChangeColor_Material colorChanger;
	[SerializeField] Transform enemyTransform;
	public EnemyData Data;   
	[System.NonSerialized]
	public GameObject goal;  
	public UnityEngine.AI.NavMeshPath path;
	/// <summary>
	/// Index into path.corners of the corner being walked toward.
	/// </summary>
	public int joint;  
	public AI_STATUS aiStatus;
	public Direction2 direction;
	public ITEM_TYPE trapType;
	public enum AI_STATUS
	{
		NONE = 0,
		MOVE,
		SEARCH,
		BREAK,
		TRAP
	}

	void Start()
	{
		
		//====Dataクラスがアタッチされていないとき====
		//その時はデフォルトパラメータを設定する
		trapType = ITEM_TYPE.NONE;

		direction = Direction2.RIGHT;
		if (null == Data)
		{
			
			Data = new EnemyData();
		}

		aiStatus = AI_STATUS.MOVE;
		goal = null;
		joint = 0;
		
		//ナビゲーションメッシュの最短ルートを決定するクラス
		path = new UnityEngine.AI.NavMeshPath();
	}

	void Update()
	{
		if (aiStatus != AI_STATUS.TRAP)
		{
			trapType = ITEM_TYPE.NONE;
		}

		//gameObject exists or not
		if (null == goal)
		{
			Data.Goal = Const.NULL_VECTOR;
		}
		else
		{
			if (Data.Goal != goal.transform.localPosition)
			{
				Data.Goal = goal.transform.localPosition;
			}
		}

		if (Data.LocalPosition != enemyTransform.localPosition)
		{
			Data.LocalPosition = enemyTransform.localPosition;
		}

		if (Data.isEnabled())
		{
			colorChanger.isHighlight = true;
		}
		else
		{
			colorChanger.isHighlight = false;
		}
		colorChanger.Change_Color( colorChanger.isHighlight );
	}
}
