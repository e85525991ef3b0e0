/*
 * Parses one character definition file into a CharacterData. It reads the ".dat" lines under the
 * Text/Character path through FileLoad_FromStreaming and scans them in order. Each normalized line
 * is matched against the prefixes in ConstStr_Character, and its value is stored as the name,
 * number, unlock stage or items. Scanning stops at the end marker or at a malformed unlock line,
 * and the partly filled data is returned either way.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CHARACTER
{
    public class CharacterLoader : MonoBehaviour {


        internal static CharacterData ReadFile(string CharacterName)
        {
            CharacterData characterdata = new CharacterData();
            List<string> lines = new List<string>();
            string text = string.Empty;
            string path = "/Text/Character/" + CharacterName;

            // FileName keeps the name as passed, apart from the Name read from the file;
            // CharacterDisplay and MakeCharaIcon use FileName for image and sprite lookups.
            characterdata.FileName = CharacterName;
            //ファイル群を展開
            lines = FileLoad_FromStreaming.ReadFile_ReturnList(path, ".dat");

            // Normalize_Check_StartWith also outputs the normalized line into text, which every
            // check below reads.
            for (int i = 0; lines.Count > i; i++) {
                //ファイル終わりでbreak
                if (ReadingFile.Normalize_Check_StartWith(lines[i], ConstStr_Character.END_CHARACTER, out text))
                    break;
                //中身がなかったらcontinue
                if (string.IsNullOrEmpty(text))
                    continue;
                //名前
                if (text.StartsWith(ConstStr_Character.NAME)) {
                    // Replace removes every occurrence of the prefix, not only the leading one.
                    text = text.Replace(ConstStr_Character.NAME, string.Empty);
                    characterdata.Name = text;
                }
                //番号
                if (text.StartsWith(ConstStr_Character.NUMBER)) {
                    text = text.Replace(ConstStr_Character.NUMBER, string.Empty);
                    // int.Parse throws a FormatException on a non-numeric value, which ends the
                    // whole read.
                    characterdata.Number = int.Parse(text);
                }
                //解放ステージ
                if (text.StartsWith(ConstStr_Character.UNLOCK)) {
                    text = text.Replace(ConstStr_Character.UNLOCK, string.Empty);
                    string[] data = text.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);

                    // The value must split into exactly two non-empty fields, type and number;
                    // otherwise the loop ends, so no later line is read.
                    if (data.Length != 2)
                        break;

                    StageData unlockStage = new StageData();
                    STAGE_TYPE type;
                    // If the type does not parse, Type keeps StageData's default while Number is
                    // still set.
                    if (TryParse.STAGE_TYPE_TryParse(data[0], out type))
                        unlockStage.Type = type;
                    unlockStage.Number = int.Parse(data[1]);

                    characterdata.Unlock_Stage = unlockStage;
                }
                //一部所持
                if (text.StartsWith(ConstStr_Character.ITEM)) {
                    text = text.Replace(ConstStr_Character.ITEM, string.Empty);
                    //中身を一つづつ切り分ける
                    for (int itemNumber = 0; text.Length > itemNumber; itemNumber++) {
                        ItemData tempItem;
                        if (TryParse.Item_TryParse_OnChar(text[itemNumber], out tempItem))
                            characterdata.ItemList.Add(new ItemData(tempItem, itemNumber));
                    }
                }
            }
            return characterdata;
        }
    }
}
