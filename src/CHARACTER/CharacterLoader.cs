using System.Collections.Generic;
using UnityEngine;

namespace CHARACTER
{
    public class CharacterLoader : MonoBehaviour {


        /// <summary>
        /// Builds a CharacterData from the lines of "/Text/Character/&lt;name&gt;" with ".dat";
        /// FileName is always the requested name even if no lines match.
        /// </summary>
        internal static CharacterData ReadFile(string CharacterName)
        {
            CharacterData characterdata = new CharacterData();
            List<string> filelist = new List<string>();
            string text = string.Empty;
            string path = "/Text/Character/" + CharacterName;

            characterdata.FileName = CharacterName;
            //ファイル群を展開
            filelist = FileLoad_FromStreaming.ReadFile_ReturnList(path, ".dat");

            for (int i = 0; filelist.Count > i; i++) {
                //ファイル終わりでbreak
                if (ReadingFile.Normalize_Check_StartWith(filelist[i], "キャラクターend", out text))
                    break;
                //中身がなかったらcontinue
                if (string.IsNullOrEmpty(text))
                    continue;
                //名前
                if (text.StartsWith("名前:")) {
                    // Replace removes every occurrence of the tag, not only the leading one.
                    text = text.Replace("名前:", string.Empty);
                    characterdata.Name = text;
                }
                //番号
                if (text.StartsWith("番号:")) {
                    text = text.Replace("番号:", string.Empty);
                    // int.Parse throws on a non-numeric value, aborting the whole load.
                    int number = int.Parse(text);
                    characterdata.Number = number;
                }
                //解放ステージ
                if (text.StartsWith("アンロック:")) {
                    text = text.Replace("アンロック:", string.Empty);
                    string[] data = text.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);

                    // A malformed unlock line ends reading entirely, so lines after it are lost.
                    if (data.Length != 2)
                        break;

                    StageData temp = new StageData();
                    STAGE_TYPE type;
                    // An unknown stage type leaves Type at its default while Number is still set.
                    if (TryParse.STAGE_TYPE_TryParse(data[0], out type))
                        temp.Type = type;
                    int num = int.Parse(data[1]);
                    temp.Number = num;

                    characterdata.Unlock_Stage = temp;
                }
                //一部所持
                if (text.StartsWith("所持:")) {
                    text = text.Replace("所持:", string.Empty);
                    //中身を一つづつ切り分ける
                    for (int i2 = 0; text.Length > i2; i2++) {
                        ItemData tempItem;
                        if (TryParse.Item_TryParse_OnChar(text[i2], out tempItem))
                            characterdata.ItemList.Add(new ItemData(tempItem, i2));
                    }
                }
            }
            return characterdata;
        }
    }
}
