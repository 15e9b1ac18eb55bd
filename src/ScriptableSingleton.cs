/*
 * Loads the first asset of type T found under any Resources folder and caches it in a static field
 * for each T. If none exists, it logs an error and returns null, and tries again on the next
 * access.
 */
using UnityEngine;

public class ScriptableSingleton<T> : ScriptableObject where T : ScriptableObject
{
	private static T m_Instance;

	public static T Instance
	{
		get
		{
			if (!m_Instance)
			{
				// Attempt to load from the resources.
				T[] results = Resources.LoadAll<T>(string.Empty);

				if (results.Length > 0)
				{
					m_Instance = results [0];
				}
				else
				{
					Debug.LogErrorFormat("[ScriptableSingleton] - No object of type '{0}' was found in the project!", typeof(T).Name);
				}
			}

			return m_Instance;
		}
	}
}
