// Stand-in for the Windows Phone runtime: the app's frame, its pages and navigation between them.
// Navigating creates the page that the .xaml's x:Class names, tells it it was navigated to, and
// raises Loaded on its elements, a parent before its children.
using System;
using System.Windows;
using System.Windows.Navigation;

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; private set; }
    }

    public class NavigationService
    {
        private readonly Microsoft.Phone.Controls.PhoneApplicationFrame _Frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            _Frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return _Frame.Navigate(source);
        }
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : FrameworkElement
    {
        public NavigationService NavigationService { get; internal set; }

        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        internal void NavigatedTo(NavigationEventArgs e)
        {
            OnNavigatedTo(e);
        }
    }

    public class PhoneApplicationFrame : FrameworkElement
    {
        public object Content { get; private set; }

        public bool Navigate(Uri source)
        {
            var assembly = Application.Current.GetType().Assembly;
            var xaml = Xaml.Read(assembly, source.OriginalString.TrimStart('/'));
            var type = assembly.GetType(xaml.Root.Attribute(Xaml.X + "Class").Value, true);
            var page = (PhoneApplicationPage)Activator.CreateInstance(type);
            page.NavigationService = new NavigationService(this);
            Content = page;
            page.NavigatedTo(new NavigationEventArgs(source));
            // A page that navigated on at once is not shown.
            if (Content == page)
            {
                page.RaiseLoaded();
            }
            return true;
        }
    }
}
