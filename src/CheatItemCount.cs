/*
 * Waits in a coroutine until SaveDataObject reports the save data loaded. It then writes the saved
 * count for the chosen cheat type into the text once, so later changes are not shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheatItemCount : MonoBehaviour {

	[SerializeField] Text displayer;
	[SerializeField] CHEAT_TYPE type;
	// Use this for initialization
	void Start () {
		StartCoroutine(SetText());
	}

	IEnumerator SetText() {
		int count = 0;
		while (!SaveDataObject.SaveDataLoaded) { yield return null; }
		count = SaveDataObject.Get_Count_Cheat(type);
        displayer.text = count.ToString();
    }
}
