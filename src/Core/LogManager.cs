/*
 * Writes error and message entries to the Unity console and appends them to one log file in the
 * Save folder beside the data folder, rewriting the whole file on each call. The file's first
 * three lines form a header that is replaced with the current system, directory and version every
 * time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Core
{
    public class LogManager : MonoBehaviour
    {
        public static void AddError(Exception exception)
        {
            List<string> log = new List<string>();
            // The "Data" label holds the local date and time of the entry.
            log.Add("Data: " + DateTime.Now.ToString());
            log.Add("Source: " + exception.Source);
            log.Add("Error: " + exception.Message);
            log.Add("InnerException: " + exception.InnerException);
            log.Add("StackTrace: " + exception.StackTrace);
            foreach (string message in log)
            {
                Debug.LogError(message);
            }
            SaveLog(log);
        }

        public static void AddLog(string message)
        {
            List<string> log = new List<string>();
            log.Add("Data: " + DateTime.Now.ToString());
            log.Add("Message: " + message);
            foreach (string item in log)
            {
                Debug.Log(item);
            }
            SaveLog(log);
        }

        private static void SaveLog(List<string> message)
        {
            string dataFolder = Path.Combine(Directory.GetParent(UnityEngine.Application.dataPath).FullName, "Save");
            string dataFile = Path.ChangeExtension(Path.Combine(dataFolder, "ElanophryniscusDorsalis"), "scj");
            if (!Directory.Exists(dataFolder))
            {
                Directory.CreateDirectory(dataFolder);
            }

            List<string> saveLog;
            if (File.Exists(dataFile))
            {
                saveLog = File.ReadAllLines(dataFile, System.Text.Encoding.UTF8).ToList();
            }
            else
            {
                saveLog = new List<string>();
            }
            // Pads a new or short file so the first three entries exist for the header; a one-line
            // file grows to four, with the last left empty.
            if (saveLog.Count() < 3)
            {
                saveLog.AddRange(new string[3] { string.Empty, string.Empty, string.Empty });
            }
            saveLog[0] = "OS: " + Environment.OSVersion;
            saveLog[1] = "Directory: " + Environment.CurrentDirectory;
            saveLog[2] = "Version: " + VersionController.VERSION;

            saveLog.Add(string.Empty);
            saveLog.Add("-----------------------------------------------------------");
            saveLog.Add(string.Empty);
            // Example: the first AddLog on a new file writes eight lines: three header lines, a
            // blank, the dashes, a blank, the time and the message.
            saveLog.AddRange(message);

            File.WriteAllLines(dataFile, saveLog.ToArray());
        }
    }
}
