/*
 * Activates exactly one of the three stage-type containers, chosen by showType, and hides the
 * other two. showType starts from SelectedData.Stage.Type and can be changed through Type, as
 * TabIconData does. Update reapplies the choice every frame, so a change shows on the next frame.
 */
using UnityEngine;

public class ShowIcon : MonoBehaviour
{
    [SerializeField]
    GameObject Parent_Tutorial;
    [SerializeField]
    GameObject Parent_Standard;
    [SerializeField]
    GameObject Parent_Advanced;

    STAGE_TYPE showType;
    internal STAGE_TYPE Type { get { return showType; } set { showType = value; } }

    void Start()
    {
        //ステート変更
        showType = SelectedData.Stage.Type;
    }

    void Update()
    {
        switch (showType)
        {
            case STAGE_TYPE.TUTORIAL:
                Parent_Tutorial.SetActive(true);
                Parent_Standard.SetActive(false);
                Parent_Advanced.SetActive(false);
                break;

            case STAGE_TYPE.STANDARD:
                Parent_Tutorial.SetActive(false);
                Parent_Standard.SetActive(true);
                Parent_Advanced.SetActive(false);
                break;

            case STAGE_TYPE.ADVANCED:
                Parent_Tutorial.SetActive(false);
                Parent_Standard.SetActive(false);
                Parent_Advanced.SetActive(true);
                break;

            // Any other type, such as NONE, leaves the containers as they were.
            default:
                break;
        }
    }
}
