/*
 * Copies the inherited ResultColor onto a UI Image at Start and then in every Update when the two
 * differ, while the inherited Change_Color_Gradating_OnRunTime coroutine runs after Initialize.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// image型の変化を行うクラス
/// </summary>
public class ChangeColor_Gradation : ChangeColor {
    // image
    [SerializeField]
    private Image image;
    public Image Images { get { return image; } }

    private void Start(){
		image.color = ResultColor;
        Initialize();
        StartCoroutine(Change_Color_Gradating_OnRunTime());
    }

    /// <summary>
    /// リザルトカラーとイメージの色の差分を取る
    /// </summary>
    private void Update(){
        if (ResultColor != image.color)
        {
            image.color = ResultColor;
        }
    }
}
