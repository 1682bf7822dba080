using UnityEngine;

namespace Assets.Plugins.Common
{
    /// <summary>
    /// Singleton for a component: GetInstance puts it on its own GameObject, kept across levels.
    /// DestroyInstance runs Uninitialize and destroys that GameObject.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T mInstance = null;

        public static T GetInstance()
        {
            if (mInstance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                mInstance = go.AddComponent<T>();
                mInstance.Initialize();
                SingletonManager.Add(DestroyInstance);
            }
            return mInstance;
        }

        public static void DestroyInstance()
        {
            if (mInstance != null)
            {
                mInstance.Uninitialize();
                Destroy(mInstance.gameObject);
                mInstance = null;
                SingletonManager.Remove(DestroyInstance);
            }
        }

        public virtual bool Initialize()
        {
            return true;
        }

        public virtual void Uninitialize()
        {
        }
    }
}
