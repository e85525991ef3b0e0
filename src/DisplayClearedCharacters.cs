/*
 * Once save data has loaded, shows an icon for each character recorded as having cleared the
 * selected stage. Nothing is built when the stage has no save entry.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using CHARACTER;

public class DisplayClearedCharacters : MakeCharaIcon
{
    private void Start()
    {
        StartCoroutine(startAction());
    }

    private IEnumerator startAction()
    {
        while (!SaveDataObject.SaveDataLoaded)
        {
            yield return null;
        }
        SaveData data = SaveDataObject.Get_Stage_Data(SelectedData.Stage);
        if (data != null)
        {
            List<string> list = new List<string>();
            foreach (string s in data.ClearedCharacter)
            {
                string newName = string.Empty;
                // A name missing from NameList leaves newName null, so that entry is skipped; the
                // displayed list holds the mapped names.
                AllCharacters.NameList.TryGetValue(s, out newName);
                if (!string.IsNullOrEmpty(newName))
                {
                    list.Add(newName);
                }
            }
            SetSpriteToList(list);
            MakeInstance_NotData(list);
        }
        yield break;
    }
}
