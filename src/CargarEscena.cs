/*
 * Loads a scene asynchronously while showing a loading screen whose slider follows the load
 * progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CargarEscena : MonoBehaviour {

	public GameObject loadingScreen;
	public Slider slider;

	public void Cargar(string escena) {
		StartCoroutine(LoadAsynchronously(escena));
		loadingScreen.SetActive(true);
	}

	IEnumerator LoadAsynchronously (string escena) {

		AsyncOperation operation = SceneManager.LoadSceneAsync(escena);

		while (!operation.isDone) {

			// Unity reports progress up to 0.9 before the scene activates, so dividing by 0.9 maps
			// that range to 0..1; e.g. 0.45 becomes 0.5.
			float progress = Mathf.Clamp01(operation.progress / .9f);
			slider.value = progress;
			yield return null;
		}

	}
}
