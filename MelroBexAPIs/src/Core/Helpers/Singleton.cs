using System;

namespace MelroBex.Core.Helpers
{
    /// <summary>
    /// One shared instance per T, created on first use.
    /// </summary>
    public static class Singleton<T> where T : new()
    {
        static readonly Lazy<T> instance = new Lazy<T>(() => new T());

        public static T Instance => instance.Value;
    }
}
