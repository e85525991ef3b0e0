/*
 * Restores the saved in-progress game from TempData.dat into the static TempData.Data when the
 * scene starts. When deletion was requested or the feature is off, Read marks temp data as absent.
 * Otherwise Read_TempData parses the file line by line into stage, timers, phase, cheat state,
 * player location, a character list with items and an enemy list. The static TempDataLoaded flag
 * reports that reading has finished, and ValidData reports whether the result may be used;
 * TempDataObjectLoadedCorrectly combines both. Lines are matched by the ConstStr_TempData prefixes
 * that WriteTempData writes.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

public class ReadTempData : MonoBehaviour
{
    /// <summary>
    /// Inspector switch; when off, the file is never read and temp data is reported as loaded but
    /// invalid.
    /// </summary>
    [SerializeField]
    bool Active_TempData;

    /// <summary>
    /// Static, so the flag outlives this component and is shared with every other caller. Read
    /// clears it before parsing and sets it again at the end of each path, including every early
    /// exit.
    /// </summary>
    static bool TempDataLoaded = false;

    /// <summary>
    /// ファイルを読んだ
    /// </summary>
    public static bool Complete_ReadTempDataFromFile{ get { return TempDataLoaded; } }

    /// <summary>
    /// ファイルを読んで、TempDataオブジェクトに正しく読み込めた
    /// </summary>
    public static bool TempDataObjectLoadedCorrectly { get { return (TempDataLoaded && TempData.Data.ValidData); } }

    void Start()
    {
        StartCoroutine(Read());
    }

    IEnumerator Read()
    {
        //一時ファイルを使わず、かつ削除する場合
        if (SelectedData.TempData_Delete || !Active_TempData)
        {
            // Both status properties now report a finished read with nothing to restore.
            TempDataLoaded = true;
            TempData.Data.ValidData = false;
            yield break;
        }

        TempDataLoaded = false;
        TempData.Data.ValidData = true;

        //条件として、一時データ読んで、セーブデータが正しく初期化されているか
        if (TempDataObjectLoadedCorrectly)
        {
            TempDataLoaded = true;
            yield break;
        }

        //nullの場合は、まず初期化する
        if (TempData.Data == null)
        {
            TempData.Data = new TempDataBody();
        }

        if (!TempDataLoaded)
        {
            Read_TempData();
        }
        
        TempDataLoaded = true;
        yield break;
    }

    /// <summary>
    /// 一時データのファイルから読みとり、オブジェクトをセットする
    /// </summary>
    void Read_TempData()
    {
        // Replaces any previous body with a fresh one, so fields missing from the file keep their
        // Initialize defaults.
        TempData.Data = new TempDataBody();
        TempData.Data.ValidData = true;

        string target = Application.persistentDataPath + "/TempData.dat";
        List<string> strLines = new List<string>();
        // A missing file leaves the list empty, and the short-file check below handles that case.
        if (System.IO.File.Exists(target))
            strLines.AddRange(System.IO.File.ReadAllLines(target));

        //ファイルからデータを読み取る
        //lineは実際に判別する文字列
        string line = string.Empty;
        //ファイルから指定文字を取得
        //取得できなかったら一時データはなかったこととしよう

        if (2 > strLines.Count)
        {
            // Fewer than two lines counts as no save; for example, the empty file left by
            // DeleteTempData ends here as invalid.
            TempDataLoaded = true;
            TempData.Data.ValidData = false;
            return;
        }

        for (int i = 0; i < strLines.Count; i++)
        {
            // Each line is passed through Remove_Tab_Comment with "//" as the comment marker
            // before the prefix tests.
            line = ReadingFile.Remove_Tab_Comment(strLines[i], "//");
            // Reading stops at this marker, and any lines after it are ignored.
            if (line.StartsWith("セーブデータend"))
            {
                //一時データ終了で抜ける
                break;
            }
            else if (string.IsNullOrEmpty(line))
            {
                continue;
            }
            else if (line.StartsWith(ConstStr_TempData.STAGE))
            {
                //一時データファイルから検索した文字から「ステージ:」を
                line = line.Replace(ConstStr_TempData.STAGE, string.Empty);
                //「_」で区切る
                string[] stage_array = line.Split(new string[] { "_" }, System.StringSplitOptions.RemoveEmptyEntries);
                // The stage line must split into exactly two parts on "_". For example,
                // "STANDARD_03" gives type STANDARD and number 3. Any other part count marks the
                // data invalid and stops parsing.
                if (stage_array.Length == 2)
                {
                    STAGE_TYPE type = STAGE_TYPE.NONE;
                    int number = -1;
                    // An unparsable type keeps the existing Stage type. A failed number parse
                    // stores 0, because int.TryParse writes 0 on failure.
                    if (TryParse.STAGE_TYPE_TryParse(stage_array[0], out type))
                    {
                        TempData.Data.Stage.Type = type;
                    }
                    int.TryParse(stage_array[1], out number);
                    TempData.Data.Stage.Number = number;
                }
                else
                {
                    TempData.Data.ValidData = false;
                    break;
                }
            }
            else if (line.StartsWith(ConstStr_TempData.TIME_PREPARE))
            {
                line = line.Replace(ConstStr_TempData.TIME_PREPARE, string.Empty);
                float new_prepare_time;
                // Timers that fail to parse keep their previous values, which are 0 from
                // Initialize.
                if (float.TryParse(line, out new_prepare_time))
                {
                    TempData.Data.time_preparetion = new_prepare_time;
                }
            }
            else if (line.StartsWith(ConstStr_TempData.TIME_ACTION))
            {
                line = line.Replace(ConstStr_TempData.TIME_ACTION, string.Empty);
                float new_act_time;
                if (float.TryParse(line, out new_act_time))
                {
                    TempData.Data.time_action = new_act_time;
                }
            }
            else if (line.StartsWith(ConstStr_TempData.PHASE))
            {
                line = line.Replace(ConstStr_TempData.PHASE, string.Empty);
                Phase phase;
                if (TryParse.PHASE_TryParse(line, out phase))
                {
                    TempData.Data.now_phase = phase;
                }
            }
            else if (line.StartsWith(ConstStr_TempData.CHEAT))
            {
                line = line.Replace(ConstStr_TempData.CHEAT, string.Empty);
                string[] cheat_status = line.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                // The cheat line is "type,used,time", and any other field count invalidates the
                // data. Each field is applied on its own, so a bad one is skipped while the others
                // still apply to the current cheatItem.
                if (cheat_status.Length == 3)
                {
                    CheatItem temp = new CheatItem(CheatClass.NONE);
                    {
                        if (TryParse.CheatItem_TryParse_OnString(cheat_status[0], out temp))
                        {
                            TempData.Data.cheatItem = temp;
                        }
                        bool b = false;
                        if (bool.TryParse(cheat_status[1], out b))
                        {

                            TempData.Data.cheatItem.isUsed = b;
                        }
                        float t;
                        if (float.TryParse(cheat_status[2], out t))
                        {
                            TempData.Data.cheatItem.time = t;
                        }
                    }
                }
                else
                {
                    TempData.Data.ValidData = false;
                    break;
                }
            }
            else if (line.StartsWith(ConstStr_TempData.PLAYER_LOCATION))
            {
                line = line.Replace(ConstStr_TempData.PLAYER_LOCATION, string.Empty);
                string[] posi = line.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                // Player location needs three comma-separated numbers, and each one that fails to
                // parse becomes -1; for example, "1.5,x,2" gives (1.5, -1, 2). A wrong field count
                // invalidates the data.
                if (posi.Length == 3)
                {
                    float[] f = new float[3];
                    for (int k = 0; k < 3; k++)
                    {
                        if (!float.TryParse(posi[k], out f[k]))
                        {
                            f[k] = -1;
                        }
                    }
                    TempData.Data.character_location = new Vector3(f[0], f[1], f[2]);
                }
                else
                {
                    TempData.Data.ValidData = false;
                    break;
                }
            }
            else if (line.StartsWith(ConstStr_TempData.BEGIN_CHARACTER_LIST))
            {
                // Each BEGIN_CHARACTER_LIST starts a new CharacterData, which is added once
                // END_CHARACTER_LIST or the end of the file is reached.
                CHARACTER.CharacterData chara_Temp = new CHARACTER.CharacterData();
                //キャラ名前の抽出から「使用キャラEND:」まで
                i++;
                string arrayLine;
                //ファイルの文字列が「使用キャラEND:」になるまで
                while (strLines.Count > i && !(arrayLine = ReadingFile.Remove_Tab_Comment(strLines[i], "//")).StartsWith(ConstStr_TempData.END_CHARACTER_LIST))
                {
                    // The character and item loops advance the same i as the outer loop, so
                    // consumed lines are not read again. A missing END line runs the loop to the
                    // end of the file.
                    if (arrayLine.StartsWith(ConstStr_TempData.CHARACTER_NAME))
                    {
                        // The character is rebuilt from its file by name, which replaces the
                        // placeholder. Items are applied to whatever chara_Temp holds at that
                        // moment, so the name line must come before the item block or the items
                        // are lost.
                        arrayLine = arrayLine.Replace(ConstStr_TempData.CHARACTER_NAME, string.Empty);
                        //ファイルの名前から作成する
                        chara_Temp = CHARACTER.CharacterLoader.ReadFile(arrayLine);
                    }
                    else if (arrayLine.StartsWith(ConstStr_TempData.BEGIN_ITEM))
                    {
                        //アイテム番号
                        int itemArrayNumber = 0;
                        // Item lines run until END_ITEM. i and itemArrayNumber advance on every
                        // line, even one that fails to parse, so an item's number matches its line
                        // position in the block.
                        i++;
                        //「アイテムEND:」まで
                        while (strLines.Count > i && !(arrayLine = ReadingFile.Remove_Tab_Comment(strLines[i], "//")).StartsWith(ConstStr_TempData.END_ITEM))
                        {
                            //アイテムオブジェクト
                            ItemData item = new ItemData();
                            //区切り文字:
                            string[] itemProperty = arrayLine.Split(new string[] { ":" }, System.StringSplitOptions.RemoveEmptyEntries);
                            // The item line format is "type:x,y,z:hp"; for example, coordinates
                            // "1,0,2" and "3" give position (1,0,2) and hp 3. Unparsable
                            // coordinates become -1, and a line without three fields is skipped.
                            if (itemProperty.Length == 3)
                            {
                                if (TryParse.Item_TryParse_OnString(itemProperty[0], out item))
                                {
                                    item = new ItemData(item);
                                    item.number = itemArrayNumber;
                                    string[] vec = itemProperty[1].Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                                    if (vec.Length == 3)
                                    {
                                        float[] f = new float[3];
                                        for (int k = 0; k < 3; k++)
                                        {
                                            if (!float.TryParse(vec[k], out f[k]))
                                            {
                                                //パースできなかったら-1
                                                f[k] = -1;
                                            }
                                        }
                                        item.Position = new Vector3(f[0], f[1], f[2]);
                                        item.isAlreadyUsed = false;
                                    }
                                    int h;
                                    //HPは整数で扱う
                                    if (int.TryParse(itemProperty[2], out h))
                                    {
                                        item.hp = h;
                                    }

                                    //アイテムオブジェクトをキャラクターリストに加える
                                    chara_Temp.Item_Modify(new ItemData(item, itemArrayNumber));
                                }
                            }
                            i++;
                            itemArrayNumber++;
                        }
                    }
                    // Steps past the current line. After an item block, the inner loop has left i
                    // on END_ITEM, so this moves over it.
                    i++;
                }
                // Added even when no name line was read, in which case the placeholder
                // CharacterData is stored.
                TempData.Data.character_list.Add(chara_Temp);
            }
            else if (line.StartsWith(ConstStr_TempData.BEGIN_ENEMY))
            {
                //敵データ
                EnemyData enemy = new EnemyData();

                //配列変更
                i++;
                // The enemy block runs to END_ENEMY, and the outer i++ then moves past that line.
                // Blank lines and unknown prefixes inside the block are skipped.
                for (; i < strLines.Count; i++)
                {
                    line = ReadingFile.Remove_Tab_Comment(strLines[i], "//");
                    if (line.StartsWith(ConstStr_TempData.END_ENEMY))
                    {
                        break;
                    }
                    else if (line.StartsWith(ConstStr_TempData.ENEMY_TYPE))
                    {
                        line = line.Replace(ConstStr_TempData.ENEMY_TYPE, string.Empty);
                        // A failed type parse keeps the enemy built so far and skips this line.
                        if (!TryParse.Enemy_TryParse_OnString(line, out enemy))
                        {
                            continue;
                        }
                        enemy = new EnemyData(enemy);
                    }
                    else if (line.StartsWith(ConstStr_TempData.ENEMY_STATS))
                    {
                        line = line.Replace(ConstStr_TempData.ENEMY_STATS, string.Empty);
                        string[] state = line.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                        // Stats are "sighted,returning,actionTime". The two flags apply only if
                        // both parse, while the time is applied separately.
                        if (state.Length == 3)
                        {
                            bool b_sighted, b_return;
                            if
                            (
                                bool.TryParse(state[0], out b_sighted)
                                && bool.TryParse(state[1], out b_return)
                            )
                            {
                                enemy.returning = b_return;
                                enemy.SetEnabled(b_sighted);
                            }
                            float f_time;
                            if (float.TryParse(state[2], out f_time))
                            {
                                enemy.ActionTime = f_time;
                            }
                        }
                    }
                    else if (line.StartsWith(ConstStr_TempData.ENEMY_GOAL_TYPE))
                    {
                        line = line.Replace(ConstStr_TempData.ENEMY_GOAL_TYPE, string.Empty);
                        enemy.GoalTag = line;
                    }
                    else if (line.StartsWith(ConstStr_TempData.ENEMY_GOAL_LOCATE))
                    {
                        line = line.Replace(ConstStr_TempData.ENEMY_GOAL_LOCATE, string.Empty);
                        string[] vect = line.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                        // As elsewhere, unparsable coordinates become -1. A wrong field count
                        // leaves the previous value and, unlike the player line, does not
                        // invalidate the data.
                        if (vect.Length == 3)
                        {
                            float[] f = new float[3];
                            for (int k = 0; k < 3; k++)
                            {
                                if (!float.TryParse(vect[k], out f[k]))
                                {
                                    f[k] = -1;
                                }
                            }
                            enemy.Goal = new Vector3(f[0], f[1], f[2]);
                        }
                    }
                    else if (line.StartsWith(ConstStr_TempData.ENEMY_LOCATE))
                    {
                        //あらかじめ目標位置と区別する
                        line = line.Replace(ConstStr_TempData.ENEMY_LOCATE, string.Empty);
                        line = line.Replace(ConstStr_TempData.ENEMY_GOAL_LOCATE, string.Empty);
                        string[] vect = line.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                        if (vect.Length == 3)
                        {
                            float[] f = new float[3];
                            for (int k = 0; k < 3; k++)
                            {
                                if (!float.TryParse(vect[k], out f[k]))
                                {
                                    f[k] = -1;
                                }
                            }
                            enemy.LocalPosition = new Vector3(f[0], f[1], f[2]);
                        }
                    }
                }
                //データをリストに加える
                TempData.Data.enemy_object_list.Add(enemy);
            }
        }

        //読んだ
        TempDataLoaded = true;
    }
}
