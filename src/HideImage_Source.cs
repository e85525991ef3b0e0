/*
 * Shows a UI Image only while it has a sprite. Start records the Image's starting color. Each
 * frame, Show restores that color when a sprite is set, and Hide sets the alpha to zero when none
 * is.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideImage_Source : MonoBehaviour
{
    private Color mainColor;

    // Use this for initialization
    void Start()
    {
        // Captured once, so any later color change on the Image is overwritten by this color
        // whenever Show writes.
        mainColor = GetComponent<Image>().color;

        if (null != GetComponent<Image>().sprite)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (null != GetComponent<Image>().sprite)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    public void Hide()
    {
        Color col = GetComponent<Image>().color;
        if (0 < col.a)
        {
            GetComponent<Image>().color = new Color(col.r, col.g, col.b, 0);
        }
    }

    public void Show()
    {
        Color col = GetComponent<Image>().color;
        // If the starting color's alpha is below 1, this test stays true and the color is
        // rewritten every frame.
        if (1 > col.a)
        {
            GetComponent<Image>().color = mainColor;
        }
    }
}
