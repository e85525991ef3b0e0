/*
 * Holds the current map used by the loaders and by touch handling; Reset_Map rebuilds it from
 * SelectedData.map.
 */
using UnityEngine;

public class MainGameData : MonoBehaviour
{
    internal MAP.Map MAP;

    /// <summary>
    /// 保存しているマップをやり直す
    /// </summary>
    internal void Reset_Map()
    {
        MAP = new MAP.Map(SelectedData.map);
    }
}
