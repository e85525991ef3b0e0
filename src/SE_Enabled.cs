using UnityEngine;

public class SE_Enabled : SEObject
{

	// Use this for initialization
	void Start ()
    {
        // Start runs after the first OnEnable, so Find must run here first. The first OnEnable
        // call finds seManager null and plays nothing.
        Find();
        play();
	}

    void OnEnable()
    {
        play();
    }
}
