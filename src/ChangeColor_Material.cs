/*
 * Mirrors the inherited ResultColor onto the Renderer's material color once per frame through
 * UpdateAction, while the inherited gradation coroutine runs. Unlike the Image variants,
 * Initialize runs before the first color is applied.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChangeColor_Material : ChangeColor {

    /// <summary>
    /// レンダラ
    /// </summary>
    [SerializeField]
    private Renderer objectRenderer;

	private void Start(){
		Initialize();
        objectRenderer.material.color = ResultColor;

        StartCoroutine(Change_Color_Gradating_OnRunTime());
        StartCoroutine(UpdateAction());
    }

    /// <summary>
    /// 通常更新
    /// </summary>
    /// <returns></returns>
    private IEnumerator UpdateAction()
    {
        while (true)
        {
            // Reading Renderer.material gives this renderer its own material instance, so the
            // shared material asset is not changed.
            if (ResultColor != objectRenderer.material.color)
            {
                objectRenderer.material.color = ResultColor;
            }
            yield return null;
        }
    }
}
