/*
 * Periodically snapshots the game into TempData.Data and writes it to TempData.dat in the
 * persistent data folder. UpdateAction idles while the game is paused, before the player is placed
 * or once the phase is END. Otherwise it waits AutoSaveInterval seconds, calls TempData.Set,
 * clears SelectedData.TempData_Delete and writes the file. WriteTempGameData can also be started
 * on its own and serializes whatever TempData.Data holds at that moment.
 */
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// 一時データを書き込む
/// 定期的に書き込むものと、ボタン操作によって書き込むものがある
/// </summary>
public class WriteTempData : MonoBehaviour
{
    /// <summary>
    /// 一時データクラス
    /// </summary>
    [SerializeField]
    TempData tempData;

    /// <summary>
    /// When off, the auto-save coroutine ends at once; WriteTempGameData still works when started
    /// directly.
    /// </summary>
    [SerializeField]
    bool Active_TempData;
    //自動で一時データを更新する間隔
    [SerializeField]
    int AutoSaveInterval;

    void Start()
    {
        StartCoroutine(UpdateAction());
    }

    /// <summary>
    /// 毎秒の一時データアクション
    /// </summary>
    IEnumerator UpdateAction()
    {
        //一時ファイルの使用フラグが立ってなかったら問答無用で終了
        if (!Active_TempData)
        {
            yield break;
        }

        // Once the inner wait begins, it keeps counting even if the game pauses partway through
        // the interval.
        float elapsedTime = 0;
        while (true)
        {
            if (!Pause.IsPaused() && GameSystemController.playerLocated && GameSystemController.phase != Phase.END)
            {
                while (AutoSaveInterval > elapsedTime)
                {
                    elapsedTime += Time.deltaTime;
                    yield return null;
                }
                //終了していたら自動保存をやめる
                if (GameSystemController.phase == Phase.END)
                {
                    // The phase may have reached END during the wait, so it is checked again
                    // before saving.
                    yield break;
                }
                //書き込みを終えたら数値をリセットする
                elapsedTime = 0;

                // Set has no yield before its end, so it completes inside this call and Data is
                // filled before the write starts.
                StartCoroutine(tempData.Set());

                //コルーチンでファイル書き込み
                SelectedData.TempData_Delete = false;
                // The delete flag is cleared before writing, so a later ReadTempData reads this
                // file instead of discarding it.
                StartCoroutine(WriteTempGameData());
                yield return null;
            }
            yield return null;
        }
    }

    /// <summary>
    /// 一時データのファイルに書き込む
    /// </summary>
    public IEnumerator WriteTempGameData()
    {
        string target = Application.persistentDataPath + "/TempData.dat";

        //ビルダー
        StringBuilder builder = new StringBuilder();

        // Lines are matched by prefix when read back, so their order matters only inside the
        // character and enemy blocks.
        builder.AppendLine("SAVED AT : " + System.DateTime.Now.ToLongDateString());
        builder.AppendLine(ConstStr_TempData.STAGE + TempData.Data.Stage.StageName);
        builder.AppendLine(ConstStr_TempData.TIME_PREPARE + TempData.Data.time_preparetion);
        builder.AppendLine(ConstStr_TempData.TIME_ACTION + TempData.Data.time_action);
        builder.AppendLine(ConstStr_TempData.PHASE + TempData.Data.now_phase);

        // Writes "type,used,time", the three-field form ReadTempData requires.
        builder.AppendLine(ConstStr_TempData.CHEAT + TempData.Data.cheatItem.type + "," + TempData.Data.cheatItem.isUsed + "," + TempData.Data.cheatItem.time);

        builder.AppendLine(ConstStr_TempData.PLAYER_LOCATION + TempData.Data.character_location.x + "," + TempData.Data.character_location.y + "," + TempData.Data.character_location.z);
        // Each character gets its own BEGIN/END block with the name line before the item block, so
        // when read back the items attach to the loaded character.
        foreach (CHARACTER.CharacterData character in TempData.Data.character_list)
        {
            builder.AppendLine(ConstStr_TempData.BEGIN_CHARACTER_LIST);
            builder.AppendLine(ConstStr_TempData.CHARACTER_NAME + character.FileName);
            builder.AppendLine(ConstStr_TempData.BEGIN_ITEM);
            foreach (ItemData itemData in character.ItemList)
            {
                // For example, position (1,0,2) and hp 3 give "<type>:1,0,2:3", the three
                // colon-separated fields ReadTempData expects.
                builder.AppendLine(string.Format("{0}:{1}:{2}", itemData.type, itemData.Position.x + "," + itemData.Position.y + "," + itemData.Position.z, itemData.hp));
            }
            builder.AppendLine(ConstStr_TempData.END_ITEM);
            builder.AppendLine(ConstStr_TempData.END_CHARACTER_LIST);
        }

        foreach (EnemyData enemy_data in TempData.Data.enemy_object_list)
        {
            builder.AppendLine(ConstStr_TempData.BEGIN_ENEMY);
            builder.AppendLine(ConstStr_TempData.ENEMY_TYPE + enemy_data.name);
            // The order is sighted, returning, action time, matching the three-field stats line
            // ReadTempData parses.
            builder.AppendLine(ConstStr_TempData.ENEMY_STATS + enemy_data.isEnabled() + "," + enemy_data.returning + "," + enemy_data.ActionTime);
            builder.AppendLine(ConstStr_TempData.ENEMY_GOAL_TYPE + enemy_data.GoalTag);
            builder.AppendLine(ConstStr_TempData.ENEMY_GOAL_LOCATE + enemy_data.Goal.x + "," + enemy_data.Goal.y + "," + enemy_data.Goal.z);
            builder.AppendLine(ConstStr_TempData.ENEMY_LOCATE + enemy_data.LocalPosition.x + "," + enemy_data.LocalPosition.y + "," + enemy_data.LocalPosition.z);
            builder.AppendLine(ConstStr_TempData.END_ENEMY);
        }
        builder.AppendLine(ConstStr_TempData.END_ROOT);

        // Replaces the whole file on every write.
        File.WriteAllText(target, builder.ToString());
        yield break;
    }
}
