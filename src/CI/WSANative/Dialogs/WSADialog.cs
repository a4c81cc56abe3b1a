/*
 * Dialog types: a command wraps one button label, a result carries the label of the pressed
 * button, and the static dialog class shows a title and message. Its overloads either take no
 * callback, take only a response callback, or take an explicit command list plus default and
 * cancel indexes with the callback.
 */
using System;
using System.Collections.Generic;

namespace CI.WSANative.Dialogs
{
    public class WSADialogCommand
    {
        public WSADialogCommand(string buttonName)
        {
            this.ButtonName = buttonName;
        }

        /// <summary>
        /// The setter is private, so a command's label is fixed once constructed.
        /// </summary>
        public string ButtonName { get; private set; }
    }

    public class WSADialogResult
    {
        public WSADialogResult(string buttonPressed)
        {
            this.ButtonPressed = buttonPressed;
        }

        /// <summary>
        /// The setter is private, so a result's label is set only by its constructor.
        /// </summary>
        public string ButtonPressed { get; private set; }
    }

    public static class WSANativeDialog
    {
        public static void ShowDialog(string title, string message)
        {

        }

        public static void ShowDialogWithOptions(string title, string message, Action<WSADialogResult> response)
        {

        }

        public static void ShowDialogWithOptions(string title, string message, List<WSADialogCommand> commands, int defaultCommandIndex, int cancelCommandIndex, Action<WSADialogResult> response)
        {

        }
    }
}
