using System;
using System.Collections.Generic;

namespace Assets.Plugins.Common
{
    /// <summary>
    /// Knows every singleton still alive, so that they can all be ended at once.
    /// </summary>
    public static class SingletonManager
    {
        private static List<Action> mDestroyers = new List<Action>();

        internal static void Add(Action destroy)
        {
            mDestroyers.Add(destroy);
        }

        internal static void Remove(Action destroy)
        {
            mDestroyers.Remove(destroy);
        }

        /// <summary>
        /// Ends the singletons still alive, the latest made first.
        /// </summary>
        public static void Clear()
        {
            Action[] destroyers = mDestroyers.ToArray();
            for (int i = destroyers.Length - 1; i >= 0; --i)
            {
                destroyers[i]();
            }
            mDestroyers.Clear();
        }
    }
}
