using UnityEngine;

/// <summary>
/// This component has no behaviour; it can be attached without effect.
/// </summary>
public class GameSE_Enemy : MonoBehaviour
{
   

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
