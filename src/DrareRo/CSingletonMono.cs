/*
 * Gives a component type one instance: the first Instance access makes a GameObject named after T,
 * adds T and keeps it across scene loads.
 */
using UnityEngine;

namespace DrareRo
{
    public abstract class CSingletonMono<T> : MonoBehaviour where T : CSingletonMono<T>
    {
        protected static T m_Instance = null;
        protected CSingletonMono() { }      
        public static T Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    string name = typeof(T).Name;
                    GameObject obj = new GameObject(name);
                    m_Instance = obj.AddComponent<T>();
                    DontDestroyOnLoad(obj);
                }

                return m_Instance;
            }
        }

        protected virtual void OnDestroy()
        {
            // Clearing lets the next Instance access build a new object instead of returning a
            // destroyed one.
            m_Instance = null;
        }
    }
}
