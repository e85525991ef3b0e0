/*
 * Sets the slider to value / denom, treating a zero denom as 1; for example, 3 and 12 give 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 制限時間の管理
/// </summary>
public class TimerSlide : MonoBehaviour {

    // スライダーオブジェクト
    [SerializeField]
    private Slider slideobj;
    public Slider slider { get { return slideobj; } }

    public void UpdateValue(float value, float denom){

        if (denom == 0f)
        {
            denom = 1;
        }

        slider.value = value / denom;
    }
}
