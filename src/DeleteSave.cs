/*
 * A debug-build tool that clears the in-memory save data. It then overwrites GameData.dat in the
 * persistent data path with only a timestamp line and the end marker. Outside debug builds the
 * object disables itself.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

public class DeleteSave : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        if (!Debug.isDebugBuild)
            gameObject.SetActive(false);
	}

    public void delete()
    {
        SaveDataObject.Clear();

        string filePath = Application.persistentDataPath + string.Empty;
        string filename = "/GameData.dat";
        string path = filePath + filename;

        // WriteAllText throws if the folder is missing, so it is created first.
        if (!Directory.Exists(filePath))
            Directory.CreateDirectory(filePath);

        StringBuilder strbuilder = new StringBuilder();
        strbuilder.AppendLine("SAVED AT : " + DateTime.Now.ToLongTimeString());
        strbuilder.AppendLine(ConstStr_SaveData.TEXT_END_ROOT);
        File.WriteAllText(path, strbuilder.ToString());
    }
}
