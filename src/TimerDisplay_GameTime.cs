/*
 * Shows the game countdown in whole seconds rounded up, reading GSC.preparetionTime in PREPARETION
 * and GSC.actionTime in ACTION, each phase with its own highlight threshold. The loop redraws and
 * re-evaluates gradation only when the shown second changes, and plays the TICK sound on each such
 * change at or below the threshold.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 制限時間の管理
/// </summary>
public class TimerDisplay_GameTime : TimerDisplay {
    // ゲームの管理クラス
    [SerializeField]
    private GameSystemController GSC;

    [SerializeField]
    private int highlightTime_prepare;

    [SerializeField]
    private int highlightTime_action;

    [SerializeField]
    private GameSE_Item GameSE;

    // 開始
    private void Start(){
        StartCoroutine(colorChanger.Change_Color_Gradating_OnRunTime());
        StartCoroutine(UpdateAction());
    }

    // 時間を更新
    private IEnumerator UpdateAction(){

        int time = 0;
        int browseTime = 0;
        // -1 is a threshold that SetGradation ignores, so gradation stays as it is.
        int highlightTime = -1;
        while (true)
        {
            switch (GameSystemController.phase)
            {
                    // 準備時間の更新
                    case Phase.PREPARETION:
                    {
                        browseTime = Mathf.CeilToInt(GSC.preparetionTime);
                        highlightTime = this.highlightTime_prepare;
                    }
                    break;

                    // 制限時間の更新
                    case Phase.ACTION:
                    {
                        browseTime = Mathf.CeilToInt(GSC.actionTime);
                        highlightTime = this.highlightTime_action;
                    }
                    break;

                    default:
                    {
                        // On game over browseTime repeats the last shown value, so the display
                        // freezes. On clear it drops to 0 with threshold 0, which turns gradation
                        // on and ticks once.
                        if (GameSystemController.isGameOver)
                        {
                            browseTime = time;
                            highlightTime = -1;
                        }
                        else
                        {
                            browseTime = 0;
                            highlightTime = 0;
                        }
                    }
                    break;
            }


            if (time != browseTime)
            {
                time = browseTime;
                UpdateString(time, true);

                if (SetGradation(time, highlightTime))
                {
                    GameSE.Play(GameSE_Item.SE_TYPE.TICK);
                }
           }
           yield return null;
        }
    }
}
