/*
 * Drives a UI Image's color from the inherited isHighlight flag, the isFocus flag and the
 * focusPriority switch. Start applies ResultColor and calls Change_Color with isHighlight.
 * UpdateAction then runs once per frame, copying ResultColor onto the image and starting a new
 * Change_ColorAsync coroutine toward whichever color the flags select.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// image型の変化を行うクラス
/// </summary>
public class ChangeColor_OnFocus : ChangeColor {
    // image
    [SerializeField]
    private Image image;

    // Focusで適用される色
    [SerializeField]
    private Color focusColor;
    public Color FocusColor { get { return focusColor; } }

    /// <summary>
    /// When true, focus takes precedence over highlighting in UpdateAction.
    /// </summary>
    [SerializeField]
    internal bool focusPriority = false;

    public bool isfocused = false;

    public bool isFocus { get { return isfocused; }
        set {
            if (value != isfocused)
            {
                isfocused = value;
            }
        }
    }

    private void Start(){
		image.color = ResultColor;
        Change_Color(isHighlight);
        StartCoroutine(UpdateAction());
    }

    /// <summary>
    /// 優先を判定
    /// </summary>
    private IEnumerator UpdateAction(){
        while (true)
        {
            if (ResultColor != image.color)
            {
                image.color = ResultColor;
            }

            // With priority, a focused image goes to FocusColor and otherwise the bool overload
            // decides from isHighlight. Without priority, focus counts only while highlighted, so
            // isHighlight false with isFocus true still gives DefaultColor.
            if (focusPriority)
            {
                if (isFocus)
                {
                    StartCoroutine(Change_ColorAsync(FocusColor));
                }
                else {
                    StartCoroutine(Change_ColorAsync(isHighlight));
                }
            }
            else {
                if (!isHighlight)
                {
                    StartCoroutine(Change_ColorAsync(DefaultColor));
                }
                else if(isFocus)
                {
                    StartCoroutine(Change_ColorAsync(FocusColor));
                }
                else {
                    StartCoroutine(Change_ColorAsync(HighlightColor));
                }
            }
            yield return null;
        }
    }
}
