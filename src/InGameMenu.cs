/*
 * Opens a pause menu when Escape is pressed. It saves through AutoSave, frees the cursor, mutes
 * audio and sets Time.timeScale to 0. Resume reverses these steps and restores the time scale
 * cached in Start. Quit restores the time scale and loads MainMenu through the loading panel.
 * IsOpen is static, so other scripts can read whether the menu is showing.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UltimateSurvival;

public class InGameMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject panelMenu;
    [SerializeField]
    private Button buttonResume;
    [SerializeField]
    private Button buttonQuit;

    [SerializeField]
    private LoadingController panelLoading;

    private AutoSave autoSave;

    private AudioManager audioManager;
    /// <summary>
    /// Holds Time.timeScale as it was at Start. Resume and Quit both return to this value.
    /// </summary>
    private float timeScale;

    public static bool IsOpen { get; private set; }

    private void Start()
    {
        autoSave = FindObjectOfType<AutoSave>();
        audioManager = FindObjectOfType<AudioManager>();

        timeScale = Time.timeScale;
        panelLoading.gameObject.SetActive(false);
        panelMenu.SetActive(false);
        buttonResume.onClick.AddListener(OnResume);
        buttonQuit.onClick.AddListener(OnQuit);
        IsOpen = false;
    }

    private void Update()
    {
        // The check for a time scale above 0 blocks reopening while the menu is already open,
        // because opening sets the scale to 0. The check on InventoryController blocks opening
        // while the inventory is open.
        if (Input.GetKeyDown(KeyCode.Escape) && MonoSingleton<InventoryController>.Instance.IsClosed && Time.timeScale > 0)
        {
            IsOpen = true;
            // Saving happens before the time scale drops to 0.
            autoSave.Save();
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            panelMenu.SetActive(true);
            audioManager.Mute(true);
            Time.timeScale = 0f;
        }
    }

    private void OnResume()
    {
        IsOpen = false;
        panelMenu.SetActive(false);
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        audioManager.Mute(false);
        Time.timeScale = timeScale;
    }

    private void OnQuit() 
    {
        // Time.timeScale is global and survives scene loads, so it is restored before leaving.
        // Otherwise the next scene would start frozen.
        Time.timeScale = timeScale;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        panelLoading.gameObject.SetActive(true);
        panelLoading.LoadScene("MainMenu");
    }
}
