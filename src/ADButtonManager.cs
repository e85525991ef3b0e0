/*
 * Shows the assigned button only while RewardVideoManager reports a loaded video.
 */
using UnityEngine;

public class ADButtonManager : MonoBehaviour
{
    [SerializeField]
    GameObject button;

    public void ShowButton()
    {
        button.SetActive(RewardVideoManager.IsLoaded());
    }
}
