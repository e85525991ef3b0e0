/*
 * Runs the match clock as a state machine. Preparation counts down only after the player is
 * placed. Action then counts down until time runs out or isGameOver is set, and GameEnd records
 * the result. The static phase, playerLocated and isGameOver flags are shared with other scripts
 * that gate input and colliders on them; Start resets them, and GameLoad sets the times through
 * Set_Times. Paused frames are skipped entirely, so neither timer drains during a pause.
 */
using UnityEngine;

public class GameSystemController : MonoBehaviour
{
    [SerializeField] private GameSE_Item gameSE;

    [SerializeField] private ShowGameResult SRD;

    [SerializeField] private CheatItemObject Cheat;

    [SerializeField] private ItemSelectController itemSelector;

    [SerializeField] private DeleteTempData deleter;

    [SerializeField] private ItemController itemController;
    [SerializeField] private ShowADS showADS;
    [SerializeField] private ToReview toReview;

    #region Field

    public float preparetionTime;
    public float actionTime;

    [SerializeField] private GameObject StartActionPhaseNotice;

    public static Phase phase;

    public static bool playerLocated;

    public static bool isGameOver = false;

    #endregion Field

    #region unity method

    void Start()
    {
        isGameOver = false;
        phase = Phase.PREPARETION;
        playerLocated = false;
        StartActionPhaseNotice.SetActive(false);
        SRD.Hide();
    }

    void Update()
    {
        if (Pause.IsPaused())
            return;

        switch (phase)
        {
            case Phase.PREPARETION:
                {
                    if (!playerLocated)
                        return;
                    preparetionTime -= Time.deltaTime;

                    ItemSelector_SetActive(true);

                    // The action phase begins on the frame the timer reaches zero, including when
                    // ForceChangePhase sets it to zero; at that point the item selection is
                    // cleared and the start notice is shown.
                    if (0 >= preparetionTime)
                    {
                        preparetionTime = 0;
                        phase = Phase.ACTION;
                        gameSE.Play(GameSE_Item.SE_TYPE.BEGIN);
                        StartActionPhaseNotice.SetActive(true);
                        itemSelector.SetNull();
                    }

                    break;
                }
            case Phase.ACTION:
                {
                    // Runs every action frame: it removes unattached walls and keeps the item
                    // selector disabled.
                    this.itemController.DestroyWalls_NotAttached();
                    if (itemSelector.Activated)
                        itemSelector.Activated = false;

                    actionTime -= Time.deltaTime;

                    // Once phase is END, neither case matches, so GameEnd runs once per switch to
                    // END.
                    if (0 >= actionTime || isGameOver)
                    {
                        actionTime = 0;
                        phase = Phase.END;
                        GameEnd();
                    }

                    break;
                }
        }
    }

    #endregion unity method

    /// <summary>
    /// 時間を設定する
    /// </summary>
    /// <param name="prepare"></param>
    /// <param name="action"></param>
    internal void Set_Times(float prepare, float action)
    {
        this.actionTime = action;
        this.preparetionTime = prepare;
    }

    /// <summary>
    /// A positive value shortens the action phase; reaching zero ends it on the next unpaused
    /// update.
    /// </summary>
    internal void Reduce_ActionTime(float value)
    {
        this.actionTime -= value;
    }

    #region own method

    private void ItemSelector_SetActive(bool value)
    {
        if (value != itemSelector.Activated)
        {
            itemSelector.Activated = value;
        }
    }

    private void GameEnd()
    {
        // A loss still counts as played; only a win adds to the cleared counts and shows the ad.
        SaveDataObject.PlayedCount++;
        deleter.OnDeleteTempData();
        SRD.Show(isGameOver);
        SelectedData.Plus_playedCount();
        this.toReview.CheckForReview();
        if (!isGameOver)
        {
            SelectedData.Plus_ClearedCount();
            this.showADS.ShowOnGame();
            SaveDataObject.ClearedCount++;
        }
        WriteSaveData.Write(isGameOver, TargetController.PlayerPosition);
    }

    /// <summary>
    /// プレイヤーを配置済みにして行動時間を延ばす
    /// </summary>
    public void ForceSet()
    {
        playerLocated = true;
        // Multiplies whatever action time is currently set; for example, 40 s becomes 200 s.
        actionTime *= 5;
    }
    #endregion own method

}
