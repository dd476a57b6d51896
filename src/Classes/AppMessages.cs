/*
 * Keeps a process-wide first-in, first-out queue of myMessage objects behind a single lock.
 * Writers add through the Message setter, which then fires an optional callback. Readers take the
 * oldest entry through the getter, which returns null when nothing is queued.
 */
using System.Collections.Generic;

namespace DraviTix.Classes
{
    class AppMessages
    {
        public delegate void CallBackAdded();
        private static List<myMessage> messages = new List<myMessage>();
        private static object messLock = new object();

        /// <summary>
        /// Holds one callback at a time; each SetCallBack call replaces the previous one, and
        /// passing null turns notification off.
        /// </summary>
        private static CallBackAdded callbackAdded = null;
        public static void SetCallBack(CallBackAdded _cbAdded)
        {
            callbackAdded = _cbAdded;
        }

        public static myMessage Message
        {
            // Reading removes the message it returns, so each queued message reaches exactly one
            // reader.
            get {
                myMessage message = null;
                lock (messLock)
                {
                    if (messages.Count > 0)
                    {
                        message = messages[0];
                        messages.RemoveAt(0);
                    }
                    
                }
                return message;
                    }
            set {
                lock(messLock)
                {
                    messages.Add(value);
                    // The callback runs while messLock is still held; since C# locks are
                    // re-entrant, a callback on the same thread can read Message straight away.
                    if(callbackAdded != null)
                    {
                        callbackAdded();
                    }

                }
                    }
        }

    }
}
