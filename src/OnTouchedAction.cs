/*
 * Turns a touch on a game object into a preparation-phase action chosen by the object's tag.
 * Before the player is placed, only a TARGET touch does anything, and it sets the start point.
 * Afterwards, BED places the selected trap, ATTACHABLEWALL places the selected wall, TRAP removes
 * a trap and UI_ITEM changes the selected item button. Touches outside the preparation phase, or
 * on other tags, do nothing.
 */
using UnityEngine;

public class OnTouchedAction : MonoBehaviour
{
    [SerializeField] private ItemController IC;
    [SerializeField]
    private TargetController TC;
    [SerializeField] private ItemSelectController ISC;
    [SerializeField] private MainGameData GameData;

    public void OnTouchedObject(GameObject hitObj)
    {
        if (null == hitObj)
            return;

        if (GameSystemController.phase != Phase.PREPARETION)
            return;

        if (!GameSystemController.playerLocated)
        {
            if ("TARGET" == hitObj.tag)
                TC.Set_PlayerPosition(hitObj.GetComponent<TargetObject>().targetData, false);
        }
        else if ("BED" == hitObj.tag)
        {
            Vector3 v = hitObj.transform.localPosition;

            // The bed's position is truncated to grid indices, so (2.9, 0, 4.1) maps to point (2,
            // 4); a point that already holds a trap is skipped.
            MapPointData data = GameData.MAP.GetPoint((int)v.x, (int)v.z);

            if (null == ItemSelectController.activeItemButton)
                return;
            if (null == data)
                return;

            if (data.status == POINT_TYPE.TRAP)
                return;

            IC.Set_Trap(data, ItemSelectController.activeItemButton.item, hitObj.transform.localPosition);
        }
        else if ("ATTACHABLEWALL" == hitObj.tag)
        {
            if (null == ItemSelectController.activeItemButton)
                return;
            IC.Set_Wall(ItemSelectController.activeItemButton.item, hitObj);
        }
        else if ("TRAP" == hitObj.tag)
        {
            IC.Remove(hitObj, true);
        }
        else if ("UI_ITEM" == hitObj.tag)
        {
            ISC.ChangeItemSelected(hitObj.GetComponent<ItemButton>());
        }
    }
}
