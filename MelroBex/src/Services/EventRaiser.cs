/*
 * A generic EventArgs that carries one value, and Raise extension methods that call a handler only
 * when it is non-null. Being extension methods, they can be called on an event with no subscribers
 * without a null reference error.
 */
using System;

namespace MelroBex.Services
{

    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }

    public static class EventRaiser
    {
        public static void Raise(this EventHandler handler, object sender)
        {
            if (handler != null)
            {
                handler(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Wraps the value in a new EventArgs&lt;T&gt;; DownloadPartOperation raises its percentage
        /// this way.
        /// </summary>
        public static void Raise<T>(this EventHandler<EventArgs<T>> handler, object sender, T value)
        {
            if (handler != null)
            {
                handler(sender, new EventArgs<T>(value));
            }
        }

        public static void Raise<T>(this EventHandler<T> handler, object sender, T value) where T : EventArgs
        {
            if (handler != null)
            {
                handler(sender, value);
            }
        }

        /// <summary>
        /// Passes an EventArgs&lt;T&gt; that already exists without wrapping it again.
        /// </summary>
        public static void Raise<T>(this EventHandler<EventArgs<T>> handler, object sender, EventArgs<T> value)
        {
            if (handler != null)
            {
                handler(sender, value);
            }
        }
    }
}
