/*
 * Labels the timer by phase: during PREPARETION it shows the "until the visit" caption, and during
 * ACTION the "remaining" caption. The Text is written only when the caption changes, and other
 * phases keep the last caption shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerDescription : MonoBehaviour
{
    [SerializeField]
    private GameSystemController GSC;

    private string description;

    private const string DESC_PREPARE = "訪問まで";
    private const string DESC_ACTION = "残り";
    private const string DESC_DEFAULT = "";

    private void Start()
    {
        // Starting empty makes the first frame in PREPARETION or ACTION differ from the current
        // caption and write to the Text.
        description = string.Empty;
        UpdateString();
    }

    private void Update()
    {
        switch (GameSystemController.phase)
        {
            case Phase.PREPARETION:
                {
                    if (DESC_PREPARE != description)
                    {
                        description = DESC_PREPARE;
                        UpdateString();
                    }
                }
                break;

            case Phase.ACTION:
                {
                    if (DESC_ACTION != description)
                    {
                        description = DESC_ACTION;
                        UpdateString();
                    }
                }
                break;

                default:
                {
                }
                break;
        }
    }

    private void UpdateString(){
        GetComponent<Text>().text = description;
    }
}
