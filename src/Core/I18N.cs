/*
 * Holds a fixed table of UI strings, each key mapping to one text per language, and returns the
 * text for the active language index, which is stored in the ConfigData component on the same
 * object. Setting that index notifies every registered listener in the order they were added. The
 * table and listener list are created in Start, so GetString and AddOnChangeLanguageListener fail
 * if called earlier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    public class I18N : MonoBehaviour
    {
        private Dictionary<string, string[]> languageList;
        private ConfigData configData;
        private List<Action> onChangeLanguageList;

        void Start()
        {
            try
            {
                configData = GetComponent<ConfigData>();
                onChangeLanguageList = new List<Action>();

                LoadLanguages();
            }
            catch (Exception e)
            {
                LogManager.AddError(e);
            }
        }

        /// <summary>
        /// The new index is stored before listeners run, so each one that calls GetString already
        /// reads the new language.
        /// </summary>
        public int ActiveLanguageIndex { get { return configData.ActiveLanguageIndex; } set { configData.ActiveLanguageIndex = value; foreach (Action action in onChangeLanguageList) { action.Invoke(); } } }

        /// <summary>
        /// The order matches the table's columns: index 0 is the first string of each pair, index 1
        /// the second.
        /// </summary>
        public string[] LanguageDescriptions { get { return new string[] { "English", "Português" }; } }

        public void AddOnChangeLanguageListener(Action listener)
        {
            onChangeLanguageList.Add(listener);
        }

        public string GetString(string key)
        {
            string[] array;
            if (languageList.TryGetValue(key, out array))
            {
                // An index beyond the array, such as 2 with two languages, throws
                // IndexOutOfRangeException.
                return array[ActiveLanguageIndex];
            }
            // Unknown keys throw rather than returning a placeholder, so every key used by a text
            // component must be in the table.
            throw new UnityException("I18N Error: Invalid key.");
        }

        private void LoadLanguages()
        {
            // Dictionary.Add throws on a duplicate key; in Start that error is logged and the
            // remaining keys are never added.
            languageList = new Dictionary<string, string[]>();
            languageList.Add("play", new string[] { "Play", "Jogar" });
            languageList.Add("exit", new string[] { "Exit", "Sair" });

            languageList.Add("options", new string[] { "Options", "Opções" });
            languageList.Add("language", new string[] { "Language", "Idioma" });
            languageList.Add("mainVolume", new string[] { "Main Volume", "Volume Principal" });
            languageList.Add("musicVolume", new string[] { "Music Volume", "Volume da música" });
            languageList.Add("sfxVolume", new string[] { "SFX Volume", "Volume do SFX" });

            languageList.Add("resume", new string[] { "Resume", "Continuar" });
            languageList.Add("restart", new string[] { "Restart", "Reiniciar" });
            languageList.Add("mainMenu", new string[] { "Main Menu", "Menu Principal" });
            languageList.Add("back", new string[] { "Back", "Voltar" });
            languageList.Add("loading", new string[] { "Loading...", "Carregando..." });
            languageList.Add("apply", new string[] { "Apply", "Aplicar" });
            languageList.Add("save", new string[] { "Save", "Salvar" });
            languageList.Add("quit", new string[] { "Quit", "Sair" });
            languageList.Add("stage", new string[] { "Stage", "Fase" });
            languageList.Add("achievements", new string[] { "Achievements", "Conquistas" });

            languageList.Add("yes", new string[] { "Yes", "Sim" });
            languageList.Add("no", new string[] { "No", "Não" });
            languageList.Add("restartConfirm1", new string[] { "Are you sure you want to restart your game?\nAll progress will be lost.", "Você tem certeza que deseja. reiniciar o jogo?\nTodo o seu progresso será perdido." });
            languageList.Add("continue", new string[] { "Continue", "Continuar" });
            languageList.Add("confirmMainMenu", new string[] { "Are you sure you want to leave the game?", "Tem certeza que deseja deixar o jogo?" });
            languageList.Add("ok", new string[] { "OK", "OK" });
        }
    }
}
