/*
 * Shows a status overlay on a second renderer: the search texture in SEARCH, the trap texture in
 * TRAP and no texture otherwise, and writes the material only when the texture changes.
 */
using UnityEngine;

public class EnemyAnimation_Sub : MonoBehaviour 
{
    [SerializeField] EnemyDataObject enemy;
    [SerializeField] Texture2D texture_SEARCH;
    [SerializeField] Texture2D texture_TRAP;
    [SerializeField] Renderer objectRenderer;

    Texture2D tex;

	// Use this for initialization
	void Start ()
    {
        objectRenderer.material.mainTexture = null;
        tex = null;
	}
	
	// Update is called once per frame
	void Update() {
		if(enemy.aiStatus == EnemyDataObject.AI_STATUS.SEARCH)
        {
            tex = texture_SEARCH;
        }
        else if (enemy.aiStatus == EnemyDataObject.AI_STATUS.TRAP)
        {
            tex = texture_TRAP;
        }
        else
        {
            tex = null;
        }

        if (objectRenderer.material.mainTexture != tex)
        {
            objectRenderer.material.mainTexture = tex;
        }
	}
}
