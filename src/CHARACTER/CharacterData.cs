/*
 * Holds one character's name, item list, unlock state, number, file name and the stage that
 * unlocks it. The copy constructor shares the source's ItemList object, so item edits through
 * Item_Modify or ItemReset on either copy show up in both. Unlock sets IsUnlocked from a forced
 * request, from a zero stage number, or from the save data for the unlock stage. Item_Modify and
 * ItemReset replace list entries in place by index.
 */
using System.Collections.Generic;

using System.Text;
namespace CHARACTER
{
    // キャラクター格納クラス
    public class CharacterData
    {
        // 名前
        public string Name;

        // 後で変えるかもしれないので　キャラクターパラメータ
        public List<ItemData> ItemList;

        // 選択可能か
        public bool IsUnlocked;

        // 通し番号
        public int Number;

        // 拡張子付きのファイル名
        public string FileName;

        // アンロックできるようになるステージ情報
        public StageData Unlock_Stage;

        public CharacterData()
        {
            Name = string.Empty;
            ItemList = new List<ItemData>();
            IsUnlocked = false;
            Unlock_Stage = new StageData();

            FileName = string.Empty;
            Number = 0;
        }

        /// <summary>
        /// Copies field by field. ItemList ends up as the source's own list object, not a new list.
        /// </summary>
        public CharacterData(CharacterData data)
        {
            Name = data.Name;
            ItemList = data.ItemList;
            IsUnlocked = data.IsUnlocked;
            Unlock_Stage = data.Unlock_Stage;
            FileName = data.FileName;
            Number = data.Number;
        }

        // アイテムの未使用状態化
        // 初期化
        public void ItemReset()
        {
            for (int i = 0; ItemList.Count > i; i++)
            {
                ItemData value;
                // Each item is rebuilt from its type, using its index as the number. An item whose
                // type TryParse.Item_TryParse_OnType rejects is left as it was.
                if (TryParse.Item_TryParse_OnType(ItemList[i].type, out value))
                {
                    ItemList[i] = new ItemData(value, i);
                }
            }
        }

        // キャラクターのアンロック
        // false:アンロックに失敗した true:成功した
        // ステージのクリアを確認してアンロック
        private bool Unlock(bool forceTrue = false)
        {
            // 強制的にアンロックするか
            // ステージ条件がいらないキャラか
            if (forceTrue || Unlock_Stage.Number == 0)
            {
                // A stage number of 0 means there is no stage requirement, so the save data is not
                // consulted.
                IsUnlocked = true;
                return true;
            }

            // セーブデータを探す
            SaveData saveData = new SaveData();
            // ある程度の時に、セーブデータを取得する
            // (AllStages ⇒ AllStages with MapData ⇒ MapData ⇒ save data)
            saveData = SaveDataObject.Get_Stage_Data(Unlock_Stage);

            // クリアしたパネルが0よりも多いか
            if (saveData != null &&
                0 < saveData.ClearedPoint.Count)
            {
                // At least one cleared point in the unlock stage's save data unlocks the
                // character. A null save record counts as not cleared.
                IsUnlocked = true;
                return true;
            }

            // A failed check also clears a flag that was set earlier, so Unlock can lock a
            // character again.
            IsUnlocked = false;
            return false;
        }

        // ToStringは、編集エディタ用
        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            text.Append("キャラクター名：");
            text.Append(Name);
            text.Append("\n\n所持アイテム：\n");
            // Every item, including the last one, is followed by " : ", so two items A and B give
            // "A : B : ".
            for (int i = 0; ItemList.Count > i; i++)
            {
                text.Append(ItemList[i]);
                text.Append(" : ");
            }
            text.Append("\n");
            return text.ToString();
        }

        // charaの持っている、状態のあるClassを変更する
        // true:成功した
        public bool Item_Modify(ItemData value)
        {
            // 探査
            for (int i = 0; ItemList.Count > i; i++)
            {
                ItemData item = ItemList[i];

                // 見つけたら変更して終了
                if (item.type == value.type && item.number == value.number)
                {
                    // Only the first entry matching both type and number is replaced. A value with
                    // no match leaves the list unchanged and returns false.
                    ItemList[i] = value;
                    return true;
                }
            }
            // 見つけ切れなかったら、変更は失敗する
            return false;
        }

        internal string GetFileName(string name)
        {
            // Uses an exact, case-sensitive comparison. Any other name, including null, yields an
            // empty string.
            if (name == Name)
                return FileName;

            return string.Empty;
        }
    }
}
