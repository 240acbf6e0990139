// Stand-in for the Windows Phone SDK: the message box and the launchers, which print what the
// phone would show on the host's console; an OK/Cancel box reads "ok" or "cancel" as the next line.
using System;

namespace System.Windows
{
    public enum MessageBoxButton { OK, OKCancel }

    public enum MessageBoxResult { None, OK, Cancel }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("[MessageBox] " + caption + ": " + messageBoxText
                + (button == MessageBoxButton.OKCancel ? " (ok/cancel)" : ""));
            if (button == MessageBoxButton.OK)
            {
                return MessageBoxResult.OK;
            }
            return Console.ReadLine()?.Trim() == "ok" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    public class EmailComposeTask
    {
        public string Subject { get; set; }
        public string Body { get; set; }

        public void Show()
        {
            Console.WriteLine("[EmailComposeTask] Subject: " + Subject + Environment.NewLine + Body);
        }
    }

    public class PhoneCallTask
    {
        public string DisplayName { get; set; }
        public string PhoneNumber { get; set; }

        public void Show()
        {
            Console.WriteLine("[PhoneCallTask] Call " + PhoneNumber + " (" + DisplayName + ")");
        }
    }

    public class WebBrowserTask
    {
        public string URL { get; set; }

        public void Show()
        {
            Console.WriteLine("[WebBrowserTask] Open " + URL);
        }
    }
}
