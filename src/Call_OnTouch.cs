/*
 * Forwards a touch on this object to the OnTouchedAction found on the GameController-tagged
 * object, but only while the game is not paused.
 */
using UnityEngine;

public class Call_OnTouch : MonoBehaviour
{
    private OnTouchedAction OTA;
    void Start()
    {
        GameObject Game = GameObject.FindGameObjectWithTag("GameController");

        if (null != Game)
            OTA = Game.GetComponent<OnTouchedAction>();
    }

    public void CallOnTouch()
    {
        if (!Pause.IsPaused())
            OTA.OnTouchedObject(this.gameObject);
    }
}
