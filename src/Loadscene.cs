/*
 * Loads the next scene in build order in the background as soon as this object starts. While it
 * loads, the slider shows the load progress once per frame until the load is done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class Loadscene : MonoBehaviour
{
    public Slider slider;
    public GameObject screen;

    private void Start()
    {
        StartCoroutine(loading());
    }

    IEnumerator loading()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);

        while (!operation.isDone)
        {
            slider.value = operation.progress;
            // Waiting one frame per pass lets the slider redraw while the load keeps running.
            yield return null;
        }
    }

}
