/*
 * Chooses a goal object for an enemy and a NavMesh path to it, then writes both to the
 * EnemyDataObject and the NavMeshAgent. Initalize and GetAgent must run before any destination
 * method, because they set the controller reference and the agent that every search uses. Each
 * destination method builds a candidate list, either from tags or from the controller's target
 * table. Get_Path_Near scores the candidates by path length through CalculatePath and keeps the
 * winner in the Out fields. Set copies those fields to the enemy, marks a matching target as
 * visited and measures Corner_Distance.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.AI;

public class EnemyRouteSet : MonoBehaviour
{
    [SerializeField]
    protected EnemyDataObject enemy;
    protected NavMeshAgent agent;
    protected EnemyController enemyController;

    #region Field
    /// <summary>
    /// 次に目指すべきオブジェクト
    /// </summary>
    private GameObject OutObject;
    /// <summary>
    /// 次に目指すべきオブジェクトの位置情報
    /// </summary>
    private Vector3 OutPosition;
    /// <summary>
    /// 次に目指すべきオブジェクトまでの最短経路
    /// </summary>
    private NavMeshPath OutPath;

    /// <summary>
    /// Tells whether a target's x and z scales differ; only NOT_SQUARE targets get the side-offset
    /// retry in CalculatePath.
    /// </summary>
    private enum OBJECT_SCALE
    {
        NOT_SQUARE,
        SQUARE
    }

    /// <summary>
    /// Starting value for best and current distances, so any real path shorter than this replaces
    /// it.
    /// </summary>
    private const float MAX_PATH_LENGTH = 10000f;

    /// <summary>
    /// Distance from the enemy to the first path corner, or to the goal when the path has no
    /// corners, as measured by Set; it stays at -1 until Set measures one.
    /// </summary>
    protected float Corner_Distance = -1;

    #endregion Field

    #region initialize

    /// <summary>
    /// Resets the goal state to none and caches the EnemyController from the GameController-tagged
    /// object; SetDestination and Set use enemyController, so this must run first.
    /// </summary>
    protected void Initalize()
    {
        OutObject = null;
        OutPath = new NavMeshPath();
        OutPosition = Const.NULL_VECTOR;

        GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
        this.enemyController = gameController.GetComponent<EnemyController>();
    }

    #endregion initialize

    #region destination
    /// <summary>
    /// Must run before any path search, because CalculatePath, CalculatePath_Difference and Set all
    /// use agent.
    /// </summary>
    protected void GetAgent()
    {
        agent = this.GetComponent<NavMeshAgent>();
    }

    /// <summary>
    /// 敵の目指す出口を決める
    /// </summary>
    protected void SetDestinationToExit()
    {
        // This only picks the nearest ENTER object and does not call Set, so the agent's path is
        // not changed here.
        OutObject = Get_Object_Nearest_Enter();
    }

    /// <summary>
    /// 敵の経路を決める
    /// </summary>
    protected void SetDestination()
    {
        List<TargetTable> targetTables = enemyController.Target_List;

        // With no target table there is nothing to rank, so the previous goal is kept untouched.
        if (null == targetTables)
            return;

        // Each AI type ranks a different candidate set. SEARCH_DEFAULT prefers unvisited targets
        // and falls back to walls only. BREAK_ITEM prefers walls plus traps other than TRAP_STOP
        // and falls back to targets. SEARCH_ALL ranks targets and those traps together. Any other
        // type leaves OutObject as it was.
        switch (enemy.Data.AI)
        {
            case EnemyData.AI_TYPE.SEARCH_DEFAULT:
                {
                    OutObject = Get_Object_Nearest_Target(targetTables);

                    if (null == OutObject)
                    {
                        OutObject = Get_Object_Nearest_Items(ignoreTrap: true);
                    }
                }
                break;
            case EnemyData.AI_TYPE.BREAK_ITEM:
                {
                    OutObject = Get_Object_Nearest_Items();

                    if (null == OutObject)
                    {
                        OutObject = Get_Object_Nearest_Target(targetTables);
                    }
                }
                break;
            case EnemyData.AI_TYPE.SEARCH_ALL:
                {
                    OutObject = Get_Object_Nearest_All(targetTables);
                }
                break;
        }

        // Set runs only when a goal exists; otherwise the enemy keeps its earlier goal and path.
        if (null != OutObject)
            Set();
    }

    /// <summary>
    /// 敵の経路をgoalに設定した位置へ決める
    /// </summary>
    protected void SetDestination_ToGoal()
    {
        List<GameObject> objList = new List<GameObject>();
        // The saved goal is found again by matching the saved position against objects carrying
        // the saved tag.
        GameObject obj = Get_Object_From_Vector3(enemy.Data.Goal, enemy.Data.GoalTag);
        if (null != obj)
        {
            objList.Add(obj);
        }

        // If the saved goal is not found, Get_Path_Near gets an empty list and returns null, and
        // Set clears the goal, so the next frame searches for a new one.
        OutObject = Get_Path_Near(objList);

        Set();
    }

    /// <summary>
    /// Collects TARGET objects at the table positions not yet visited. When that list comes out
    /// empty, every flag is cleared and all targets become candidates again, so the enemy cycles
    /// through them. For example, if all three targets are visited, the second loop resets the
    /// three flags and ranks all three.
    /// </summary>
    private GameObject Get_Object_Nearest_Target(List<TargetTable> table)
    {
        List<GameObject> objList = new List<GameObject>();

        foreach (TargetTable item in table)
        {
            if (!item.isVisited)
            {
                GameObject obj = Get_Object_From_Vector3(item.TargetVector, "TARGET");
                if (null != obj)
                {
                    objList.Add(obj);
                }
            }
        }

        if (0 == objList.Count)
        {
            foreach (TargetTable item in table)
            {
                item.isVisited = false;

                GameObject obj = Get_Object_From_Vector3(item.TargetVector, "TARGET");
                if (null != obj)
                {
                    objList.Add(obj);
                }
            }
        }

        return Get_Path_Near(objList);
    }
    /// <summary>
    /// Candidates are every ATTACHABLEWALL object plus every TRAP whose item type is not TRAP_STOP;
    /// either group can be left out with the flags.
    /// </summary>
    private GameObject Get_Object_Nearest_Items(bool ignoreTrap = false, bool ignoreWall = false)
    {
        List<GameObject> objList = new List<GameObject>();

        GameObject[] walls = GameObject.FindGameObjectsWithTag("ATTACHABLEWALL");
        GameObject[] traps = GameObject.FindGameObjectsWithTag("TRAP");
        if (!ignoreWall)
            objList.AddRange(walls);
        if (!ignoreTrap)
        {
            foreach (GameObject item in traps)
            {
                // Every TRAP-tagged object is expected to carry an ItemObject component.
                if (item.GetComponent<ItemObject>().item.type != ITEM_TYPE.TRAP_STOP)
                    objList.Add(item);
            }
        }


        return Get_Path_Near(objList);
    }

    /// <summary>
    /// Uses the same visited-reset target list as Get_Object_Nearest_Target and adds the
    /// non-TRAP_STOP traps, so targets and traps compete on path length alone.
    /// </summary>
    private GameObject Get_Object_Nearest_All(List<TargetTable> table)
    {
        List<GameObject> objList = new List<GameObject>();

        foreach (TargetTable item in table)
        {
            if (!item.isVisited)
            {
                GameObject obj = Get_Object_From_Vector3(item.TargetVector, "TARGET");
                if (null != obj)
                {
                    objList.Add(obj);
                }
            }
        }

        if (0 == objList.Count)
        {
            foreach (TargetTable item in table)
            {
                item.isVisited = false;

                GameObject obj = Get_Object_From_Vector3(item.TargetVector, "TARGET");
                if (null != obj)
                {
                    objList.Add(obj);
                }
            }
        }

        #region item

        GameObject[] traps = GameObject.FindGameObjectsWithTag("TRAP");

        foreach (GameObject item in traps)
        {
            if (item.GetComponent<ItemObject>().item.type != ITEM_TYPE.TRAP_STOP)
                objList.Add(item);
        }

        #endregion item

        return Get_Path_Near(objList);
    }

    /// <summary>
    /// Every ENTER-tagged object is a candidate; with none present the result is null.
    /// </summary>
    private GameObject Get_Object_Nearest_Enter()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("ENTER");

        List<GameObject> objList = new List<GameObject>();

        objList.AddRange(objs);

        return Get_Path_Near(objList);
    }

    #endregion destination

    #region path serch

    /// <summary>
    /// 最も近い経路を取ってくる
    /// </summary>
    private GameObject Get_Path_Near(List<GameObject> objList)
    {
        // Ranks candidates by path length and breaks exact ties by how far the path end lands from
        // the object. The winner's path and position are stored in OutPath and OutPosition for
        // Set. When no candidate has a path, the result is null and both fields keep their earlier
        // values.
        GameObject outObj = null;
        float nearDistance = MAX_PATH_LENGTH;
        float cornerDistance = MAX_PATH_LENGTH;

        foreach (GameObject obj in objList)
        {
            NavMeshPath tempPath = new NavMeshPath();
            Vector3 endPosition = Const.NULL_VECTOR;
            float distance = MAX_PATH_LENGTH;

            float diff = 0f;
            int count = 0;
            bool path_Success = false;

            // The break once count reaches 1 limits this loop to a single CalculatePath call, made
            // with an offset of 0.25 (0.25 × (0 + 1)).
            while (0.6f <= diff || Const.NULL_VECTOR == endPosition)
            {
                if (1 <= count)
                    break;

                path_Success = CalculatePath(obj, ref distance, ref endPosition, ref tempPath, 0.25f * (count + 1));

                if (0 < tempPath.corners.Length)
                    endPosition = tempPath.corners[tempPath.corners.Length - 1];

                // diff is the gap between the path end and the object; for example, an end at
                // (2,0,3) and an object at (2,0,3.5) give 0.5. diff serves as the tie-breaker
                // below.
                diff = Vector3.Distance(endPosition, obj.transform.localPosition);

                count += 1;
            }

            // Candidates with no usable path are dropped, whatever distance was left.
            if (!path_Success)
                continue;

            #region 近くのTargetに向かうようにセットする

            // The strict comparison keeps the first of two fully equal candidates. For example,
            // lengths 12 and 12 with gaps 0.3 and 0.1 pick the second.
            if (nearDistance > distance || (nearDistance == distance && cornerDistance > diff))
            {
                nearDistance = distance;
                cornerDistance = diff;
                OutPath = tempPath;
                OutPosition = obj.transform.localPosition;
                outObj = obj;
            }

            #endregion 近くのTargetに向かうようにセットする
        }
        return outObj;
    }

    /// <summary>
    /// 経路探索
    /// </summary>
    private bool CalculatePath(GameObject obj, ref float distance, ref Vector3 endPosition, ref NavMeshPath path, float deltaPoint)
    {
        OBJECT_SCALE scale = OBJECT_SCALE.SQUARE;
        NavMeshPath tempPath = new NavMeshPath();
        bool found = false;

        Vector3 TargetPosition = obj.transform.localPosition;
        Vector3 StartPosition = this.transform.localPosition;

        // First tries a direct path to the object's position. It is accepted only when the path is
        // complete and RayCast_EqualPosition finds no segment blocked.
        if (agent.CalculatePath(TargetPosition, tempPath))
        {
            if (tempPath.status != NavMeshPathStatus.PathComplete)
            {
                found = false;
            }
            else if (RayCast_EqualPosition(tempPath, TargetPosition))
            {
                endPosition = tempPath.corners[tempPath.corners.Length - 1];
                distance = PathDistance(tempPath, StartPosition);
                path = tempPath;
                found = true;
            }
            else
                found = false;
        }
        else
            found = false;

        // A direct success skips the offset search; otherwise distance is reset, so only an offset
        // path can report success.
        if (found)
            return found;

        tempPath = new NavMeshPath();
        found = false;
        distance = MAX_PATH_LENGTH;

        Vector3 delta;
        float tempDis = 0f;

        #region OwnObject

        // For an elongated object, the retry aims at points beside it across its narrow axis:
        // wider in x shifts along z, and wider in z shifts along x. For example, scale (3,1,1)
        // with deltaPoint 0.25 tries Target ± (0,0,0.25). Square objects get no retry and return
        // false.
        if (obj.transform.localScale.x > obj.transform.localScale.z)
        {
            scale = OBJECT_SCALE.NOT_SQUARE;
            delta = new Vector3(0, 0, deltaPoint);
        }
        else if (obj.transform.localScale.x < obj.transform.localScale.z)
        {
            scale = OBJECT_SCALE.NOT_SQUARE;
            delta = new Vector3(deltaPoint, 0, 0);
        }
        else
        {
            delta = new Vector3(deltaPoint, 0, deltaPoint);
        }

        if (scale == OBJECT_SCALE.NOT_SQUARE)
        {
            // Both sides are tried and the shorter complete path wins. In that case endPosition is
            // the offset point rather than a path corner.
            tempPath = CalculatePath_Difference(TargetPosition, StartPosition, delta * -1);
            if (null != tempPath)
            {
                tempDis = PathDistance(tempPath, StartPosition);
                if (distance > tempDis)
                {
                    endPosition = TargetPosition - delta;
                    distance = tempDis;
                    found = true;

                    path = tempPath;
                }
            }

            tempPath = new NavMeshPath();

            tempPath = CalculatePath_Difference(TargetPosition, StartPosition, delta);
            if (null != tempPath)
            {
                tempDis = PathDistance(tempPath, StartPosition);
                if (distance > tempDis)
                {
                    endPosition = TargetPosition + delta;
                    distance = tempDis;
                    found = true;

                    path = tempPath;
                }
            }
        }

        #endregion OwnObject

        return found;
    }
    /// <summary>
    /// Returns a complete path to the offset point, or null when the agent cannot compute one, the
    /// path is incomplete or the ray check fails. The ray check still ends at the object's own
    /// position, not at the offset point.
    /// </summary>
    private NavMeshPath CalculatePath_Difference(Vector3 TargetPosition, Vector3 StartPosition, Vector3 diff)
    {
        NavMeshPath tempPath = new NavMeshPath();

        if (!agent.CalculatePath(TargetPosition + diff, tempPath))
        {
            return null;
        }
        if (tempPath.status != NavMeshPathStatus.PathComplete)
        {
            return null;
        }
        if (!RayCast_EqualPosition(tempPath, TargetPosition))
        {
            Debug.Log("not equals object");
            return null;
        }
        return tempPath;
    }

    /// <summary>
    /// Casts a ray along each segment between successive corners, and from the last corner to
    /// TargetPosition. It returns false at the first hit on an object with the tag compared below
    /// and ignores hits on other tags. Only the nearest collider on each ray is examined, so
    /// another object in front hides anything behind it.
    /// </summary>
    private bool RayCast_EqualPosition(NavMeshPath path, Vector3 TargetPosition)
    {
        if (null == path)
            return false;
        RaycastHit outHit;

        for (int i = 0; i < path.corners.Length; i++)
        {
            Vector3 startPosition;
            Vector3 endPosition;
            if (i < 0)
            {
                startPosition = this.transform.localPosition;
            }
            else
            {
                startPosition = path.corners[i];
            }

            if (i + 1 < path.corners.Length)
            {
                endPosition = path.corners[i + 1];
            }
            else
            {
                endPosition = TargetPosition;
            }

            Vector3 delta = endPosition - startPosition;

            Physics.Raycast(
                startPosition,
                delta,
                out outHit,
                Vector3.Distance(endPosition, startPosition));

            // When Raycast hits nothing, outHit holds its default value with a null collider.
            if (null == outHit.collider)
            {
                continue;
            }
            else if (outHit.collider.gameObject.tag != "WALL ")
            {
                continue;
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Sums straight segments from startPosition through each corner in order. For example, a start
    /// at (0,0,0) with corners (0,0,0) and (3,0,4) gives 0 + 5 = 5. An empty corner array gives 0.
    /// </summary>
    private float PathDistance(NavMeshPath path, Vector3 startPosition)
    {
        float out_distance = 0;

        Vector3 tempPosition = startPosition;

        for (int j = 0; path.corners.Length > j; j++)
        {
            Vector3 corner = path.corners[j];

            out_distance += Vector3.Distance(tempPosition, corner);

            tempPosition = corner;
        }
        return out_distance;
    }

    #endregion path serch

    #region get object

    /// <summary>
    /// Compares localPosition with Vector3 ==, which in Unity tolerates only tiny float
    /// differences. An exception, such as FindGameObjectsWithTag rejecting an undefined tag, yields
    /// null.
    /// </summary>
    private GameObject Get_Object_From_Vector3(Vector3 position, string tag)
    {
        try
        {
            GameObject[] objs = GameObject.FindGameObjectsWithTag(tag);

            foreach (GameObject item in objs)
            {
                if (position == item.transform.localPosition)
                    return item;
            }
            return null;
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    #endregion get object

    #region log

    private string PathLog(NavMeshPath path)
    {
        StringBuilder sb = new StringBuilder();

        foreach (Vector3 item in path.corners)
        {
            sb.AppendLine(item.ToString());
        }

        return sb.ToString();
    }

    #endregion log

    /// <summary>
    /// Copies the latest search result to the enemy and the agent. With no goal it clears the saved
    /// tag and stores NULL_VECTOR as Goal, while still assigning OutPath from the last successful
    /// search.
    /// </summary>
    private void Set()
    {
        enemy.goal = OutObject;
        if (null != OutObject)
            enemy.Data.GoalTag = OutObject.tag;
        else
            enemy.Data.GoalTag = string.Empty;

        enemy.Data.Goal = (null != OutObject) ? OutPosition : Const.NULL_VECTOR;

        enemy.path = OutPath;
        agent.path = OutPath;

        enemy.joint = 0;

        // Marks the target table entry at OutPosition as visited, if one exists, so the next
        // target search skips it.
        TargetTable table = enemyController.Get_TargetTable(OutPosition);
        if (null != table)
        {
            table.isVisited = true;
        }

        // Corner_Distance stays unchanged when there is neither a corner nor a goal.
        if (null != enemy.path && 0 < enemy.path.corners.Length)
            Corner_Distance = Vector3.Distance(enemy.path.corners[0], this.transform.localPosition);
        else if (null != enemy.goal)
            Corner_Distance = Vector3.Distance(enemy.goal.transform.localPosition, this.transform.localPosition);
    }

}
