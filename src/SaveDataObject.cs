/*
 * Holds the player's progress in static memory: per-stage clear records for each of the three
 * stage types, cheat item counts, unlocked character names, used codes, and played and cleared
 * totals. Stage entries are created lazily by MakeBasement before any write, and reads return null
 * for stages never recorded. Because all of it is static, every instance and scene shares the same
 * data, and Clear empties the collections in place. SaveData keeps a stage's cleared positions and
 * character names without duplicates, and SaveDataPoint stores one integer X/Z position. StringLog
 * dumps everything as text.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Text;

[System.Serializable]
public class SaveDataObject : MonoBehaviour
{
    /// <summary>
    /// Other scripts poll this flag before reading; nothing in this class sets it.
    /// </summary>
    internal static bool SaveDataLoaded = false;
    /// <summary>
    /// Keyed by stage number. A key may map to null, which readers treat the same as a missing
    /// entry.
    /// </summary>
    private static Dictionary<int, SaveData> SaveData_Tutotial = new Dictionary<int, SaveData>();
    private static Dictionary<int, SaveData> SaveData_Standard = new Dictionary<int, SaveData>();
    private static Dictionary<int, SaveData> SaveData_Advanced = new Dictionary<int, SaveData>();

    private static Dictionary<CHEAT_TYPE, int> CheatItem_Dictionary = new Dictionary<CHEAT_TYPE, int>();

    /// <summary>
    /// Names are stored as given; lookups strip a CRLF pair from the query first.
    /// </summary>
    private static List<string> Unlocked_Character = new List<string>();
    public static List<string> unlockedCharacter { get { return Unlocked_Character; } }

    internal static int ClearedCount = 0;
    internal static int PlayedCount = 0;
    /// <summary>
    /// Holds codes already entered; Contains_UsedCode compares after removing CRLF from the query.
    /// </summary>
    internal static List<string> usedCode = new List<string>();
    /// <summary>
    /// Re-creates any static collection that is null and keeps the contents of existing ones.
    /// </summary>
    private void Start()
    {
        if (SaveData_Tutotial == null) { SaveData_Tutotial = new Dictionary<int, SaveData>(); }
        if (SaveData_Standard == null) { SaveData_Standard = new Dictionary<int, SaveData>(); }
        if (SaveData_Advanced == null) { SaveData_Advanced = new Dictionary<int, SaveData>(); }
        if (CheatItem_Dictionary == null) { CheatItem_Dictionary = new Dictionary<CHEAT_TYPE, int>(); }
        if (Unlocked_Character == null) { Unlocked_Character = new List<string>(); }
    }

    /// <summary>
    /// Empties collections in place rather than replacing them, so dictionaries and lists already
    /// handed out by the getters also become empty. SaveDataLoaded is left unchanged.
    /// </summary>
    public static void Clear()
    {
        SaveData_Advanced.Clear();
        SaveData_Standard.Clear();
        SaveData_Tutotial.Clear();

        CheatItem_Dictionary.Clear();

        Unlocked_Character.Clear();

        ClearedCount = 0;
        PlayedCount = 0;
        usedCode.Clear();
    }

    #region ながぁいステージ関係
    /// <summary>
    /// Returns the live dictionary, so a caller that changes it changes the saved state. Returns
    /// null for an unknown type.
    /// </summary>
    internal static Dictionary<int, SaveData> Get_Dictionary_Stage(STAGE_TYPE type)
    {
        switch (type)
        {
            case STAGE_TYPE.TUTORIAL:
                return SaveData_Tutotial;
            case STAGE_TYPE.STANDARD:
                return SaveData_Standard;
            case STAGE_TYPE.ADVANCED:
                return SaveData_Advanced;
            default: return null;
        }
    }
    /// <summary>
    /// Returns null both for a missing key and for a key holding null, so callers need to check
    /// only for null.
    /// </summary>
    public static SaveData Get_Stage_Data(StageData stage)
    {
        switch (stage.Type)
        {
            case STAGE_TYPE.TUTORIAL:
                if (SaveData_Tutotial.ContainsKey(stage.Number) && (SaveData_Tutotial[stage.Number] != null))
                {
                    return SaveData_Tutotial[stage.Number];
                }
                break;
            case STAGE_TYPE.STANDARD:
                if (SaveData_Standard.ContainsKey(stage.Number) && (SaveData_Standard[stage.Number] != null))
                {
                    return SaveData_Standard[stage.Number];
                }
                break;
            case STAGE_TYPE.ADVANCED:
                if (SaveData_Advanced.ContainsKey(stage.Number) && (SaveData_Advanced[stage.Number] != null))
                {
                    return SaveData_Advanced[stage.Number];
                }
                break;
            default: break;
        }
        return null;
    }
    /// <summary>
    /// MakeBasement guarantees the key exists for the three known types, so the ContainsKey checks
    /// pass and the whole record is replaced. Passing null stores null, which Get_Stage_Data then
    /// reports as missing and the writer skips.
    /// </summary>
    internal static void Set_Stage_Cleared(StageData stage, SaveData savedata)
    {
        MakeBasement(stage);
        switch (stage.Type)
        {
            case STAGE_TYPE.TUTORIAL:
                if (SaveData_Tutotial.ContainsKey(stage.Number))
                {
                    SaveData_Tutotial[stage.Number] = savedata;
                }
                break;
            case STAGE_TYPE.STANDARD:
                if (SaveData_Standard.ContainsKey(stage.Number))
                {
                    SaveData_Standard[stage.Number] = savedata;
                }
                break;
            case STAGE_TYPE.ADVANCED:
                if (SaveData_Advanced.ContainsKey(stage.Number))
                {
                    SaveData_Advanced[stage.Number] = savedata;
                }
                break;
            default: break;
        }
    }
    /// <summary>
    /// MakeBasement runs first so that Get_Stage_Data returns a record to add to. A point or
    /// character already recorded is not added again.
    /// </summary>
    internal static void Add_Stage_ClearedPoint(StageData stage, SaveDataPoint point, List<CHARACTER.CharacterData> chara)
    {
        MakeBasement(stage);
        Get_Stage_Data(stage).AddClearPoint(point);
        for (int i = 0; chara.Count > i; i++)
        {
            Get_Stage_Data(stage).AddClearCharacter(chara[i]);
        }
    }
    /// <summary>
    /// Creates an empty SaveData for a stage with no entry or a null entry.
    /// </summary>
    private static void MakeBasement(StageData stage)
    {
        // An existing non-null record is left untouched, so earlier clears survive.
        switch (stage.Type)
        {
            case STAGE_TYPE.TUTORIAL:
                if (!SaveData_Tutotial.ContainsKey(stage.Number) || SaveData_Tutotial[stage.Number] == null)
                {
                    SaveData_Tutotial[stage.Number] = new SaveData();
                }
                break;
            case STAGE_TYPE.STANDARD:
                if (!SaveData_Standard.ContainsKey(stage.Number) || SaveData_Standard[stage.Number] == null)
                {
                    SaveData_Standard[stage.Number] = new SaveData();
                }
                break;
            case STAGE_TYPE.ADVANCED:
                if (!SaveData_Advanced.ContainsKey(stage.Number) || SaveData_Advanced[stage.Number] == null)
                {
                    SaveData_Advanced[stage.Number] = new SaveData();
                }
                break;
            default: break;
        }
    }
    #endregion

    #region チートアイテム関係
    /// <summary>
    /// Returns the live dictionary, which the writer iterates directly.
    /// </summary>
    public static Dictionary<CHEAT_TYPE, int> Get_Dictionary_Cheat()
    {
        return CheatItem_Dictionary;
    }

    /// <summary>
    /// Missing items count as 0.
    /// </summary>
    public static int Get_Count_Cheat(CHEAT_TYPE item)
    {
        if (CheatItem_Dictionary.ContainsKey(item))
        {
            return CheatItem_Dictionary[item];
        }
        return 0;
    }
    /// <summary>
    /// Overwrites the count without clamping and ignores NONE. When this item is the selected one,
    /// the value is mirrored into SelectedData.CheatCount.
    /// </summary>
    internal static void Set_CheatItem(CHEAT_TYPE item, int num)
    {
        if (item == CHEAT_TYPE.NONE) { return; }

        if (CheatItem_Dictionary.ContainsKey(item))
        {
            CheatItem_Dictionary[item] = num;
        }
        else
        {
            CheatItem_Dictionary.Add(item, num);
        }
        if (item == SelectedData.CheatType)
        {
            SelectedData.CheatCount = num;
        }
    }
    /// <summary>
    /// Adds num to the stored count with no clamping and without updating SelectedData.CheatCount.
    /// NONE is ignored.
    /// </summary>
    internal static void Add_CheatItem(CHEAT_TYPE item, int num)
    {
        if (item == CHEAT_TYPE.NONE) { return; }

        if (CheatItem_Dictionary.ContainsKey(item))
        {
            CheatItem_Dictionary[item] += num;
        }
        else
        {
            CheatItem_Dictionary.Add(item, num);
        }
    }
    /// <summary>
    /// For an existing item, the sum is clamped to 0..Const.MAX_CHEATITEM; for example, 3 plus -5
    /// becomes 0. A new item is stored as num without clamping, and NONE is not filtered here.
    /// </summary>
    internal static void Plus_CheatItem(CHEAT_TYPE itemType, int num)
    {
        if (CheatItem_Dictionary.ContainsKey(itemType))
        {
            CheatItem_Dictionary[itemType] += num;
            if (CheatItem_Dictionary[itemType] < 0)
            {
                CheatItem_Dictionary[itemType] = 0;
            }
            if (CheatItem_Dictionary[itemType] > Const.MAX_CHEATITEM)
            {
                CheatItem_Dictionary[itemType] = Const.MAX_CHEATITEM;
            }
        }
        else
        {
            CheatItem_Dictionary.Add(itemType, num);
        }
    }
    #endregion

    #region キャラアンロック関係の処理
    /// <summary>
    /// Duplicate check is an exact match, and the name is stored as passed without removing CRLF.
    /// </summary>
    internal static void Add_Chara_Unlocked(string characterName)
    {
        foreach (string n in Unlocked_Character)
        {
            if (characterName.Equals(n))
            {
                return;
            }
        }
        Unlocked_Character.Add(characterName);
    }
    public static bool Contains_Chara_Unlocked(string str)
    {
        // Only the "\r\n" pair is removed, so a name read with a trailing CRLF still matches a
        // stored name; a lone \n or \r stays.
        str = str.Replace("\r\n", string.Empty);
        foreach (string n in Unlocked_Character)
        {
            if (str.Equals(n))
            {
                return true;
            }
        }
        return false;
    }
    internal static bool Contains_UsedCode(string str)
    {
        str = str.Replace("\r\n", string.Empty);
        foreach (string n in usedCode)
        {
            if (str.Equals(n))
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Builds a readable dump. For each type, it lists every stage number with its cleared points
    /// and character names. It then adds cheat counts as "TYPE : n", the unlocked names, and
    /// finally the cleared and played totals on one line.
    /// </summary>
    public static string StringLog()
    {
        StringBuilder SB = new StringBuilder();
        SB.AppendLine("STAGE");
        SB.AppendLine("TUTORIAL : ");
        foreach (KeyValuePair<int, SaveData> p in SaveData_Tutotial)
        {
            SB.AppendLine(p.Key.ToString());
            SB.AppendLine("CLEARED POINT");
            foreach (SaveDataPoint P in p.Value.ClearedPoint)
            {
                SB.AppendLine(P.Get().ToString());
            }
            SB.AppendLine("CLEARED CHARACTER");
            foreach (string par in p.Value.ClearedCharacter)
            {
                SB.AppendLine(par);
            }
            SB.AppendLine(" ");
        }
        SB.AppendLine("STANDARD : ");
        foreach (KeyValuePair<int, SaveData> p in SaveData_Standard)
        {
            SB.AppendLine(p.Key.ToString());
            SB.AppendLine("CLEARED POINT");
            foreach (SaveDataPoint P in p.Value.ClearedPoint)
            {
                SB.AppendLine(P.Get().ToString());
            }
            SB.AppendLine("CLEARED CHARACTER");
            foreach (string par in p.Value.ClearedCharacter)
            {
                SB.AppendLine(par);
            }
            SB.AppendLine(" ");
        }
        SB.AppendLine("ADVANCED : ");
        foreach (KeyValuePair<int, SaveData> p in SaveData_Advanced)
        {
            SB.AppendLine(p.Key.ToString());
            SB.AppendLine("CLEARED POINT");
            foreach (SaveDataPoint P in p.Value.ClearedPoint)
            {
                SB.AppendLine(P.Get().ToString());
            }
            SB.AppendLine("CLEARED CHARACTER");
            foreach (string par in p.Value.ClearedCharacter)
            {
                SB.AppendLine(par);
            }
            SB.AppendLine(" ");
        }
        SB.AppendLine("CHEAT_ITEM");
        foreach (KeyValuePair<CHEAT_TYPE, int> V in CheatItem_Dictionary)
        {
            SB.Append(V.Key.ToString());
            SB.Append(" : ");
            SB.Append(V.Value.ToString());
            SB.Append("\n");
        }
        SB.AppendLine("UNLOCKED CHARACTER");
        foreach (string s in unlockedCharacter)
        {
            SB.AppendLine(s);
        }
        SB.Append("CLEARED;"); SB.Append(ClearedCount);
        SB.Append(" PLAYED"); SB.Append(PlayedCount);

        return SB.ToString();
    }
}


/// <summary>
/// Record for one stage: cleared positions and cleared character names, each added only when not
/// already present.
/// </summary>
public class SaveData
{
    private List<SaveDataPoint> cleared_Point;
    private List<string> cleared_Character;

    public SaveData()
    {
        cleared_Character = new List<string>();
        cleared_Point = new List<SaveDataPoint>();
    }
    public List<SaveDataPoint> ClearedPoint { get { return cleared_Point; } }
    public List<string> ClearedCharacter { get { return cleared_Character; } }


    /// <summary>
    /// Returns true only when the point's integer position was not recorded yet.
    /// </summary>
    public bool AddClearPoint(SaveDataPoint point)
    {
        if (GetClearedPointIndex(point.Get()) < 0)
        {
            ClearedPoint.Add(point);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Stores the character's Name; the lookup also runs ItemReset on the passed character.
    /// </summary>
    public bool AddClearCharacter(CHARACTER.CharacterData chara)
    {
        if (GetClearedCharacterIndex(chara) < 0)
        {
            ClearedCharacter.Add(chara.Name);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Uses the prefix match below, so a name starting with any stored name counts as present and
    /// is not added.
    /// </summary>
    public bool AddClearCharacter(string Name)
    {
        if (GetClearedCharacterIndex(Name) < 0)
        {
            ClearedCharacter.Add(Name);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The vector is truncated to ints before comparing, so (3.7, 2.2) matches a point stored as
    /// (3, 2).
    /// </summary>
    public int GetClearedPointIndex(Vector2 vect)
    {
        for (int i = 0; cleared_Point.Count > i; i++)
        {
            if (cleared_Point[i].indexOf_Vector((int)vect.x, (int)vect.y))
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Exact name comparison. Runs data.ItemReset() first, whatever the result of the search.
    /// </summary>
    public int GetClearedCharacterIndex(CHARACTER.CharacterData data)
    {
        data.ItemReset();
        for (int i = 0; ClearedCharacter.Count > i; i++)
        {
            if (ClearedCharacter[i] == data.Name)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Matches when name begins with a stored name, so stored "ab" matches "abc".
    /// </summary>
    public int GetClearedCharacterIndex(string name)
    {
        for (int i = 0; ClearedCharacter.Count > i; i++)
        {
            if (name.StartsWith(ClearedCharacter[i]))
            {
                return i;
            }
        }
        return -1;
    }
}

/// <summary>
/// One grid position. The map's Z coordinate travels as Vector2.y in Get and Set.
/// </summary>
public class SaveDataPoint
{
    private int X;
    private int Z;
    public SaveDataPoint()
    {
        X = Z = 0;
    }

    public void Set(int x, int z)
    {
        X = x;
        Z = z;
    }
    public void Set(Vector2 vect)
    {
        X = (int)vect.x;
        Z = (int)vect.y;
    }
    public Vector2 Get()
    {
        return new Vector2(X, Z);
    }

    /// <summary>
    /// True only when both coordinates match exactly.
    /// </summary>
    public bool indexOf_Vector(int x, int z)
    {
        if (X == x && Z == z)
        {
            return true;
        }
        return false;
    }
}
