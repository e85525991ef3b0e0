/*
 * Chooses the on-screen guidance message and the map hint marker each frame. Switch maps the game
 * state to a MODE: player not located, item not selected, item selected, action, game over or
 * clear. Update turns that mode into the Text string and the POINT_TYPE written to MapColor_UI,
 * which draws the marker next to the message.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲームの可用性システムのFSMクラス
/// </summary>
public class GuideText : MonoBehaviour
{
    [SerializeField]
    private Text showText;

    [SerializeField]
    private MapColor_UI color;

    private MODE mode;

    void Start(){
        mode = MODE.TARGET_NON_LOCATED;
    }

    private enum MODE {
        TARGET_NON_LOCATED,
        ITEM_NOT_SELECTED,
        ITEM_SELECTED,
        PREPARETION_OK,
        ACTION,
        GAMEOVER,
        CLEAR
    }
    
    /// <summary>
    /// Player location is checked before the phase, so the phase is ignored until the player is
    /// placed. Any phase other than PREPARETION and ACTION, such as END or NONE, becomes game over
    /// or clear according to isGameOver.
    /// </summary>
    private void Switch(){
        if(!GameSystemController.playerLocated){
            mode = MODE.TARGET_NON_LOCATED;
        }
        else{
            switch (GameSystemController.phase)
            {
                case Phase.PREPARETION:
                {
                    // A selected item button that has already been used counts as no selection.
                    if (null == ItemSelectController.activeItemButton || ItemSelectController.activeItemButton.isUsed)
                    {
                        mode = MODE.ITEM_NOT_SELECTED;
                    }
                    else
                    {
                        mode = MODE.ITEM_SELECTED;
                    }
                }
                break;

                case Phase.ACTION:
                {
                    mode = MODE.ACTION;
                }
                break;

                default:
                {
                    if(GameSystemController.isGameOver){
                        mode = MODE.GAMEOVER;
                    }
                    else{
                        mode = MODE.CLEAR;
                    }
                }
                break;
            }
        }
    }

    private void Update()
    {
        Switch();
        string str;
        // CLEAR, GAMEOVER and the default case leave color.type as the previous mode set it; only
        // the other modes write it.
        switch (mode)
        {
           case MODE.TARGET_NON_LOCATED:
           {
                str = "をタップして隠れよう!";
                color.type = POINT_TYPE.TARGET;
            }
            break;
            case MODE.ITEM_NOT_SELECTED:
            {
                str = "つかうアイテムをタップしよう!";
                color.type = POINT_TYPE.NONE;
            }
            break;

            case MODE.ITEM_SELECTED:
            {
                str = "をタップしてアイテムを置こう!";

                // WALL items mark attachable walls; any other item kind, TRAP included, shows the
                // bed marker.
                if(ItemSelectController.activeItemType == ITEM_SPICES.WALL){
                    color.type = POINT_TYPE.ATTACHABLEWALL;
                }
                else {
                    color.type = POINT_TYPE.BED;
                }
            }
            break;

            case MODE.ACTION:
            {
                str = "先生が来た!!";
                color.type = POINT_TYPE.NONE;
            }
            break;

            case MODE.CLEAR:
            {
                str = "先生を追い返した!!";
            }
            break;

            case MODE.GAMEOVER:
            {
                str = "見つかっちゃった...";
            }
            break;

            default:
            {
                str = string.Empty;
            }
            break;
        }

        showText.text = str;
    }
}
