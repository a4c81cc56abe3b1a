/*
 * Static entry points for a progress bar, sized by a width, and a progress ring, sized by width
 * and height, each with a matching destroy call.
 */
using UnityEngine;

namespace CI.WSANative.Device
{
    public static class WSANativeProgressControl
    {
        public static void CreateProgressBar(int width)
        {

        }

        public static void DestroyProgressBar()
        {

        }

        public static void CreateProgressRing(int width, int height)
        {

        }

        public static void DestroyProgressRing()
        {

        }
    }
}
