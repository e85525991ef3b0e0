/*
 * Sets SelectedData.TempData_Delete and empties TempData.dat in the persistent data folder,
 * leaving an empty file that ReadTempData treats as no save.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class DeleteTempData : MonoBehaviour
{
    public void OnDeleteTempData()
    {
        SelectedData.TempData_Delete = true;
        StartCoroutine(delete());
    }

    IEnumerator delete()
    {
        string target = Application.persistentDataPath + "/TempData.dat";
        //ファイルの中身を空にする
        File.WriteAllText(target, string.Empty);
        yield break;
    }
}
