/*
 * Plain holder for an ad image's pixel dimensions and source address.
 */
using UnityEngine;

namespace CI.WSANative.Advertising
{
    public class WSANativeAdImage
    {
        public int Height { get; set; }

        public int Width { get; set; }

        public string Url { get; set; }
    }
}
