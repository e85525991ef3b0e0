/*
 * Shows the dialog according to the pause state once GameLoad reports loaded data. OnTouchedOnGame
 * hides it during NotActivePhase and otherwise toggles it. When the application is paused, it sets
 * the game's pause and shows the dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// ゲームステータスのダイアログ表示に付与するクラス
/// </summary>
public class DisplayInfo_OnGame : DisplayInfo
{
    [SerializeField]
    private Phase NotActivePhase;

    private void Start()
    {
        StartCoroutine(StartAction());
        displayObject.SetActive(defaultActivate);
    }

    private IEnumerator StartAction(){
        while(!GameLoad.LoadedGameData){
            yield return null;
        }
        // The dialog's shown state is taken from the pause state once, after loading.
        defaultActivate = Pause.IsPaused();
        displayObject.SetActive(defaultActivate);
    }

    public void OnTouchedOnGame()
    {
        if (GameSystemController.phase == NotActivePhase)
        {
            displayObject.SetActive(false);
        }
        else {
            OnTouched();
        }
    }

    void OnApplicationPause(bool pauseStatus){
        if (pauseStatus)
        {
            // Pausing the game first means the dialog opens over an already paused game.
            Pause.SetPause(true);
            displayObject.SetActive(true);
        }
    }
}
