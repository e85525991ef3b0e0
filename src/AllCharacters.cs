/*
 * Loads every character listed in NameList into a static list shared by all callers, and marks
 * Hana as unlocked from the start. Start launches the loader only while the static Loaded flag is
 * false. The loader never yields a frame, so it finishes inside the StartCoroutine call. Clear
 * empties the list and resets the flag so that the next Start loads again.
 */
using CHARACTER;
using System.Collections;
using System.Collections.Generic;

public class AllCharacters : CharacterLoader
{
    // このままだとNameとの一致が以上なので、カタカナではなくローマ字表記
    // ※ 除去するファイル名は入力せず、拡張子のまま入力せよ
    // ※使用可能文字：数字 大小英字 アンダースコア ドット
    public static readonly Dictionary<string, string> NameList = new Dictionary<string, string>()
    {
        {"ハナ", "hana" },
        {"アカリ", "akari" },
        {"ミホ", "miho" },
        {"ナギ", "nagi" },
        {"ノゾミ", "nozomi" },
        {"スミレ", "sumire"},
        {"リョウ", "ryo" },
        {"ユズハ", "yuzuha" }
    };

    private static List<CharacterData> dataList = new List<CharacterData>();
    public static List<CharacterData> charaList { get { return dataList; } }

    static bool loaded = false; 
    public static bool Loaded { get { return loaded; } }
    // Use this for initialization

    void Start()
    {
        if (!Loaded)
        StartCoroutine(Load_AllCharacter());
    }
    // すべてのキャラパラが読み込まれるまで待つ
    // ※パスは、Resourcesから
    IEnumerator Load_AllCharacter()
    {
        // ロード終了時に実行する
        bool IsCallBack = false;

        // ロード中か終わっているなら飛ばす
        if (IsCallBack || Loaded)
            yield break;

        // 重複防止
        if (charaList != null)
        {
            // A non-empty list means an earlier load already filled it, so returning here keeps
            // entries from being added twice.
            if (charaList.Count > 0)
            {
                yield break;
            }
        }

        // リストを作る
        CharacterData CharaData = new CharacterData();

        // Each entry gets its own CharacterData from ReadFile, so the object created above is
        // replaced on the first pass.
        foreach (KeyValuePair<string, string> data in NameList)
        {
            // キャラファイル読み込み
            CharaData = ReadFile(data.Value);

            // ハナだけは開始時から持つようにする
            if (data.Key == "ハナ")
            {
                CharaData.IsUnlocked = true;
            }

            // キャラのファイル情報をリストに詰める
            dataList.Add(CharaData);
        }

        // selectedDataが空の時はロード時にフレーム進行かかるため
        if (SelectedData.Characters.Count < 1)
            SelectedData.Set_Chara(charaList[0], 0);

        // Set only after the list and the default selection are in place. Start checks this flag
        // to skip reloading.
        loaded = true;
        yield break;
    }

    public void Clear()
    {
        charaList.Clear();
        loaded = false;
    }

    internal static bool ContainsName(string name)
    {
        foreach (KeyValuePair<string, string> data in NameList)
        {
            // Compares against the keys only, so the romaji values do not match. A null name
            // throws here.
            if(name.Equals(data.Key))
            {
                return true;
            }
        }
        return false;
    }
}
