/*
 * Waits a set number of whole seconds, or until Cancel is pressed, then shows the loading panel
 * and asks it to load the next scene, once.
 */
using System;
using UnityEngine;

namespace Core
{
    public class CompanyLogoController : MonoBehaviour
    {
        [SerializeField]
        private LoadingController loadingPanel;
        [SerializeField]
        private string nextScene = "MainMenu";
        [Tooltip("Time in seconds")]
        [Range(0, 10)]
        [SerializeField]
        private int waitTime = 5;

        private float finalTime;
        private bool isLoading;

        void Start()
        {
            try
            {
                isLoading = false;
                // Example: with Start at 2.5 s and waitTime 5, the load fires on the first frame
                // at or after 7.5 s.
                finalTime = UnityEngine.Time.time + waitTime;
            }
            catch (Exception e)
            {
                LogManager.AddError(e);
            }
        }

        void Update()
        {
            try
            {
                if (!isLoading)
                {
                    if (UnityEngine.Time.time >= finalTime || Input.GetButtonDown("Cancel"))
                    {
                        loadingPanel.gameObject.SetActive(true);
                        loadingPanel.LoadScene(nextScene);
                        // This is set after the calls, so if LoadScene throws, the error is logged
                        // and the next frame tries again.
                        isLoading = true;
                    }
                }
            }
            catch (Exception e)
            {
                LogManager.AddError(e);
            }
        }
    }
}
