/*
 * Base class for timer readouts: formats a time into the Text and sets flags on a ChangeColor_Text
 * once the time reaches a threshold. SetHighlight and SetGradation follow one rule: a negative
 * threshold leaves the flag unchanged and returns false; otherwise the flag becomes time <=
 * threshold, and that result is returned. Subclasses call these whenever their value changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

/// <summary>
/// 制限時間の管理
/// </summary>
public class TimerDisplay : MonoBehaviour {

    // 色付けクラス
    [SerializeField]
    private ChangeColor_Text ColorChanger;
    public ChangeColor_Text colorChanger { get { return ColorChanger; } }

    // テキストオブジェクト
    [SerializeField]
    private Text DisplayText;
    public Text displayText { get { return DisplayText; } }

    // FSM更新
	public bool SetHighlight(float time,float HighlightTime){
        // For example, with threshold 5 a time of 3 sets the flag and returns true, and a time of
        // 7 clears it.
        if (0f > HighlightTime)
        {
            return false;
        }

        if (HighlightTime >= time)
        {
            ColorChanger.isHighlight = true;
            return true;
        }

        ColorChanger.isHighlight = false;
        return false;
    }

    // FSM更新
    public bool SetGradation(float time, float HighlightTime)
    {
        if (0f > HighlightTime)
        {
            return false;
        }

        if (HighlightTime >= time)
        {
            ColorChanger.activeGradation = true;
            return true;
        }

        ColorChanger.activeGradation = false;
        return false;
    }

    // テキストの更新
    public void UpdateString(float nowTime, bool Ceiling = false)
    {

        string Numbers = string.Empty;

        // Ceiling rounds up to a whole number, so 2.1 shows 3; otherwise one decimal is shown, so
        // 2.14 shows 2.1.
        if (Ceiling)
        {
            Numbers = ((int)Mathf.Ceil(nowTime)).ToString();

            // テキストが同じであれば、変更しない
            if (displayText.text.Equals(Numbers))
            {
                return;
            }
        }
        else
        {
            Numbers = nowTime.ToString("0.0");

            // テキストが同じであれば、変更しない
            if (displayText.text.Equals(Numbers))
            {
                return;
            }
        }

        var stb = new StringBuilder();
        stb.Append(Numbers);

        displayText.text = stb.ToString();
    }
}
