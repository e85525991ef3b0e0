/*
 * Keeps one background-music object alive across scene loads. The first instance with
 * DontDestroyEnabled persists, and later ones destroy their GameObject.
 */
using UnityEngine;

public class MusicPlay : MonoBehaviour
{
    [SerializeField]
    AudioClip BGM;

    [SerializeField]
    AudioSource source;

	/// <summary>
	/// When false, the instance neither persists nor is destroyed.
	/// </summary>
	public bool DontDestroyEnabled = true;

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
}
