/*
 * Switches a wall slot's colliders every frame according to game state. A built wall, or any wall
 * in the action phase, keeps its main collider on. During preparation, the main and inside
 * colliders are both on only while a wall item is selected, so only then can the slot be touched.
 * Nothing changes while isGameMode is false.
 */
using UnityEngine;

public class attachableWallData : MonoBehaviour
{
    public bool isBuilt = false;
    private BoxCollider inside_Colider;
    private BoxCollider this_Colider;

    public bool isGameMode = true;

    internal int index = -1;

    void Start()
    {
        isBuilt = false;
        // Start fails unless there is a child named inside that carries a BoxCollider.
        inside_Colider = transform.Find("inside").GetComponent<BoxCollider>();
        this_Colider = GetComponent<BoxCollider>();
    }

    void Update()
    {
        if (!isGameMode)
            return;

        if (isBuilt)
        {
            SetActive_Collider(this_Colider, true);
            SetActive_Collider(this_Colider, true);
        }
        else
        {
            switch (GameSystemController.phase)
            {
                case Phase.ACTION:
                {
                    SetActive_Collider(this_Colider, true);
                    break;
                }
                case Phase.PREPARETION:
                {
                    SetActive_Collider(inside_Colider);
                    SetActive_Collider(this_Colider);
                    break;
                }
            }
        }
    }

    private void SetActive_Collider(BoxCollider col, bool Forcetrue = false)
    {
        if (null == col)
            return;

        if (Forcetrue)
        {
            col.enabled = true;
            return;
        }

        col.enabled = ItemSelectController.activeItemType == ITEM_SPICES.WALL;
    }
}
