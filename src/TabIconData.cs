/*
 * A stage-type tab: pressing it sets the shared ShowIcon's Type, and every frame the tab whose
 * type matches keeps its Button selected.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TabIconData : MonoBehaviour
{
    [SerializeField]
    STAGE_TYPE type;
    [SerializeField]
    Button button;
    [SerializeField]
    ShowIcon showIconFunc;

    void Start()
    {
        Set();
    }

    private void Update()
    {
        Set();
    }

    private void Set()
    {
        if (showIconFunc.Type == this.type)
        {
            button.Select();
        }
    }

    public void OnTouched()
    {
        //選んだらフラグを立てる
        showIconFunc.Type = this.type;
    }
}
