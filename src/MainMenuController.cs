/*
 * Wires the main menu buttons. Play shows the loading panel and loads the "Casual" scene, Options
 * shows the options panel, and Exit quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    [SerializeField]
    private Button buttonPlay;
    [SerializeField]
    private Button buttonOptions;
    [SerializeField]
    private Button buttonExit;

    [SerializeField]
    private GameObject panelOptions;

    [SerializeField]
    private LoadingController loadingController;

    private void Start()
    {
        buttonPlay.onClick.AddListener(OnPlayClick);
        buttonOptions.onClick.AddListener(OnOptionsClick);
        buttonExit.onClick.AddListener(OnExitClick);
    }

    private void OnPlayClick()
    {
        // Activated before LoadScene because the coroutine cannot start on an inactive object.
        loadingController.gameObject.SetActive(true);
        loadingController.LoadScene("Casual");
    }

    private void OnOptionsClick()
    {
        panelOptions.SetActive(true);
    }

    private void OnExitClick()
    {
        // Application.Quit has no effect inside the Unity editor.
        Application.Quit();
    }
}
