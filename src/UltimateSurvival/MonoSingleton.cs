/*
 * Caches the first active object of type T found in the scene and searches again while the cache
 * is null or destroyed. Nothing is created, so Instance stays null when no such object exists.
 */
using UnityEngine;

namespace UltimateSurvival
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T m_Instance;

        public static T Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = FindObjectOfType<T>();
                }
                return m_Instance;
            }
        }
    }
}
