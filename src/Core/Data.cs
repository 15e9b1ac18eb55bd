/*
 * Base component that maps the concrete subclass's own non-public instance fields onto key/value
 * entries held by a FileManager on the same object. Entries are keyed by Prefix plus field name
 * and grouped under FileName. Start loads the file, then Load fills each field from its stored
 * entry or, if there is none, keeps the LoadDefault value and saves the file.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Core
{
    public abstract class Data : MonoBehaviour
    {
        private FileManager fileManager;

        void Start()
        {
            try
            {
                // Needs FileManager's Start to have run first, since its dictionary is created
                // there.
                fileManager = GetComponent<FileManager>();
                fileManager.Load(FileName);
                Load();
            }
            catch (Exception e)
            {
                LogManager.AddError(e);
            }
        }

        public abstract void LoadDefault();
        
        public void Load()
        {
            bool changed = false;

            LoadDefault();
            FieldInfo[] propriedades = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            foreach (FieldInfo prop in propriedades)
            {
                // Example: Prefix "a" and a field named "x" give the key "ax".
                prop.SetValue(this, FindOrAdd(Prefix + prop.Name, prop.GetValue(this), ref changed));
            }

            if (changed)
                fileManager.Save(FileName);
        }

        public void Save()
        {
            FieldInfo[] propriedades = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            foreach (FieldInfo prop in propriedades)
            {
                fileManager.Data[FileName].FirstOrDefault(i => i.Key.Equals(Prefix + prop.Name)).Data = prop.GetValue(this);
            }

            fileManager.Save(FileName);
        }

        private T FindOrAdd<T>(string key, T defaultValue, ref bool changed)
        {
            SaveData val = fileManager.Data[FileName].FirstOrDefault(i => i.Key.Equals(key));
            if (val == null)
            {
                val = new SaveData { Key = key, Data = defaultValue };
                fileManager.Data[FileName].Add(val);
                changed = true;
            }

            // T is inferred as object from GetValue, so this cast cannot fail; a stored value of
            // the wrong type fails in SetValue instead.
            return (T)val.Data;
        }

        protected abstract string Prefix { get; }
        protected abstract string FileName { get; }
    }
}
