/*
 * Keeps named lists of SaveData in memory and stores each list in its own encrypted binary file in
 * a Save folder beside the application's data folder. Awake creates the folder and Start creates
 * the dictionary, so Load and Save must not run before Start. Load decrypts and reads a file,
 * writing one first if it is missing, and Save encrypts and writes the current list; both retry on
 * failure. Reading accepts only the types passed by the nested binder. One stream field is shared
 * by both methods and closed again on destroy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using UnityEngine;

namespace Core
{
    class FileManager : MonoBehaviour
    {
        private Dictionary<string, List<SaveData>> data;
        public Dictionary<string, List<SaveData>> Data { get { return data; } private set { data = value; } }
        private FileStream fileStream;

        void Awake()
        {
            try
            {
                if (!Directory.Exists(SavePath))
                {
                    Directory.CreateDirectory(SavePath);
                }
            }
            catch (Exception e)
            {
                LogManager.AddError(e);
            }
        }

        void Start()
        {
            data = new Dictionary<string, List<SaveData>>();
        }

        internal void Load(string name)
        {
            int tries = 5;
            string file = string.Format(DataFilePath, name);
            // Creates an empty list for a new name so later indexing by name cannot miss.
            if (data.Keys.FirstOrDefault(i => i.Equals(name)) == null)
            {
                data.Add(name, new List<SaveData>());
            }

            while (tries > 0)
            {
                CryptoStream cryptStream = null;
                try
                {
                    if (!File.Exists(file))
                    {
                        // A missing file is first written from the current list, so the open below
                        // finds one.
                        Save(name);
                    }

                    fileStream = new FileStream(file, FileMode.Open);

                    cryptStream = new CryptoStream(fileStream, new RijndaelManaged().CreateDecryptor(TheKey, InicializationVector), CryptoStreamMode.Read);
                    // The binder rejects a disallowed type by throwing, which lands in the catch
                    // below like any other read error.
                    data[name] = (List<SaveData>)new BinaryFormatter { Binder = new SaveDataBinder() }.Deserialize(cryptStream);
                    tries = 0;
                }
                catch (Exception e)
                {
                    LogManager.AddError(e);
                    tries--;
                    // Example: tries goes 5, 4, 3, 2; on the third failure the file is deleted and
                    // the list emptied, so the next pass writes a fresh file and reads it back.
                    if (tries <= 2)
                    {
                        if (cryptStream != null)
                            cryptStream.Close();
                        if (fileStream != null)
                            fileStream.Close();

                        File.Delete(file);
                        data[name] = new List<SaveData>();
                    }
                }
                finally
                {
                    if (cryptStream != null)
                        cryptStream.Close();
                    if (fileStream != null)
                        fileStream.Close();
                    // Keeps the entry from being left null, even if the deserialized list was
                    // null.
                    if (data[name] == null)
                        data[name] = new List<SaveData>();
                }
            }
        }

        internal void Save(string name)
        {
            int tries = 5;
            string file = string.Format(DataFilePath, name);
            if (data.Keys.FirstOrDefault(i => i.Equals(name)) == null)
            {
                data.Add(name, new List<SaveData>());
            }

            while (tries > 0)
            {
                CryptoStream cryptStream = null;
                try
                {
                    // FileMode.Create truncates an existing file, so a failure mid-write leaves it
                    // incomplete.
                    fileStream = new FileStream(file, FileMode.Create);

                    cryptStream = new CryptoStream(fileStream, new RijndaelManaged().CreateEncryptor(TheKey, InicializationVector), CryptoStreamMode.Write);
                    new BinaryFormatter().Serialize(cryptStream, data[name]);
                    // -10 marks success: it ends the loop and tells the finally block and the
                    // check below not to treat this as a failure.
                    tries = -10;
                }
                catch (Exception e)
                {
                    LogManager.AddError(e);
                    tries--;
                }
                finally
                {
                    if (cryptStream != null)
                        cryptStream.Close();
                    if (fileStream != null)
                        fileStream.Close();
                    // A partly written file is removed, once closed, so a later Load does not read it.
                    if (tries > -10)
                        File.Delete(file);
                }
            }

            // Reached with tries at 0 only after five failed attempts, each of which logged its
            // error.
            if (tries > -10)
            {
                throw new UnityException("Error saving the file: " + file);
            }
        }

        void OnDestroy()
        {
            if (fileStream != null)
                fileStream.Close();
        }

        private byte[] TheKey { get { return new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }; } }

        private byte[] InicializationVector { get { return new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }; } }

        private string SavePath { get { return Path.Combine(Directory.GetParent(UnityEngine.Application.dataPath).FullName, "Save"); } }

        private string DataFilePath { get { return Path.ChangeExtension(Path.Combine(SavePath, "{0}"), "scj"); } }

        /// <summary>
        /// Allows only this game's own types, enums, and from the core library primitives, strings,
        /// decimal, DateTime, TimeSpan, Guid, generic collections and Nullable of allowed types;
        /// arrays are checked by element type and delegates are always refused.
        /// </summary>
        private sealed class SaveDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Resolves the assembly-qualified name, so a type that cannot be found is rejected
                // the same way as a refused one.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Type not allowed: " + typeName);
                }
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are checked before anything else, and delegates before the game-assembly
                // rule, so a delegate declared in this game's assembly is still refused.
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (typeof(Delegate).IsAssignableFrom(type))
                    return false;
                if (type.Assembly == typeof(SaveData).Assembly || type.IsEnum)
                    return true;
                if (type.Assembly != typeof(object).Assembly)
                    return false;
                if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid))
                    return true;
                // Example: List<SaveData> passes as a core-library generic whose only argument
                // comes from this game's assembly.
                if (type.IsGenericType && (type.Namespace == "System.Collections.Generic" || type.GetGenericTypeDefinition() == typeof(Nullable<>)))
                    return type.GetGenericArguments().All(t => IsAllowed(t));
                return false;
            }
        }
    }
}
