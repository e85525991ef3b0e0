/*
 * Keeps a portrait 720x1280 view fitted to any screen by re-applying the orthographic size and
 * viewport every frame. AutoScale grows camSize for larger grids. Because the coroutine never
 * ends, a change made by AutoScale shows on the next frame.
 */
using UnityEngine;
using System.Collections;

public class StableAspect : MonoBehaviour
{
    private const int BaseSizeLength = 8;
    private Camera cam;

    [SerializeField]
    private float camSize=1.5f;
    private float width = 720.0f;
    private float height = 1280.0f;
    private float pixelPerUnit = 100;

    public float size{
        get{
            return camSize;
        }
    }
    private void Awake()
    {
        StartCoroutine(AutoScalling());
    }
    IEnumerator AutoScalling()
    {
        while (true)
        {
            // 画面のアスペクト比を取得
            float aspect = (float)Screen.height / (float)Screen.width;
            float bgAcpect = height / width;

            cam = this.GetComponent<Camera>();
            // With camSize 1.5 this is 1280 / 2 / 100 * 1.5 = 9.6.
            cam.orthographicSize = height / 2 / pixelPerUnit * camSize;

            if (bgAcpect > aspect)
            {
                float bgScale = height / Screen.height;
                float camWidth = width / (Screen.width * bgScale);
                // For a 1080x1440 screen, bgScale is 1280/1440 ≈ 0.889 and camWidth is 720/960 =
                // 0.75, giving a centred band that starts at x 0.125.
                cam.rect = new Rect((1f - camWidth) / 2f, 0f, camWidth, 1f);
                yield return null;
            }
            else
            {
                float bgScale = width / Screen.width;
                float camHeight = height / (Screen.height * bgScale);
                cam.rect = new Rect(0, (1f - camHeight) / 2f, 1f, camHeight);
                yield return null;
            }
        }
    }
    
     public void AutoScale(int x,int z)
    {
        float longestSide = Mathf.Max(x,z);

        if(0 < longestSide - BaseSizeLength){
            // This is additive: a 12 by 10 grid adds (12-8)/8*1.5 = 0.75, and a second call adds
            // it again.
            camSize += ((longestSide - BaseSizeLength) / BaseSizeLength)*1.5f; 
		}
    }
    
}
