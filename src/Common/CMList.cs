/*
 * A growable list on a single array: Add resizes by mGrowth slots when full, RemoveAt shifts later
 * items down one, and Clear empties it but keeps the capacity.
 */
using System;

namespace Assets.Plugins.Common
{
    /// <summary>
    /// A list on one array that grows by a fixed number of slots when it is full.
    /// </summary>
    public class CMList<T>
    {
        private T[] mItems;
        private int mCount = 0;
        private int mGrowth;

        public CMList(int capacity, int growth)
        {
            mItems = new T[capacity];
            mGrowth = growth;
        }

        public int Count
        {
            get { return mCount; }
        }

        public T this[int index]
        {
            // Checks only the array's length, not Count.
            get { return mItems[index]; }
            set { mItems[index] = value; }
        }

        public void Add(T item)
        {
            if (mCount == mItems.Length)
            {
                Array.Resize(ref mItems, mItems.Length + mGrowth);
            }
            mItems[mCount++] = item;
        }

        public void RemoveAt(int index)
        {
            --mCount;
            // With Count 5 and index 1: Count becomes 4, and items 2–4 move to 1–3.
            Array.Copy(mItems, index + 1, mItems, index, mCount - index);
            // Clears the freed last slot.
            mItems[mCount] = default(T);
        }

        public void Clear()
        {
            Array.Clear(mItems, 0, mCount);
            mCount = 0;
        }
    }
}
