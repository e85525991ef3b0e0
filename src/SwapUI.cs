/*
 * Shows one GameObject from the list at a time. Count is the index shown; OnBack and OnForWard
 * step it with wrap-around, and OnReset returns to 0. Update activates only the entry at Count and
 * displays Count + 1 as a page number starting at 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SwapUI : MonoBehaviour
{
    // 移動の対象
    [SerializeField]
    private List<GameObject> shower;

    [SerializeField]
    private int Count;

    [SerializeField]
    private Text text;

    private void Start()
    {
    }

    private void Update()
    {
        Check();
        text.text = ((Count + 1).ToString());
    }

    private void Check(){
        for (int i = 0; shower.Count > i; ++i)
        {
            shower[i].SetActive(Count == i);
        }
    }

    public void OnReset()
    {
        Count = 0;
    }

    public void OnBack()
    {
        if (Count - 1 >= 0)
        {
            --Count;
        }
        else
        {
            // Going back from index 0 wraps to the last entry, so with 3 entries 0 becomes 2; with
            // an empty list Count becomes -1.
            Count = shower.Count - 1;
        }

    }

    public void OnForWard()
    {
        if (Count + 1 < shower.Count)
        {
            ++Count;
        }
        else
        {
            Count = 0;
        }
    }
}
