/*
 * Holds the version string that is also written into the log header, and on each enable shows it
 * in the assigned Text, with a bracketed prefix when the found manager reports SteamVersion.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Core
{
    public class VersionController : MonoBehaviour
    {
        public static string VERSION = "V.EA.0.0.0";

        [SerializeField]
        private Text textVersion;

        private void OnEnable()
        {
            try
            {
                if (textVersion != null)
                {
                    SteamManager sm = FindObjectOfType<SteamManager>();
                    textVersion.text = (sm.SteamVersion ? "[Steam]" : string.Empty) + VERSION;
                }
            }
            catch (Exception e)
            {
                LogManager.AddError(e);
            }
        }
    }
}
