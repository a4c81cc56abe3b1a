using System;
using CI.WSANative.Dispatchers.Core;
using UnityEngine;

namespace CI.WSANative.Dispatchers
{
    public static class WSANativeDispatcher
    {        
        /// <summary>
        /// One dispatcher is shared by the whole application.
        /// </summary>
        private static WSADispatcher _dispatcher;

        /// <summary>
        /// Initialise the Dispatcher
        /// Creates a gameobject that will receive events to be dispatched to the Unity3d main thread
        /// </summary>
        public static void Initialise()
        {
            // Unity's null check also counts a destroyed object as null, so a new dispatcher is
            // created after the old one is destroyed.
            if (_dispatcher == null)
            {
                _dispatcher = new GameObject("WSANativeDispatcher").AddComponent<WSADispatcher>();
            }
        }

        /// <summary>
        /// Adds the event to the dispatcher
        /// The dispatcher will store the event until the next Unity3d update,
        /// where it will trigger the event
        /// </summary>
        public static void Invoke(Action action)
        {
            // Actions sent before Initialise are dropped without notice.
            if (_dispatcher != null)
            {
                _dispatcher.Enqueue(action);
            }
        }
    }
}
