/*
 * Spawns one enemy object for each entry in the map's enemy data list, once GameLoad has finished
 * loading and the player has been placed. Start launches a coroutine that polls both static flags
 * every frame. It then clones the enemy prefab for each EnemyData under the root object, binds the
 * data to the clone and registers the clone with EnemyController. Made_Enemies turns true when
 * this pass has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyLoad : MonoBehaviour
{
    [SerializeField] private MainGameData GameData;
    [SerializeField] private EnemyController EC;
    [SerializeField] private GameObject enemy;

    #region field

    private bool madeEnemies = false;

    #endregion field

    #region property

    public bool Made_Enemies
    {
        get
        {
            return madeEnemies;
        }
    }

    /// <summary>
    /// The object is looked up by name on every access, so each spawned enemy is parented to
    /// whichever object carries that name at that moment.
    /// </summary>
    private GameObject Root
    {
        get
        {
            return GameObject.Find("敵");
        }
    }

    #endregion property

    #region unity method

    private void Start()
    {
        StartCoroutine(StartAction());
    }

    #endregion unity method

    #region own method

    IEnumerator StartAction()
    {
        while (!GameLoad.LoadedGameData)
            yield return null;

        yield return StartCoroutine(RunTime_MakeEnemy());
    }

    private IEnumerator RunTime_MakeEnemy()
    {
        bool enemyMade = false;

        List<EnemyData> enemyList = this.GameData.MAP.EnemyDataList;

        while (!GameSystemController.playerLocated)
            yield return null;

        if (!enemyMade)
        {
            GameObject root = Root;

            for (int i = 0; enemyList.Count > i; i++)
            {
                MakeObjectEnemy(enemyList[i]);
            }
            enemyMade = true;
            madeEnemies = true;
            yield return null;
        }
    }

    private void MakeObjectEnemy(EnemyData ED)
    {
        GameObject enemy = Instantiate(this.enemy);

        enemy.transform.parent = Root.transform;

        enemy.transform.localPosition -= new Vector3(0, 0, 0);
        // The negative z component mirrors the clone along z while also scaling it to a tenth of
        // the prefab's size.
        enemy.transform.localScale = new Vector3(1, 1, -1) * 0.1f;

        enemy.GetComponent<EnemyDataObject>().Data = ED;

        enemy.GetComponent<EnemyDataObject>().Data.TempDataPlanted = true;

        EC.enemyList.Add(enemy.GetComponent<EnemyDataObject>());
    }

    #endregion own method

}
