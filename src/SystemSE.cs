/*
 * Plays interface sounds from one AudioSource and persists across scenes as a single instance. The
 * first SystemSE with DontDestroyEnabled survives scene loads, and any later one destroys its own
 * GameObject.
 */
using UnityEngine;

public class SystemSE : MonoBehaviour
{
    // 再生するSEの種類
    public enum SE_TYPE
    {
        /// <summary>
        /// Member order differs from the clip fields below. The switch, not the order, ties each
        /// value to its clip. Unity stores the chosen number in SEObject.type, so reordering the
        /// members changes existing settings.
        /// </summary>
        TAPPED_LARGE=0,
        REVERSE,
        TAPPED_SMALL,

        SUCCESS,
        ERROR,

        INTRO_LARGE,
        FAILURE,
        INTRO_SMALL
    }

    // 大きいクリック音
    [SerializeField]
    AudioClip TAPPED_LARGE;

    // 小さいクリック音
    [SerializeField]
    AudioClip TAPPED_SMALL;

    // ONOFF切り替え
    [SerializeField]
    AudioClip REVERSE;

    // 成功
    [SerializeField]
    AudioClip SUCCESS;
    // 失敗
    [SerializeField]
    AudioClip FAILURE;

    // エラー
    [SerializeField]
    AudioClip ERROR;

    // 画面遷移・大
    [SerializeField]
    AudioClip INTRO_LARGE;

    // 画面遷移・小
    [SerializeField]
    AudioClip INTRO_SMALL;

    [SerializeField]
    AudioSource source;

	public bool DontDestroyEnabled = true;

    /// <summary>
    /// Static and never reset, so it stays set for the whole run.
    /// </summary>
    static bool isLoaded = false;

    void Start()
    {
		
		
		if(DontDestroyEnabled)
        {
            if(isLoaded == false)
            {
                DontDestroyOnLoad(this);
                isLoaded = true;
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
    }

    // 効果音を鳴らす関数
    public void Play(SE_TYPE type) {

        switch (type)
        {
            case SE_TYPE.REVERSE:
                // The two tap sounds and REVERSE replace the source's own clip and restart it, so
                // a quick repeat cuts off the previous one.
                source.clip = REVERSE;
                source.Play();
            break;

            case SE_TYPE.TAPPED_LARGE:
                source.clip = TAPPED_LARGE;
                source.Play();
            break;

            case SE_TYPE.TAPPED_SMALL:
                source.clip = TAPPED_SMALL;
                source.Play();
            break;

            case SE_TYPE.SUCCESS:
                // PlayOneShot leaves the assigned clip alone, so these sounds can overlap each
                // other and the tap sounds.
                source.PlayOneShot(SUCCESS);
                break;
            case SE_TYPE.ERROR:
                source.PlayOneShot(ERROR);
                break;
            case SE_TYPE.INTRO_LARGE:
                source.PlayOneShot(INTRO_LARGE);
                break;
            case SE_TYPE.INTRO_SMALL:
                source.PlayOneShot(INTRO_SMALL);
                break;
            case SE_TYPE.FAILURE:
                source.PlayOneShot(FAILURE);
                break;


        }

    }

}
