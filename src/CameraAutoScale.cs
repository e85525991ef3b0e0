/*
 * Fits the camera's viewport once to a 16:9 ratio multiplied by Scale, then removes this
 * component.
 */
using UnityEngine;

public class CameraAutoScale : MonoBehaviour
{
    [SerializeField]
    private float Scale;
    public void Set()
    {
        Camera TargetCamera = gameObject.GetComponent<Camera>();
        float targetAspect = 16.0f / 9.0f;
        // This is height over width, compared against 16/9. A 1920x1080 screen gives 0.5625, so
        // inset is about 0.316 and the viewport becomes a centred strip that narrow. A 1080x1920
        // screen takes the other branch with inset 1.
        float windowaspect = (float)Screen.height / (float)Screen.width;

        if (targetAspect > windowaspect)
        {
            float inset = windowaspect / targetAspect;
            TargetCamera.rect = new Rect((1.0f - inset) * 0.5f * Scale, 0, inset *Scale, 1.0f* Scale);
        }
        else
        {
            float inset = targetAspect / windowaspect;
            TargetCamera.rect = new Rect(0, (1.0f - inset) * 0.5f * Scale, 1.0f * Scale, inset * Scale);
        }
        // Only this component is removed and the rect stays on the camera, but Set cannot be
        // called a second time.
        Destroy(this);
    }
}
