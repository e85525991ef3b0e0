/*
 * Keeps a current color value, nowColor (exposed as ResultColor), and moves it toward the
 * highlight or the default color, either at once or by a linear fade over duration seconds.
 * Nothing here applies the value to a renderer; the value is only exposed through ResultColor.
 * Callers can pick a target directly through Change_Color or Change_ColorAsync. They can also
 * start one of the endless OnRunTime coroutines, which re-read isHighlight and activeGradation on
 * every pass. Initialize sets the starting color to match the highlight flag; until it runs,
 * nowColor is the default Color value that fades start from.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ChangeColor : MonoBehaviour
{
    /// <summary>
    /// ハイライトされたオブジェクトが取るべき色
    /// </summary>
    [SerializeField]
    Color highlightColor;
    /// <summary>
    /// 通常のオブジェクトの色
    /// </summary>
    [SerializeField]
    Color defaultColor;

    /// <summary>
    /// Chooses which color Initialize and the OnRunTime loops target; Toggle flips it.
    /// </summary>
    [SerializeField]
    bool isHighlightOn;
    /// <summary>
    /// When false, color changes are instant, and a fade already running stops on its next frame,
    /// leaving nowColor partway.
    /// </summary>
    [SerializeField]
    bool isActiveGradation;

    /// <summary>
    /// Fade length in seconds. A value of zero or less skips the fade loop, so the color snaps
    /// straight to the target.
    /// </summary>
    [SerializeField]
    float duration;

    #region プロパティ
    public Color HighlightColor { get { return this.highlightColor; } }
    public Color DefaultColor { get { return this.defaultColor; } }
    Color nowColor;
    public Color ResultColor { get { return this.nowColor; } }

    public bool isHighlight { get { return this.isHighlightOn; } set { if (value != this.isHighlightOn) this.isHighlightOn = value; } }
    public bool activeGradation { get { return this.isActiveGradation; } set { if (value != this.isActiveGradation) this.isActiveGradation = value; } }
    #endregion

    /// <summary>
    /// Sets nowColor directly with no fade; later fades start from whatever nowColor holds, so this
    /// fixes their starting point.
    /// </summary>
    public void Initialize()
    {
        if (isHighlight)
        {
            nowColor = highlightColor;
        }
        else
        {
            nowColor = defaultColor;
        }
    }


    /// <summary>
    /// フラグを切り替える
    /// </summary>
    public void Toggle()
    {
        isHighlight = !isHighlight;
    }

    /// <summary>
    /// Only the exact keys "default" and "highlight" are recognized, and any other name is ignored.
    /// nowColor is left unchanged, so a new color appears only on the next change toward it.
    /// </summary>
    public void ColorAssign(string name , Color col)
    {
        if("default" == name)
        {
            defaultColor = col;
        }
        else if("highlight" == name)
        {
            highlightColor = col;
        }
    }

    /// <summary>
    /// 指定のフラグのタイプに置いて、色を切り替える
    /// </summary>
    public void Change_Color(bool value)
    {
        Color temp;
        if (value)
        {
            //ハイライトB
            temp = highlightColor;
        }
        else
        {
            //デフォルトの色
            temp = defaultColor;
        }

        // Each call starts a new coroutine without stopping earlier ones, so overlapping fades
        // each add their own step to nowColor in the same frame.
        if(activeGradation)
        {
            StartCoroutine(ChangeColorGradation(temp, duration));
        }
        else
        {
            StartCoroutine(ChangeColorFlat(temp));
        }

    }

    /// <summary>
    /// 指定フラグに置いて、色を切り替える
    /// </summary>
    public void Change_Color(Color col)
    {
        if (activeGradation)
        {
            StartCoroutine(ChangeColorGradation(col, duration));
        }
        else
        {
            StartCoroutine(ChangeColorFlat(col));
        }
    }

    #region 指定フラグを外部参照で切り替える
    /// <summary>
    /// 指定のフラグのタイプに置いて、色を切り替える
    /// </summary>
    public IEnumerator Change_ColorAsync(bool value)
    {
        Color temp;
        if (value)
        {
            //ハイライトB
            temp = highlightColor;
        }
        else
        {
            //デフォルトの色
            temp = defaultColor;
        }

        // Yielding the started coroutine lets a caller wait until the fade or snap has finished.
        if (activeGradation)
        {
            yield return StartCoroutine(ChangeColorGradation(temp, duration));
        }
        else
        {
            yield return StartCoroutine(ChangeColorFlat(temp));
        }

    }

    /// <summary>
    /// 指定フラグに置いて、色を切り替える
    /// </summary>
    public IEnumerator Change_ColorAsync(Color col)
    {
        if (activeGradation)
        {
            yield return StartCoroutine(ChangeColorGradation(col, duration));
        }
        else
        {
            yield return StartCoroutine(ChangeColorFlat(col));
        }
    }
    #endregion

    #region フラグをゲームオブジェクト内部で参照して切り替える
    /// <summary>
    /// 自動的に切り替える
    /// </summary>
    public IEnumerator Change_Color_Gradating_OnRunTime()
    {
        // Loops until the coroutine is stopped. With gradation on, it cycles highlight then
        // default regardless of isHighlight; with it off, it snaps to the color isHighlight
        // selects. The trailing yield guarantees at least one frame per pass.
        while (true)
        {
            if (activeGradation)
            {
                yield return StartCoroutine(Gradation());
            }
            else
            {
                if (isHighlight)
                {
                    yield return StartCoroutine(ChangeColorFlat(highlightColor));
                }
                else
                {
                    yield return StartCoroutine(ChangeColorFlat(defaultColor));
                }
            }
            yield return null;
        }

    }

    /// <summary>
    /// 自動的に切り替える
    /// </summary>
    public IEnumerator Change_Color_Flag_OnRunTime()
    {
        // With gradation on, each pass fades toward the single color isHighlight picks. Once that
        // color is reached, later passes have zero difference and simply hold it for duration
        // seconds each.
        while (true)
        {
            if (activeGradation)
            {
                if (isHighlight)
                {
                    yield return StartCoroutine(ChangeColorGradation(highlightColor, duration));
                }
                else
                {
                    yield return StartCoroutine(ChangeColorGradation(defaultColor, duration));
                }
            }
            else
            {
                if (isHighlight)
                {
                    //ハイライトB
                    yield return StartCoroutine(ChangeColorFlat(highlightColor));
                }
                else
                {
                    //デフォルトの色
                    yield return StartCoroutine(ChangeColorFlat(defaultColor));
                }
            }

            yield return null;
        }

    }

    /// <summary>
    /// ハイライト色に変わり、次にデフォルト色に変わる
    /// </summary>
    IEnumerator Gradation()
    {
        //highlight color
        yield return StartCoroutine(ChangeColorGradation(highlightColor, duration));
        yield return StartCoroutine(ChangeColorGradation(defaultColor, duration));
    }
    #endregion

    /// <summary>
    /// イージングで色を滑らかに変更する
    /// </summary>
    IEnumerator ChangeColorGradation(Color color, float duration)
    {
        // diff is fixed when the fade starts, so each frame adds the same share of it. For
        // example, black to white over 2 s at 0.5 s per frame adds 0.25 per channel each frame.
        // The summed real deltaTime values can overshoot or fall short, which the final assignment
        // corrects.
        Color diff = color - nowColor;
        float elapsedTime = 0;
        while (elapsedTime < duration)
        {
            //可変対応
            if (!activeGradation)
            {
                // Leaving here skips the final snap, so nowColor stays between the old color and
                // the target.
                yield break;
            }
            nowColor += diff * (Time.deltaTime / duration);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Snap exactly to the target to remove drift from the summed frame steps.
        if (color != nowColor)
        {
            nowColor = color;
        }

        yield break;
    }

    /// <summary>
    /// 色を合わせる 瞬時
    /// </summary>
    IEnumerator ChangeColorFlat(Color color)
    {
        // Never waits a frame, so yielding this costs no time, unlike the fade.
        if (color != nowColor)
        {
            nowColor = color;
        }

        yield break;
    }
}
