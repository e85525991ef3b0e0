/*
 * Every frame, enables the assigned button only while SelectedData.Characters is non-null and
 * holds at least one entry, and disables it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonActiveByCharacterCount : MonoBehaviour
{
    [SerializeField]
    Button button;

    private void Update()
    {
        Check();
    }

    void Check()
    {
        if (SelectedData.Characters != null && 1 <= SelectedData.Characters.Count)
        {
            button.interactable = true;
        }
        else
        {
            button.interactable = false;
        }
    }

}
