/*
 * Shows a result dialog while the phase is END and hides it in any other phase, checking once per
 * frame in an endless coroutine started at Start.
 */
using UnityEngine;
using System.Collections;

public class ShowGameResult : MonoBehaviour {

    [SerializeField]
    private GameObject DialogObject;
    [SerializeField]
    private GameObject Failure;
    [SerializeField]
    private GameObject Success;

	// Use this for initialization
	void Start () {
        Hide();

        StartCoroutine(updateAction());
	}

    private IEnumerator updateAction() {

        while (true) {

            // Nothing is checked until game data has loaded, so the dialog stays hidden while
            // loading.
            while (!GameLoad.LoadedGameData)
                yield return null;

            if (GameSystemController.phase == Phase.END) {
                Show(GameSystemController.isGameOver);
            } else {
                Hide();
            }

            yield return null;

        }
    }


    public void Hide() {
        if (DialogObject.activeInHierarchy) {
            DialogObject.SetActive(false);
        }
    }

    public void Show(bool isGameOver) {
        if (!DialogObject.activeInHierarchy) {
            DialogObject.SetActive(true);
        }

        // Exactly one of Success and Failure is active, chosen by isGameOver.
        Success.SetActive(!isGameOver);
        Failure.SetActive(isGameOver);
    }
}
