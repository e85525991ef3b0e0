/*
 * Sets the material's alpha from whether the renderer's material has a main texture, checked at
 * Start and every frame. With a texture, Hide makes it opaque; without one, Show makes it fully
 * transparent. The RGB channels are kept.
 */
using UnityEngine;

public class HideImage_Material : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (null != GetComponent<Renderer>().material.mainTexture)
        {
            Hide();
        }
        else
        {
            Show();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (null != GetComponent<Renderer>().material.mainTexture)
        {
            Hide();
        }
        else
        {
            Show();
        }
    }

    public void Show(){
        Color col = GetComponent<Renderer>().material.color;
        // Alpha is written only when it differs from the target, so a material that already has
        // the target alpha is left alone.
        if(0 < col.a){
            GetComponent<Renderer>().material.color = new Color(col.r,col.g,col.b,0);
        }
    }

    public void Hide(){
        Color col = GetComponent<Renderer>().material.color;
        if (1 > col.a) {
            GetComponent<Renderer>().material.color = new Color(col.r, col.g, col.b, 1);
        }
    }
}
