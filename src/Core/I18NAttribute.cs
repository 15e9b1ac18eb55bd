/*
 * Sets a Text on this object or, failing that, on its children to the translated string for its
 * key, and refreshes it whenever the first I18N found in the scene changes language.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Core
{
    public class I18NAttribute : MonoBehaviour
    {
        private I18N i18n;
        private Text text;
        [SerializeField]
        private string key;

        void Start()
        {
            try
            {
                i18n = FindObjectOfType<I18N>();
                text = GetComponent<Text>();
                if (text == null)
                {
                    text = GetComponentInChildren<Text>();
                }

                // Needs that I18N's Start to have run, since its listener list is created there.
                i18n.AddOnChangeLanguageListener(ReloadLanguage);
                ReloadLanguage();
            }
            catch (Exception e)
            {
                LogManager.AddError(e);
            }
        }

        public void ReloadLanguage()
        {
            text.text = i18n.GetString(key);
        }
    }
}
