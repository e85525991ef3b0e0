/*
 * Makes the Button interactable exactly while the inherited IsUnlocked is true, checked at Start
 * and every frame.
 */
using UnityEngine;
using UnityEngine.UI;

// ステージのアンロック状況を監視
public class UnlockButton : UnlockObject
{
    [SerializeField]
    internal Button button;

    private void Start()
    {
        button.interactable = IsUnlocked;
    }

    private void Update()
    {
        button.interactable = IsUnlocked;
    }
}
