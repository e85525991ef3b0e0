/*
 * Runs one enemy's behaviour each frame. Start places the enemy and attaches a NavMeshAgent that
 * neither moves nor turns it, so the agent only mirrors the transform. During the ACTION phase,
 * once the start delay has passed, Update dispatches on enemy.aiStatus. DefaultAction walks the
 * corners of enemy.path by hand, and switches to Search or Break on reaching a tagged goal, or to
 * Trap when the enemy stands on a trap. Search, Break and the stop trap share Data.ActionTime as a
 * timer and end through Resume, which returns the enemy to MOVE; pause or an active cheat item
 * freezes all of it.
 */
using UnityEngine;
using UnityEngine.AI;

using MAP;

public class EnemyAI : EnemyRouteSet
{
	const float MOVE_SPEED_OFFSET = 0.506584f;

	/// <summary>
	/// Seconds of Data.ActionTime that Wait_isActivated must build up before Search or Break acts;
	/// at 60 fps that is about 60 frames.
	/// </summary>
	const float ACTION_INTERVAL = 1f;

	//GameObjects
	ItemController IC;      //ItemController
	Map MD;                      //MainGameData.Map
	GameSystemController GSC;//GameSystemController
	CheatItem cheatItem;

	Vector3 startPosition;
	Vector3 difference;

	/// <summary>
	/// Set in Start to GSC.actionTime minus startDelay; Update acts only when GSC.actionTime is at
	/// or below it, so 60 with a delay of 3 holds the enemy until actionTime reaches 57.
	/// </summary>
	float FirstMoveInterval;

	float MoveSpeed_percent;

	/// <summary>
	/// Set when a step failed to bring the enemy nearer its current corner, so the next Move
	/// advances to the following corner.
	/// </summary>
	bool Move_Over;

	bool ItemBroken;

	bool isStuck;

	public float actime;
	public float delta;

	public NavMeshAgent Agent { get { return agent; } }

	void Awake()
	{
		
		GameObject playerItem = GameObject.FindGameObjectWithTag("CHEAT");
		if (null != playerItem)
			cheatItem = playerItem.GetComponent<CheatItemObject>().item;


		// Not null-checked: the scene must hold an object tagged GameController with these
		// components.
		GameObject controller = GameObject.FindGameObjectWithTag("GameController");
		GSC = controller.GetComponent<GameSystemController>();  //GameSystemController
		MD = controller.GetComponent<MainGameData>().MAP;  //MainGameData.Map
		IC = controller.GetComponent<ItemController>();  //ItemController 

	}


	// Use this for initialization
	void Start()
	{
		
		Move_Over = false;

		Initalize();

		MoveSpeed_percent = 1;

		startPosition = Const.NULL_VECTOR;
		difference = Const.NULL_VECTOR;

		isStuck = false;

		FirstMoveInterval = GSC.actionTime - enemy.Data.startDelay;

		// A goal means the enemy returns to its saved position and is routed straight to the goal;
		// otherwise EnemyController picks an entrance. In both branches the agent is added only
		// after the position is set.
		if (Const.NULL_VECTOR != enemy.Data.Goal) //if there are gameObject as goal
		{
			//set Position and goal
			gameObject.transform.localPosition = enemy.Data.LocalPosition;
			SetNavMeshAgent();

			SetDestination_ToGoal();
		}
		else //if there is no gameObject as goal
		{
			//set Position 
			enemyController.SetSpawn(gameObject);

			SetNavMeshAgent();
		}


	}

	void SetNavMeshAgent()
	{
		//add NavMeshAgent
		gameObject.AddComponent<NavMeshAgent>();
		GetAgent();
		// The agent does no motion, turning, braking or avoidance: Move steps the transform along
		// enemy.path itself, and Update copies the transform back into the agent every frame.
		agent.updatePosition = false;
		agent.updateRotation = false;
		agent.autoRepath = false;
		agent.stoppingDistance = 0;
		agent.autoBraking = false;
		agent.speed = 0;
		agent.radius = 5;
		agent.autoTraverseOffMeshLink = false;
		agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
	}

	// Update is called once per frame
	void Update()
	{

		if (enemy.Data != null)
		{
			actime = enemy.Data.ActionTime;
		}

		delta = Time.deltaTime;

		if (null == agent) return;

		//adjust agent position.
		agent.nextPosition = transform.localPosition;
		agent.Warp(transform.localPosition);

		//if enemy has goal, "target" in goal will be focused
		if (Const.NULL_VECTOR != enemy.Data.Goal)
		{
			TargetTable targetTable = enemyController.Get_TargetTable(enemy.Data.Goal);
			if (targetTable != null)
				targetTable.Focused = true;
		}
		// Once the goal object is gone, a leftover tag would still let Close match on it, so it is
		// cleared.
		if ((null == enemy.goal) && (string.Empty != enemy.Data.GoalTag))
		{
			enemy.Data.GoalTag = string.Empty;
		}

		if (Pause.IsPaused() || (null != cheatItem && cheatItem.isActive))
		{
			return;
		}

		//startdelay passed
		if (GameSystemController.phase == Phase.ACTION)
		{

			if (FirstMoveInterval < GSC.actionTime)
			{
				return;
			}

			//disabled enemy is enabled
			if (!enemy.Data.isEnabled())
			{
				enemy.Data.SetEnabled(true);
			}
			//NavMeshを実行後に実施

			switch (enemy.aiStatus)
			{
				case EnemyDataObject.AI_STATUS.SEARCH: Search(); break;
				case EnemyDataObject.AI_STATUS.BREAK: Break(); break;
				default: DefaultAction(); break;//MOVE
			}
		}
	}

	void DefaultAction()
	{

		// Close is chosen only when all three hold: the path's last corner is within 0.2, the goal
		// is within 0.87 of the world position, and no object named WALL lies between. For
		// example, 0.1 from the last corner, 0.5 from the goal and a clear ray give Close; an
		// empty corner list always gives NotClose.
		if (Const.NULL_VECTOR != enemy.Data.Goal)
		{
			if (null != enemy.path.corners)
			{
				if (0 == enemy.path.corners.Length || 0.2f <= Vector3.Distance(transform.localPosition, enemy.path.corners[enemy.path.corners.Length - 1]))
				{
					NotClose();
				}
				else if (0.87f <= Vector3.Distance(enemy.Data.Goal, transform.position))//約1マス
				{
					NotClose();
				}
				else if (RayCast_WallHit(transform.localPosition, enemy.Data.Goal))
				{
					NotClose();
				}
				else
				{
					Close();
				}

			}

		}

		if ((Const.NULL_VECTOR == enemy.Data.Goal) || (null == enemy.goal))
		{
			SetDestination();
		}
	}

	/// <summary>
	/// TARGET goals are searched and ATTACHABLEWALL or TRAP goals are attacked, each after turning
	/// to face it; any other tag keeps walking.
	/// </summary>
	void Close()   //近い対象があるのでそこまで行く。
	{
		/* is touching target */

		if (enemy.Data.GoalTag == "TARGET")
		{
			Direction(enemy.Data.Goal - transform.localPosition, Vector3.right
					  );
			Search();//search
		}
		else if ((enemy.Data.GoalTag == "ATTACHABLEWALL") || (enemy.Data.GoalTag == "TRAP"))
		{
			Direction(enemy.Data.Goal - transform.localPosition, Vector3.right
					   );
			Break();
		}
		else
		{
			NotClose();
		}
	}

	void NotClose()
	{
		if (!enemy.Data.isEnabled()) return; //Not active don't go thought

		if (enemy.aiStatus == EnemyDataObject.AI_STATUS.TRAP)
		{
			Trap();
			return;
		}

		/* is touching nothing */

		//is touching Trap
		int x = MathFunc.Round(transform.localPosition.x);
		int z = MathFunc.Round(transform.localPosition.z);
		MapPointData PointData = MD.GetPoint(x, z);

		if (null == PointData)
		{
			return;
		}

		if (POINT_TYPE.TRAP != PointData.status)
		{
			enemy.aiStatus = EnemyDataObject.AI_STATUS.MOVE;
			MoveSpeed_percent = 1;
			Move(enemy.Data.speed);
		}
		else
		{
			Trap();
		}
	}

	/// <summary>
	/// Finds the trap by casting down up to 100 units from 10 units above the rounded grid point.
	/// No hit, or a hit without ItemObject, ends trap state through Resume. Item types other than
	/// the three below change nothing this frame.
	/// </summary>
	void Trap()
	{
		GameObject trapObject = null;

		//is there trap or not
		var origPos = new Vector3(MathFunc.Round(transform.localPosition.x), transform.localPosition.y + 10, MathFunc.Round(transform.localPosition.z));
		var dir = Vector3.down;
		RaycastHit hitInfo;
		Physics.Raycast(origPos, dir, out hitInfo, 100f);


		if (null != hitInfo.collider)
			trapObject = hitInfo.collider.gameObject;

		float speed = 0;

		if (trapObject != null)
		{
			ItemObject Trap = trapObject.GetComponent<ItemObject>();
			if (null == Trap)
			{
				Resume();
				return;
			}
			ItemData TrapData = Trap.item;
			switch (TrapData.type)
			{
				// Stop trap: only on the first frame is the enemy snapped onto the trap, 0.25
				// toward -z, and the sound played. ActionTime then grows on unpaused, cheat-free
				// frames until it reaches the trap's speed value, so speed 2 holds the enemy about
				// 2 seconds. After that the enemy resumes and the trap takes 450 damage.
				case ITEM_TYPE.TRAP_STOP:
					{
						//---------------------------
						enemy.aiStatus = EnemyDataObject.AI_STATUS.TRAP;
						speed = TrapData.speed;
						if (enemy.trapType != ITEM_TYPE.TRAP_STOP)
						{
							enemy.trapType = ITEM_TYPE.TRAP_STOP;
							Warp(trapObject.transform.localPosition - new Vector3(0, 0, 0.25f));    //warp on Trap
							PlaySE(enemy.aiStatus);

						}
						//-----------------------------
						if (speed <= enemy.Data.ActionTime)
						{
							enemy.Data.ActionTime = 0;
							Resume();
							IC.Set_Damage(trapObject, 450);
						}
						else
						{
							if ((null == cheatItem || !cheatItem.isActive) && !Pause.IsPaused())
								enemy.Data.ActionTime += Time.deltaTime;
						}
					}
					return;

				// Damage trap: BREAK_ITEM and SEARCH_ALL enemies ignore it. Others cut the action
				// time and damage the trap by 30% of power on every frame spent on it, so power 10
				// gives 3. The enemy keeps moving either way.
				case ITEM_TYPE.TRAP_DAMAGE:
					{
						if (enemy.Data.AI != EnemyData.AI_TYPE.BREAK_ITEM &&
							enemy.Data.AI != EnemyData.AI_TYPE.SEARCH_ALL)
						{
							//---------------------------
							enemy.aiStatus = EnemyDataObject.AI_STATUS.TRAP;
							enemy.trapType = ITEM_TYPE.TRAP_DAMAGE;
							GSC.Reduce_ActionTime(TrapData.damage);
							IC.Set_Damage(trapObject, (int)(enemy.Data.power * 0.3f));
							//---------------------------
						}

						Move(enemy.Data.speed);
					}
					return;

				// Slow trap: the same two AI types are unaffected; others move at speed times the
				// trap's speed value, so 2 × 0.5 gives 1.
				case ITEM_TYPE.TRAP_SLOW:
					{
						if (enemy.Data.AI != EnemyData.AI_TYPE.BREAK_ITEM &&
							enemy.Data.AI != EnemyData.AI_TYPE.SEARCH_ALL)
						{
							//-----------------------------
							enemy.aiStatus = EnemyDataObject.AI_STATUS.TRAP;
							enemy.trapType = ITEM_TYPE.TRAP_SLOW;
							MoveSpeed_percent = TrapData.speed;
						}
						Move(enemy.Data.speed * MoveSpeed_percent);
					}
					return;
			}

		}
		else
		{
			Resume();
		}
	}

	/// <summary>
	/// On entry the status becomes SEARCH and the sound plays once. After one ACTION_INTERVAL the
	/// target is marked visited and unfocused, and the game ends if the player is inside it. The
	/// goal is then dropped and Resume sets the enemy back to MOVE.
	/// </summary>
	void Search()
	{
		if (enemy.aiStatus != EnemyDataObject.AI_STATUS.SEARCH)
		{
			enemy.aiStatus = EnemyDataObject.AI_STATUS.SEARCH;
			PlaySE(enemy.aiStatus);
		}

		if (GameSystemController.phase != Phase.ACTION)
		{
			return;
		}

		if (!Wait_isActivated()) return;

		TargetTable targetTable = enemyController.Get_TargetTable(enemy.Data.Goal);
		if (targetTable != null)
		{
			targetTable.isVisited = true;
			targetTable.Focused = false;

			//game over
			if (enemy.goal.GetComponent<TargetObject>().targetData.isPlayerInside)
			{
				GameSystemController.isGameOver = true;
			}

			//set Search Task End. 
			enemy.goal = null;
		}
		Resume();
	}

	/// <summary>
	/// Clears whatever a trap, search or break left behind, so the enemy walks at full speed on the
	/// next frame.
	/// </summary>
	void Resume()
	{
		enemy.Data.ActionTime = 0;
		enemy.aiStatus = EnemyDataObject.AI_STATUS.MOVE;
		enemy.trapType = ITEM_TYPE.NONE;

		new WaitForSeconds(0.1f);

		//enable
		if (!enemy.Data.isEnabled())
		{
			enemy.Data.SetEnabled(true);
		}

		MoveSpeed_percent = 1;
	}



	/// <summary>
	/// Adds Time.deltaTime to ActionTime on unpaused, cheat-free frames and returns false until the
	/// total reaches ACTION_INTERVAL, then resets it to 0 and returns true. With 0.25 s frames,
	/// calls 1–4 return false and raise it to 1.0, and call 5 returns true.
	/// </summary>
	bool Wait_isActivated()
	{
		if (ACTION_INTERVAL > enemy.Data.ActionTime)
		{
			if ((null == cheatItem || !cheatItem.isActive) && !Pause.IsPaused())
				enemy.Data.ActionTime += Time.deltaTime;
			return false;
		}
		enemy.Data.ActionTime = 0;
		return true;
	}

	/// <summary>
	/// Each interval deals power damage to the goal item, and a WALL_DAMAGE item also cuts the
	/// action time. When the hit can bring hp to 0, for example hp 8 against power 10, ItemBroken
	/// is set and ActionTime starts at 0.5, so the next wait lasts half an interval. Once the goal
	/// is gone, one more interval passes before Resume.
	/// </summary>
	void Break()
	{

		if (enemy.aiStatus != EnemyDataObject.AI_STATUS.BREAK)
		{
			enemy.aiStatus = EnemyDataObject.AI_STATUS.BREAK;
		}
		if (GameSystemController.phase != Phase.ACTION) return;

		if (null != enemy.goal)      //if has goalObject
		{
			if (!Wait_isActivated()) return;
			//goal is goalObject
			ItemData hpData = enemy.goal.GetComponent<ItemObject>().item;

			if (hpData.type == ITEM_TYPE.WALL_DAMAGE)
			{     //attacked wall reduces action time
				GSC.Reduce_ActionTime(hpData.damage);
			}

			if (0 >= (hpData.hp - enemy.Data.power))
			{ //which target could be destroy
				ItemBroken = true;
				enemy.Data.ActionTime = 0.5f;
			}

			IC.Set_Damage(enemy.goal, enemy.Data.power);

		}
		else
		{

			if (!Wait_isActivated()) return;
			//goal was destroyed

			Resume();
		}
	}

	void Warp(Vector3 Pos)
	{
		gameObject.transform.localPosition = Pos;
		if (enemy.path.corners.Length > enemy.joint && 1 <= enemy.path.corners.Length)
		{
			startPosition = gameObject.transform.localPosition;
			difference = enemy.path.corners[enemy.joint] - startPosition;
		}
	}

	/// <summary>
	/// Corner joint is the current aim, and difference, taken from where this leg began, fixes the
	/// heading for the whole leg. The enemy moves on to the next corner when it is within 0.2 of
	/// the current one or when Move_Over is set. Past the last corner, SetDestination_ToGoal is
	/// called once, until a corner is available again.
	/// </summary>
	void Move(float speed)
	{
		if (enemy.path == null) return;
		if (Const.NULL_VECTOR == startPosition)
		{
			startPosition = gameObject.transform.localPosition;
		}
		if (enemy.path.corners.Length > enemy.joint && 1 <= enemy.path.corners.Length)
		{
			isStuck = false;
			//Corner is not reached


			if ((Vector3.Distance(transform.localPosition, enemy.path.corners[enemy.joint]) < 0.2f) || Move_Over)
			{
				//if enemy is in front of corner, then enemy is heading next corner
				enemy.joint++;
				startPosition = gameObject.transform.localPosition;

				//one corner or not
				if (enemy.path.corners.Length > enemy.joint)
				{
					Corner_Distance = Vector3.Distance(transform.localPosition, enemy.path.corners[enemy.joint]);
				}
				else
				{
					if (null != enemy.goal)
					{
						Corner_Distance = Vector3.Distance(transform.localPosition, enemy.goal.transform.localPosition);
					}
				}
				Move_Over = false;
			}

			if (enemy.path.corners.Length > enemy.joint)
			{
				difference = enemy.path.corners[enemy.joint] - startPosition;
				Direction(difference, Vector3.right);

				gameObject.transform.position += difference.normalized * Time.deltaTime * speed * MOVE_SPEED_OFFSET;

				float distance = Vector3.Distance(transform.localPosition, enemy.path.corners[enemy.joint]);
				// For example, 1.0 then 0.8 keeps going, but 0.1 then 0.15 means the corner was
				// passed, so Move_Over makes the next call advance joint.
				if (Corner_Distance > distance)
				{
					Corner_Distance = distance;
				}
				else
				{
					Move_Over = true;
				}
			}
		}
		else
		{
			if (!isStuck)
			{
				Debug.Log("stuck");
				isStuck = true;
				SetDestination_ToGoal();
			}
		}
	}
	/// <summary>
	/// True only when the first collider hit between the points, within their straight-line
	/// distance, is named WALL; the test uses the object's name, not its tag.
	/// </summary>
	bool RayCast_WallHit
	(Vector3 nowPosition, Vector3 ToPosition)
	{
		RaycastHit hit;
		Vector3 direction = new Vector3(0, 0, 0);

		direction = ToPosition - nowPosition;

		if (Physics.Raycast(nowPosition, direction, out hit, Vector3.Distance(ToPosition, nowPosition)))
		{

			if (null != hit.collider.gameObject)
			{
				if ("WALL" == hit.collider.gameObject.name)
				{
					return true;
				}
				else return false;
			}
		}
		else
		{
			return false;
		}
		return false;
	}

	/// <summary>
	/// The enemy faces RIGHT when MathFunc.Cos_XZ of the two vectors is zero or more, and LEFT
	/// otherwise.
	/// </summary>
	void Direction(Vector3 a, Vector3 b)
	{       //呼ぶ前にnormalized(正規化)格納推奨

		float cosSita = MathFunc.Cos_XZ(a, b);
		if (0 <= cosSita)
		{
			enemy.direction = Direction2.RIGHT;
		}
		else
		{
			enemy.direction = Direction2.LEFT;
		}
	}

	/// <summary>
	/// Plays one-shot sounds for TRAP and SEARCH only; the looping break and trap sounds come from
	/// EnemyController.
	/// </summary>
	void PlaySE(EnemyDataObject.AI_STATUS ai)
	{
		switch (ai)
		{
			case EnemyDataObject.AI_STATUS.TRAP:
				enemyController.source_TRAP_STOP.PlayOneShot(enemyController.source_TRAP_STOP.clip);
				break;
			case EnemyDataObject.AI_STATUS.SEARCH:
				enemyController.source_SEARCH.PlayOneShot(enemyController.source_SEARCH.clip);
				break;

		}
	}
}
