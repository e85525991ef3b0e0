/*
 * Draws the marker selected by the public type field onto a UI Image each frame. TARGET, BED and
 * ATTACHABLEWALL get their sprite tinted with the ResultColor of the matching mapColor entry, and
 * TRAP gets the DOWN sprite in opaque white. Any other value, including ENTER and NONE, clears the
 * sprite and uses transparent black. GuideText writes type from outside.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapColor_UI : MonoBehaviour
{
    [SerializeField]
    private MapColor mapColor;

    [SerializeField]
    private Sprite TARGET;

    [SerializeField]
    private Sprite BED;

    [SerializeField]
    private Sprite WALL;

    [SerializeField]
    private Sprite DOWN;

    public POINT_TYPE type = POINT_TYPE.NONE;

    [SerializeField]
    private Image image;


    // Use this for initialization
    void Start()
    {
        // Start resets any value set in the Inspector, so nothing is drawn until another script
        // writes type.
        type = POINT_TYPE.NONE;
    }

    // Update is called once per frame
    void Update()
    {
        switch(type)
        {
                case POINT_TYPE.TARGET:
                {
                    image.sprite = TARGET;
                    image.color = mapColor.col_target.ResultColor;
                }
                break;

                case POINT_TYPE.BED:
                {
                    image.sprite = BED;
                    image.color = mapColor.col_bed.ResultColor;
                }
                break;

                case POINT_TYPE.ATTACHABLEWALL:
                {
                    image.sprite = WALL;
                    image.color = mapColor.col_wall.ResultColor;
                }
                break;

                case POINT_TYPE.TRAP:
                {
                    image.sprite = DOWN;
                    image.color = new Color(1f,1f,1f,1f);
                }
                break;

                default: 
                {
                    image.sprite = null;
                    image.color = new Color(0f, 0f, 0f, 0f);
                }
                    break;
        }

    }
}
