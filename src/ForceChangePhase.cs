/*
 * Drives a button that ends the preparation phase early. The button becomes clickable once the
 * player is placed during preparation and is hidden in the action phase. Clicking it sets the
 * remaining preparation time to zero, so GameSystemController moves to the action phase on its
 * next unpaused update.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForceChangePhase : MonoBehaviour
{
    [SerializeField] private GameSystemController GSC;
    [SerializeField] private GameObject obj;

    void Start()
    {
        if (!GameSystemController.playerLocated || GameSystemController.phase != Phase.PREPARETION)
            obj.GetComponent<Button>().interactable = false;
    }

    private void Update()
    {
        if (GameSystemController.phase == Phase.PREPARETION && GameSystemController.playerLocated)
        {
            if (!obj.GetComponent<Button>().interactable)
                obj.GetComponent<Button>().interactable = true;
        }
        if (GameSystemController.phase == Phase.ACTION)
        {
            obj.SetActive(false);
        }
    }

    public void OnTouched()
    {
        if (GameSystemController.phase == Phase.PREPARETION && GameSystemController.playerLocated)
        {
            GSC.preparetionTime = 0;
            obj.SetActive(false);
        }
    }
}
