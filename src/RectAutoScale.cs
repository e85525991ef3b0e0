/*
 * Keeps this RectTransform's sizeDelta at the parent field's sizeDelta times size, at Start and
 * every frame; for example, 200x100 with size 0.5 gives 100x50.
 */
using UnityEngine;

// ヘッダーのレクト
public class RectAutoScale : MonoBehaviour
{
    [SerializeField]
    private RectTransform parent;

    [SerializeField]
    private float size = 1f;

    private void Start()
    {
        GetComponent<RectTransform>().sizeDelta = parent.sizeDelta * size;
    }

    private void Update()
    {
        GetComponent<RectTransform>().sizeDelta = parent.sizeDelta * size;
    }
}
