/*
 * Fills the shared SelectedData with a stage, a cheat type and the characters named in the
 * Inspector, then clears every stored character's chosen items. A static flag makes this run once
 * per session, so later FirstLoader instances leave existing data alone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FirstLoader : MonoBehaviour {

    [SerializeField]
    private STAGE_TYPE StageType;
    [SerializeField]
    private int StageNumber;
    [SerializeField]
    private List<string> ActiveCharacters;
    [SerializeField]
    private int CheatItemNumber;

    private static bool SetGlobalObj = false;
    public static bool SetToGlobalData { get { return SetGlobalObj; } }

    // Use this for initialization
    void Start () {
        StartCoroutine(FirstLoad());
    }

    public IEnumerator FirstLoad() {
        if (SetGlobalObj)
            yield break;

        // Set completes within this frame and must finish before the reset loop, which walks the
        // characters it just stored.
        yield return StartCoroutine(Set());

        // 全キャラクターが選択したアイテムを忘れています
        foreach (var chara in SelectedData.Characters) {
            chara.ItemReset();
        }

        yield break;
    }

    // Debug用のデータを設定
    private IEnumerator Set() {
        // ステージと操作キャラの数を設定
        SelectedData.Stage = new StageData(StageNumber, StageType);
        SelectedData.ActiveCount = ActiveCharacters.Count;
        SelectedData.CheatType = CHEAT_TYPE.TIMER;

        // 使用キャラクターの情報を読み込む
        int i = 0;
        foreach (string character in ActiveCharacters) {
            // Slots follow list order: the third name fills slot 2.
            var characterData = CHARACTER.CharacterLoader.ReadFile(character);
            SelectedData.Set_Chara(characterData, i);

            i++;
        }

        SetGlobalObj = true;
        yield break;
    }
}
