/*
 * Waits until AllCharacters has loaded, then passes every character's file name to the icon maker
 * for sprites and builds one icon per character. At start it also hands the stored selection index
 * to the display.
 */
using System.Collections.Generic;
using UnityEngine;

using CHARACTER;

using System.Collections;

public class CharacterSelect : MonoBehaviour
{
    [SerializeField]
    MakeCharaIcon charaIconMaker;
    [SerializeField]
    SelectedCharacterDisplay displayer;

    static int SelectIndex = 0;
    internal static int selectableIndex { get { return SelectIndex; } }

    private void Start()
    {
        displayer.index = selectableIndex;
        StartCoroutine(StartAction());
    }

    private IEnumerator StartAction()
    {
        List<string> nameList = new List<string>();
        while (!AllCharacters.Loaded)
        {
            yield return null;
        }
        foreach (CharacterData chara in AllCharacters.charaList)
        {
            nameList.Add(chara.FileName);
        }
        charaIconMaker.SetSpriteToList(nameList);
        charaIconMaker.MakeInstance_SetData(AllCharacters.charaList);
    }

    /// <summary>
    /// その場所に村人が配置されていない時唯一変更できるIndex
    /// </summary>
    /// <param name="i">新しいインデックス</param>
    internal static void SetIndex(int i)
    {
        // dif is how far i lies past the last filled slot, and anything more than one past is
        // pulled back to Characters.Count. For example, with 2 characters, i=5 gives dif 4 and
        // index 2.
        int dif = i - (SelectedData.Characters.Count - 1);
        if(1 < dif) { SelectIndex = i - dif + 1; }
        else { SelectIndex = i; }
    }
}
