/*
 * Interface for an ad handler with a loaded check, a load call and a play call.
 */
using UnityEngine;

interface IADman{
	bool IsLoaded();
	void Load();
	void Play();
}
