/*
 * Shows a cheat item's time with one decimal, redrawing only when cheatObj.item.time changes, and
 * turns gradation on while the time is at or below highlightTime.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 制限時間の管理
/// </summary>
public class TimerDisplay_CheatTimer : TimerDisplay {
    
    [SerializeField]
    private CheatItemObject cheatObj;

    [SerializeField]
    private float highlightTime;

    private void Start()
    {
        StartCoroutine(colorChanger.Change_Color_Gradating_OnRunTime());
        StartCoroutine(UpdateAction());
    }

    private IEnumerator UpdateAction()
    {
        // Starting at 0 means a time of exactly 0 draws nothing until the value changes.
        float time = 0f;
        while (true)
        {
            if (cheatObj.item.time != time)
            {
                time = cheatObj.item.time;
                UpdateString(time, false);
                SetGradation(time, highlightTime);
            }
            yield return null;
        }
    }
}
