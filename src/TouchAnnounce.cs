/*
 * Shows a touch hint per announceMode, evaluated each frame. BEFORE_TARGET_DECIDE applies while
 * the player is not yet placed in PREPARETION. SELECT_ITEM applies once placed with no unused item
 * chosen, and SETTING_ITEM once placed with an unused item chosen. Active means opaque white and
 * inactive means transparent black.
 */
using UnityEngine;

/// <summary>
/// ゲームの可用性システムのFSMクラス
/// </summary>
public class TouchAnnounce : MonoBehaviour
{
    public enum announceMode
    {
        BEFORE_TARGET_DECIDE,
        SELECT_ITEM,
        SETTING_ITEM
    }
    [SerializeField]
    private announceMode mode;

    public bool isActive;

    // Use this for initialization
    void Start()
    {
        Switch();
    }

    // Update is called once per frame
    void Update()
    {
        Switch();

        // An Image is used when present; otherwise a Renderer's material is used, and with
        // neither, nothing is painted.
        if (null != GetComponent<UnityEngine.UI.Image>())
        {
            GetComponent<UnityEngine.UI.Image>().color = isActive ? new Color(1f, 1f, 1f, 1f) : new Color(0f, 0f, 0f, 0f);
        }
        else if (null != GetComponent<Renderer>())
        {
            GetComponent<Renderer>().material.color = isActive ? new Color(1f, 1f, 1f, 1f) : new Color(0f,0f,0f,0f);
        }
    }

    private void Switch(){
        switch (mode)
        {
            case announceMode.BEFORE_TARGET_DECIDE:
                {
                    isActive = !GameSystemController.playerLocated && (Phase.PREPARETION == GameSystemController.phase);
                }
                break;

            case announceMode.SELECT_ITEM:
                {
                    // SELECT_ITEM and SETTING_ITEM are complements while placed in PREPARETION, so
                    // at most one is active.
                    isActive = (null == ItemSelectController.activeItemButton || ItemSelectController.activeItemButton.isUsed) &&
                        (Phase.PREPARETION == GameSystemController.phase) &&
                        GameSystemController.playerLocated;
                }
                break;

            case announceMode.SETTING_ITEM:
                {
                    isActive = (null != ItemSelectController.activeItemButton) &&
                               (!ItemSelectController.activeItemButton.isUsed) &&
                               (Phase.PREPARETION == GameSystemController.phase) &&
                               GameSystemController.playerLocated;
                }
                break;
        }
    }
}
