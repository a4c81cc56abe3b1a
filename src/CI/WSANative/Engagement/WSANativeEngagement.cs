/*
 * Feedback hub surface: the support check returns false unconditionally, and the show call takes
 * optional string key–value properties that default to null.
 */
using System;
using System.Collections.Generic;

namespace CI.WSANative.Engagement
{
    public static class WSANativeEngagement
    {
        /// <summary>
        /// Public writable delegates whose signatures match ShowFeedbackHub and
        /// IsFeedbackHubSupported.
        /// </summary>
        public static Action<Dictionary<string, string>> _ShowFeedbackHub;
        public static Func<bool> _IsFeedbackHubSupported;

        public static bool IsFeedbackHubSupported()
        {
            return false;
        }

        public static void ShowFeedbackHub(Dictionary<string, string> feedbackProperties = null)
        {

        }
    }
}
