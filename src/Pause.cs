/*
 * Keeps one global pause flag in a static field, reset to false whenever a Pause component starts.
 * PauseToggle flips it only once game data is loaded and while the phase is neither END nor NONE;
 * SetPause sets it with no checks.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

    static bool pause = false;

	// Use this for initialization
	void Start () {
        pause = false;
	}

    public static void SetPause(bool value) {
        pause = value;
    }

    public static bool IsPaused() {
        return pause;
    }

    public void PauseToggle() {
        // ロードが完了していれば
        if (GameLoad.LoadedGameData) {

            // ゲーム終了時と、ゲームスタートしてない時は設定できない
            if (GameSystemController.phase == Phase.END)
                return;

            if (GameSystemController.phase == Phase.NONE)
                return;

            pause = !pause;
        }
    }

}
