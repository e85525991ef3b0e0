/*
 * Shows the character in slot index of SelectedData.Characters, or the empty state when the index
 * is out of range. The first display waits until FirstLoader.SetToGlobalData is set, and
 * ShowCharacter redraws after a selection change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectedCharacterDisplay : CharacterDisplay {

	[SerializeField] internal int index;

	// Use this for initialization
	void Start()
	{
		StartCoroutine(show_SelectedCharacter());
	}

	IEnumerator show_SelectedCharacter()
	{
		while (!FirstLoader.SetToGlobalData) { yield return null; }
		// A null entry inside the range also gives the empty state, because show treats null data
		// that way.
		if (0 <= index && index < SelectedData.Characters.Count) {
			show(SelectedData.Characters[index]);
		} else {
			show(null);
		}
	}

	internal void ShowCharacter() {
		if (0 <= index && index < SelectedData.Characters.Count) {
			show(SelectedData.Characters[index]);
		} else {
			show(null);
		}
	}
}
