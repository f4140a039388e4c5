/*
 * Gives a plain class one shared instance of the derived type T, created on the first Instance
 * access and returned on every later one.
 */
namespace DrareRo
{
    /// <summary>
    /// 普通单例基类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class CSingleton<T> where T : CSingleton<T>, new()
    {
        protected static T m_Instance = null;

        protected CSingleton()
        {

        }

        public static T Instance
        {
            get
            {
                if (m_Instance == null)
                        m_Instance = new T();
                return m_Instance;
            }
        }
    }
}
