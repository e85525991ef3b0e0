/*
 * Five size choices: FULL, two icon sizes, WIDE and LARGE.
 */
using UnityEngine;
using UnityEngine.UI;

// 画像の表示サイズの選択型
public enum ImageScale
{
	FULL,
	ICON_LARGE,
	ICON_SMALL,
    WIDE,
    LARGE,
};
