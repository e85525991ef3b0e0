/*
 * Builds the game scene either from a saved in-progress session or from a fresh stage, then raises
 * a static flag that other loaders wait for. Awake clears the flag, and Start's coroutine polls
 * three loader flags every frame before running Set. Set restores the cheat item, map, map objects
 * and target list. For a saved session it also restores times, phase and placed items; for a fresh
 * stage it scales the times and parses the enemy data. EnemyLoad polls LoadedGameData, so the flag
 * is set only at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameLoad : MonoBehaviour
{
    [SerializeField] private MainGameData GameData;
    [SerializeField] private EnemyLoad enemyloader;
    [SerializeField] private MAP.MapMake mapMaker;
    [SerializeField] private GameSystemController gameSystem_Controller;
    [SerializeField] private EnemyController enemy_Controller;
    [SerializeField] private TargetController target_StatusManager;
    [SerializeField] private ItemController item_Manager;

    [SerializeField] private CheatItemObject cheatItem;
    [SerializeField] private ChangeColor_Image maskcolor;

    #region Field

    /// <summary>
    /// Static, so Awake clears it for each new game before EnemyLoad waits on it.
    /// </summary>
    private static bool GameData_Loaded = false;
    #endregion Field

    #region property

    /// <summary>
    /// Mapをロードし終えたかどうか
    /// </summary>
    public static bool LoadedGameData
    {
        get
        {
            return GameData_Loaded;
        }
    }

    #endregion property

    #region unity method

    void Awake()
    {
        GameData_Loaded = false;
    }

    void Start()
    {
        StartCoroutine(StartAction());
    }

    #endregion unity method

    #region own method

    IEnumerator StartAction()
    {
        // Waits until global data, the temp-data file and the save data are ready; if any of them
        // never completes, the map is never built.
        while (!FirstLoader.SetToGlobalData || !ReadTempData.Complete_ReadTempDataFromFile || !SaveDataObject.SaveDataLoaded)
            yield return null;

        yield return StartCoroutine(Set());
    }

    private IEnumerator Set()
    {
        GameData_Loaded = false;

        if (GameData_Loaded)
            yield break;

        // A discarded session is cleared here, and the TempData_Delete checks in the branches
        // below then force the fresh-start path.
        if (SelectedData.TempData_Delete)
            TempData.Data.Initialize();

        SelectedData.CheatCount = SaveDataObject.Get_Count_Cheat(SelectedData.CheatType);

        cheatItem.Set_CheatData(SelectedData.CheatType, SelectedData.CheatCount);

        // Items are reset before any restore, so saved items return only because
        // SetGlobalData_OnTempData replaces SelectedData.Characters.
        foreach (CHARACTER.CharacterData chara in SelectedData.Characters)
            chara.ItemReset();

        if (ReadTempData.TempDataObjectLoadedCorrectly && !SelectedData.TempData_Delete)
        {
            // Restoring replaces the stage, cheat type and characters, so it must run before the
            // map lookup below reads SelectedData.Stage.
            yield return StartCoroutine(SetGlobalData_OnTempData());
            cheatItem.item = TempData.Data.cheatItem;
        }

        // A map already held in SelectedData is reused; otherwise it is read from the file named
        // after the stage.
        if (null == SelectedData.map)
            SelectedData.map = MAP.MapLoad.ReadFile(SelectedData.Stage.StageName);

        Debug.Log(SelectedData.map);
        this.GameData.MAP = new MAP.Map(SelectedData.map);

        mapMaker.MakeMapObject(this.GameData.MAP);

        List<EnemyData.AI_TYPE> aiList = this.GameData.MAP.GetEnemyAIList();

        enemy_Controller.Set_TargetList();

        if (ReadTempData.TempDataObjectLoadedCorrectly && !SelectedData.TempData_Delete)
        {
            TargetController.PlayerPosition = TempData.Data.character_location;

            // The saved enemy list replaces the one from the map, so EnemyLoad spawns the enemies
            // in their saved state.
            this.GameData.MAP.EnemyDataList = TempData.Data.enemy_object_list;

            TargetData PlayTarget = this.GameData.MAP.Target_IndexOf(TempData.Data.character_location);

            if (null != PlayTarget)
                target_StatusManager.Set_PlayerPosition(PlayTarget, true);

            this.gameSystem_Controller.Set_Times(TempData.Data.time_preparetion, TempData.Data.time_action);

            GameSystemController.phase = TempData.Data.now_phase;

            foreach (CHARACTER.CharacterData chara in SelectedData.Characters)
            {
                foreach (ItemData item in chara.ItemList)
                {
                    if (item.spices == ITEM_SPICES.WALL)
                    {
                        item_Manager.Set_Wall(item, null);
                    }
                    else if (item.spices == ITEM_SPICES.TRAP)
                    {
                        // Traps are tied to map points by truncating the saved x and z to ints, so
                        // (3.7, 0, 5.2) looks up point (3, 5). Traps saved at NULL_VECTOR or off
                        // the map are not placed.
                        MapPointData TargetPoint = this.GameData.MAP.GetPoint((int)item.Position.x, (int)item.Position.z);
                        if (null != TargetPoint && Const.NULL_VECTOR != item.Position)
                        {
                            item_Manager.Set_Trap(TargetPoint, item, item.Position);
                        }
                    }
                }
            }

            // A restored session starts paused.
            Pause.SetPause(true);
        }
        else
        {
            int characterCount = SelectedData.Characters.Count;
            // Both times scale by the character-count multiplier and round up; for example, 45 ×
            // 1.1 = 49.5 becomes 50.
            float time_mul = SystemData.Get_TimeMultiPlex(characterCount);

            this.gameSystem_Controller.Set_Times(
                Mathf.CeilToInt(this.GameData.MAP.PreparetionTime * time_mul),
                Mathf.CeilToInt(this.GameData.MAP.ActionTime * time_mul)
                );

            for (int i = 0; this.GameData.MAP.EnemyDataList.Count > i; i++)
            {
                EnemyData parsedData = new EnemyData();
                // Each entry's name is parsed into full EnemyData; an entry whose name does not
                // parse keeps its map data.
                if (TryParse.Enemy_TryParse_OnString(this.GameData.MAP.EnemyDataList[i].name, out parsedData))
                    this.GameData.MAP.EnemyDataList[i] = new EnemyData(parsedData);
            }
        }

        enemy_Controller.GetEnterObjects();

        // Set last, once everything EnemyLoad reads is in place.
        GameData_Loaded = true;
        maskcolor.isHighlight = true;
        yield break;
    }

    /// <summary>
    /// Copies the stage, cheat type and characters from the saved session into SelectedData. It
    /// finishes in one step and is a coroutine only so that Set can yield on it.
    /// </summary>
    IEnumerator SetGlobalData_OnTempData()
    {
        SelectedData.Stage = new StageData(
            TempData.Data.Stage.Type,
            TempData.Data.Stage.Number);

        SelectedData.CheatType = TempData.Data.cheatItem.type;
        SelectedData.Characters = TempData.Data.character_list;
        yield break;
    }

    #endregion own method

}
