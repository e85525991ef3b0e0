/*
 * Copies the inherited ResultColor onto a UI Image at Start and then once per frame in the
 * UpdateAction coroutine. The inherited Change_Color_Flag_OnRunTime coroutine is started after
 * Initialize.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// image型の変化を行うクラス
/// </summary>
public class ChangeColor_Image : ChangeColor {
    // image
    [SerializeField]
    private Image image;
    public Image Images { get { return image; } }

    private void Start(){
		image.color = ResultColor;
        Initialize();
        StartCoroutine(Change_Color_Flag_OnRunTime());
        StartCoroutine(UpdateAction());
    }

    /// <summary>
    /// 通常更新
    /// </summary>
	private IEnumerator UpdateAction(){
        // Loops for the life of the object; yield return null resumes it once per frame.
        while (true)
        {
            if (ResultColor != image.color)
            {
                image.color = ResultColor;
            }
            yield return null;
        }
    }
}
