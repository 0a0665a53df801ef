/*
 * Gives each derived class T one shared instance, created on the first read of Instance.
 * GetInstance builds it with double-checked locking.
 */
using System;

namespace SurveyEngine
{
    /// <summary>
    /// This singleton base class uses Double-Checked locking to ensure proper singleton behavior when accessed from multiple threads
    /// </summary>
    /// <typeparam name="T">The class to make a singleton of</typeparam>
    public abstract class SingletonBase<T> where T : class, new()
    {
        /// <summary>
        /// Protected lock object to be used in derived classes for additional double-check locking if necessary.
        /// </summary>
        protected static readonly object _lockObj = new object();

        /// <summary>
        /// The actual instance
        /// </summary>
        private static volatile T _instance;

        /// <summary>
        /// Gets the instance of the class.  Note that using 
        /// Double-Checked locking: http://msdn.microsoft.com/en-us/library/ff650316.aspx
        /// </summary>
        /// <returns></returns>
        protected static T GetInstance()
        {
            // This unlocked check skips the lock once the instance exists, and volatile on
            // _instance makes the read see a fully built object.
            if (_instance == null)
            {
                // _lockObj and _instance are static for each closed generic type, so each T has
                // its own lock and its own instance.
                lock (_lockObj)
                {
                    // This is checked again inside the lock because another thread may have
                    // created the instance while this one waited.
                    if (_instance == null)
                    {
                        _instance = new T();
                    }
                }
            }

            return _instance;
        }

        /// <summary>
        /// Cannot use a constructor with a singleton base, but Activator.CreateInstance in GetInstance calls the default (generated) constructor
        /// </summary>
        protected SingletonBase()
        {
        }

        /// <summary>
        /// Public singleton instance accessor
        /// </summary>
        public static T Instance
        {
            get { return GetInstance(); }
        }
    }
}
