/*
 * Plays one game sound effect per SE_TYPE value on a shared AudioSource, each case mapped to the
 * clip field of the same name. Every case uses PlayOneShot, so a new sound overlaps any sound
 * still playing instead of cutting it off.
 */
using UnityEngine;

public class GameSE_Item : MonoBehaviour
{
    /// <summary>
    /// The explicit 0 on the first member makes the rest 1 to 7 in order. Unity stores enum fields
    /// such as SEObject_Game.type as these numbers, so reordering the members changes what existing
    /// settings play.
    /// </summary>
    public enum SE_TYPE
    {
		LOCATED			=0,
		SET_ITEM		,
		SET_WALL		,
	    DESTROYED		,
        RECOVERED		,
        TICK			,
		BEGIN			,
        CHEAT			
    }

    // 設置時アイテムブロックから離れる時
    [SerializeField]
    AudioClip LOCATED;

    // 設置アイテムブロック
    [SerializeField]
    AudioClip SET_ITEM;

    // 設置壁ブロック
    [SerializeField]
    AudioClip SET_WALL;

    // 破壊 WallItem
    [SerializeField]
    AudioClip DESTROYED;

    // 復活　WallItem
    [SerializeField]
    AudioClip RECOVERED;

    // 足音　Direct
    [SerializeField]
    AudioClip TICK;

    // スタート時の始まる時
    [SerializeField]
    AudioClip BEGIN;

    [SerializeField]
    AudioClip CHEAT;


    [SerializeField]
    AudioSource source;

    public void Play(SE_TYPE type)
    {
        // A value outside the listed members matches no case and plays nothing.
        switch (type)
        {
		case SE_TYPE.LOCATED:
			source.PlayOneShot(LOCATED);
			break;

		case SE_TYPE.SET_ITEM:
			source.PlayOneShot(SET_ITEM);
			break;

		case SE_TYPE.SET_WALL:
			source.PlayOneShot(SET_WALL);
			break;

        case SE_TYPE.DESTROYED:
            source.PlayOneShot(DESTROYED);
            break;

        case SE_TYPE.RECOVERED:
            source.PlayOneShot(RECOVERED);
            break;

        case SE_TYPE.TICK:
            source.PlayOneShot(TICK);
            break;

        case SE_TYPE.BEGIN:
            source.PlayOneShot(BEGIN);
            break;

        case SE_TYPE.CHEAT:
            source.PlayOneShot(CHEAT);
            break;
        }
    }
}
