using UnityEngine;

namespace WelveDor.Utilities
{
    /// <summary>
    /// One instance per scene: the scene's own, found again after a scene change, or a new object
    /// holding one when the scene has none.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (!instance)
                {
                    instance = FindObjectOfType<T>();
                }
                if (!instance)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }
    }
}
