/*
 * A serializable key and value pair; values must pass FileManager's binder to load.
 */
using System;

namespace Core
{
    [Serializable]
    public class SaveData
    {
        public string Key { get; set; }

        public object Data { get; set; }
    }
}
