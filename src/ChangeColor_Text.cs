/*
 * Keeps a UI Text's color equal to the inherited ResultColor: Start applies it, calls Initialize
 * and Change_Color(false), then UpdateAction copies ResultColor to the text each frame when they
 * differ.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ChangeColor_Text : ChangeColor {
    
    // Text
    [SerializeField]
    private Text text;

	private void Start(){
		text.color = ResultColor;
        Initialize();
        Change_Color(false);
        StartCoroutine(UpdateAction());
    }

    /// <summary>
    /// 通常更新
    /// </summary>
    private IEnumerator UpdateAction()
    {
        while (true)
        {
            if (ResultColor != text.color)
            {
                text.color = ResultColor;
            }  
            yield return null;
        }
    }
}
