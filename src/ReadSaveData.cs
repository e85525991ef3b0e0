/*
 * Loads the player's progress from GameData.dat under Application.persistentDataPath into the
 * static SaveDataObject, once per run. StartAction skips the read when SaveDataLoaded is already
 * set; otherwise it calls ReadFile and then sets the flag that other scripts wait on. ReadFile
 * walks the file line by line. Single-value lines carry the play and clear counts. Tagged blocks
 * hold stage clears, cheat item counts, unlocked characters and used codes, and each block runs
 * until its end tag. Lines that match no tag are skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class ReadSaveData : MonoBehaviour
{
    /// <summary>
    /// Only ReadFile adds to this, when the file is too short; nothing here clears it.
    /// </summary>
    private string ErrorMessage = string.Empty;
    public string errorMessages {
        get { return ErrorMessage; }
        private set {
            if (value != ErrorMessage) {
                ErrorMessage = value;
            }
        }
    }

    private void Start() {
        StartCoroutine(StartAction());
    }

    /// <summary>
    /// Contains no yield return, so the whole read runs synchronously inside Start.
    /// </summary>
    private IEnumerator StartAction() {
        if (SaveDataObject.SaveDataLoaded) {
            yield break;
        }
        ReadFile();
        // Set even after ReadFile failed or returned early, because its exceptions are caught
        // inside it; waiting scripts then continue with whatever was loaded.
        SaveDataObject.SaveDataLoaded = true;
    }

    private void ReadFile() {
        try {
            string path = Application.persistentDataPath + "/GameData.dat";
            string[] lines = File.ReadAllLines(path);
            // A file of two lines or fewer is treated as missing, and nothing is loaded.
            if (lines.Length <= 2) {
                errorMessages += "could not find path : " + path;
                return;
            }
            for (int index = 0; index < lines.Length; index++) {
                string line = lines[index];
                if (string.IsNullOrEmpty(line)) {
                    continue;
                }
                // Everything after the root end tag is ignored.
                if (line.StartsWith(ConstStr_SaveData.TEXT_END_ROOT)) {
                    break;
                }
                if (line.StartsWith(ConstStr_SaveData.TEXT_PLAYED)) { //プレイ回数を取得する。
                    // Replace removes every occurrence of the tag, not only the prefix. A value
                    // that fails int.TryParse leaves the stored count untouched.
                    line = line.Replace(ConstStr_SaveData.TEXT_PLAYED, string.Empty);
                    int count = 0;
                    if (int.TryParse(line, out count)) {
                        SaveDataObject.PlayedCount = count;
                    }
                } else if (line.StartsWith(ConstStr_SaveData.TEXT_CLEARED)) { //クリア回数を取得する。
                    line = line.Replace(ConstStr_SaveData.TEXT_CLEARED, string.Empty);
                    int count = 0;
                    if (int.TryParse(line, out count)) {
                        SaveDataObject.ClearedCount = count;
                    }
                }  else if (line.StartsWith(ConstStr_SaveData.TEXT_BEGIN_STAGE)) { //クリアデータを取得する。
                    SaveData data = new SaveData();
                    StageData stage = new StageData();

                    line = line.Replace(ConstStr_SaveData.TEXT_BEGIN_STAGE, string.Empty);

                    // The header remainder must split into exactly two parts on underscores; for
                    // example "STANDARD_3" gives type STANDARD and number 3. Any other shape
                    // leaves the StageData as constructed.
                    string[] array = line.Split(new string[] { "_" }, System.StringSplitOptions.RemoveEmptyEntries);
                    if (array.Length == 2) {
                        STAGE_TYPE type = STAGE_TYPE.NONE;
                        if (TryParse.STAGE_TYPE_TryParse(array[0], out type)) {
                            stage.Type = type;
                        }
                        int number = -1;
                        if (!int.TryParse(array[1], out number)) {
                            number = -1;
                        }
                        stage.Number = number;
                    }

                    // Steps past the header. The inner loops share index with the outer loop, so
                    // when they stop on an end tag, the outer for's own increment moves past it.
                    index++;
                    for (; index < lines.Length; index++) {
                        line = lines[index];
                        if (line.StartsWith(ConstStr_SaveData.TEXT_END_STAGE)) {
                            break;
                        }
                        if (line.StartsWith(ConstStr_SaveData.TEXT_CLEARED_POS)) {
                            index++;
                            for (; index < lines.Length; index++) {
                                line = lines[index];
                                if (line.StartsWith(ConstStr_SaveData.TEXT_END_DETAIL)) {
                                    break;
                                }
                                SaveDataPoint point = new SaveDataPoint();
                                array = line.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                                if (array.Length == 2) {
                                    int x = -1;
                                    int y = -1;
                                    // Each point line is "x,y"; for example "4,7" adds (4,7). Both
                                    // parts must parse, or the line is dropped.
                                    if (int.TryParse(array[1], out y) && int.TryParse(array[0], out x)) {
                                        point.Set(x, y);
                                        data.ClearedPoint.Add(point);
                                    }
                                }
                            }
                        }
                        if (line.StartsWith(ConstStr_SaveData.TEXT_CLEARED_CHARA)) {
                            index++;
                            for (; index < lines.Length; index++) {
                                line = lines[index];
                                if (line.StartsWith(ConstStr_SaveData.TEXT_END_DETAIL)) {
                                    break;
                                }
                                // Names that AllCharacters.ContainsName rejects are dropped.
                                if (AllCharacters.ContainsName(line)) {
                                    data.AddClearCharacter(line);
                                }
                            }
                        }
                    }
                    // Stored even if the file ends before the stage end tag, with whatever points
                    // and characters were read.
                    SaveDataObject.Set_Stage_Cleared(stage, data);
                } else if (line.StartsWith(ConstStr_SaveData.TEXT_HAVING_CHEAT)) { //チートアイテムの所持データを取得する。
                    index++;
                    for (; index < lines.Length; index++) {
                        line = lines[index];
                        if (line.StartsWith(ConstStr_SaveData.TEXT_END_DETAIL)) {
                            break;
                        }
                        CHEAT_TYPE type = CHEAT_TYPE.NONE;
                        int count = 0;
                        // Cheat lines are "TYPE:count", e.g. "TIMER:2". A line that does not split
                        // into two parts, or whose parts fail to parse, still calls Set_CheatItem,
                        // with NONE and/or 0.
                        string[] array = line.Split(new string[] { ":" }, System.StringSplitOptions.RemoveEmptyEntries);
                        if (array.Length == 2) {
                            if (!TryParse.CHEAT_TYPE_TryParse(array[0], out type)) {
                                type = CHEAT_TYPE.NONE;
                            }
                            if (!int.TryParse(array[1], out count)) {
                                count = 0;
                            }
                        }
                        SaveDataObject.Set_CheatItem(type, count);
                    }
                } else if (line.StartsWith(ConstStr_SaveData.TEXT_UNLOCKED_CHARACTER)) { //アンロック済みキャラを取得する。
                    index++;
                    for (; index < lines.Length; index++) {
                        line = lines[index];
                        if (line.StartsWith(ConstStr_SaveData.TEXT_END_DETAIL)) {
                            break;
                        }
                        // ReadAllLines already removes line breaks, so this Replace normally
                        // changes nothing.
                        string name = line.Replace("\r\n", string.Empty);
                        SaveDataObject.Add_Chara_Unlocked(name);
                    }
                } else if (line.StartsWith(ConstStr_SaveData.TEXT_BEGIN_CODE)) { //使用済み得点コードを取得する。
                    index++;
                    for (; index < lines.Length; index++) {
                        line = lines[index];
                        if (line.StartsWith(ConstStr_SaveData.TEXT_END_DETAIL)) {
                            break;
                        }
                        string code = line.Replace("\r\n", string.Empty);
                        SaveDataObject.usedCode.Add(code);
                    }
                }
            }
        } catch (System.Exception e) {
            // Any failure, such as a missing file, is only logged; data read before the failure
            // stays in SaveDataObject.
            Debug.Log(e.Message);
        }
    }
}
