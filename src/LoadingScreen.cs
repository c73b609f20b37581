/*
 * Loads build-index scene 1 asynchronously on start, mirroring its progress each frame onto this
 * GameObject's slider and the percentage text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class LoadingScreen : MonoBehaviour
{
    public TextMeshProUGUI progressText;
    private Slider slider;
    public float progress;

    // Start is called before the first frame update
    void Start()
    {
        slider = gameObject.GetComponent<Slider>();
        StartCoroutine("LoadingGameScene");

    }

    // Async load game
    IEnumerator LoadingGameScene()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(1);

        while (!asyncLoad.isDone)
        {
            // Loading progress reaches 0.9 before scene activation, so dividing by 0.9 rescales it
            // to 0–1; 0.45 becomes 0.5, shown as 50%.
            progress = Mathf.Clamp01(asyncLoad.progress / 0.9f);
            slider.value = progress;
            progressText.text = (progress * 100).ToString() + "%";
            Debug.Log(progress);
            yield return null;

        }
    }
}
