namespace Assets.Plugins.Common
{
    /// <summary>
    /// One instance per type, made on the first GetInstance, which runs Initialize. DestroyInstance
    /// runs Uninitialize and drops it; SingletonManager.Clear ends those still alive.
    /// </summary>
    public class Singleton<T> where T : Singleton<T>, new()
    {
        private static T mInstance = null;

        public static T GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new T();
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
