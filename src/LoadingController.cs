/*
 * Loads a scene asynchronously and fills an Image with the load progress each frame until the load
 * finishes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingController : MonoBehaviour
{
    [SerializeField]
    private Image imageProgress;

    public void LoadScene(string scene)
    {
        // The coroutine runs on this component, so its GameObject must be active first. Callers
        // activate it before calling this method.
        StartCoroutine(LoadSceneAsc(scene));
    }

    IEnumerator LoadSceneAsc(string scene)
    {
        AsyncOperation asc = SceneManager.LoadSceneAsync(scene);

        while(!asc.isDone)
        {
            // The 0.05 offset means the bar shows 0.05 at progress 0 and 0.95 at progress 0.9.
            imageProgress.fillAmount = asc.progress + 0.05f;
            yield return null;
        }
    }
}
