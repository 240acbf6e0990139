// Stand-in for the Windows Phone runtime: the page's elements, plain objects in a tree with the
// members that the app uses, no layout or drawing. Setting IsChecked raises Checked/Unchecked, and
// setting SelectedIndex raises SelectionChanged, when the value changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public enum Visibility { Visible, Collapsed }

    public class DependencyObject
    {
        private static readonly Dispatcher _Dispatcher = new Dispatcher();

        public Dispatcher Dispatcher
        {
            get { return _Dispatcher; }
        }
    }

    public class FrameworkElement : DependencyObject
    {
        public string Name { get; set; }
        public object Tag { get; set; }
        public Visibility Visibility { get; set; }
        public bool IsEnabled { get; set; } = true;
        public FrameworkElement Parent { get; internal set; }

        /// <summary>
        /// The elements inside this one, in document order.
        /// </summary>
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();

        public event RoutedEventHandler Loaded;

        public object FindName(string name)
        {
            return Descendants().FirstOrDefault(element => element.Name == name);
        }

        /// <summary>
        /// Raises Loaded on this element, then on its children in document order.
        /// </summary>
        public void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
            foreach (var child in Children.ToList())
            {
                child.RaiseLoaded();
            }
        }

        internal IEnumerable<FrameworkElement> Descendants()
        {
            return Children.SelectMany(child => new[] { child }.Concat(child.Descendants()));
        }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        /// <summary>
        /// The phone's one UI thread: whoever holds this lock is on it.
        /// </summary>
        public static readonly object UIThread = new object();

        /// <summary>
        /// Runs the action at once on the calling thread while holding the UI lock, and returns
        /// only after the action ends. The platform's BeginInvoke instead queues the action for the
        /// UI thread and returns straight away.
        /// </summary>
        public void BeginInvoke(Action a)
        {
            lock (UIThread)
            {
                a();
            }
        }
    }
}

namespace System.Windows.Controls
{
    public enum Orientation { Vertical, Horizontal }

    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = string.Empty;
    }

    public class TextBox : TextBlock
    {
    }

    public class StackPanel : FrameworkElement
    {
        public Orientation Orientation { get; set; }
    }

    public class Grid : FrameworkElement
    {
    }

    public class Border : FrameworkElement
    {
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public class ScrollViewer : ContentControl
    {
        public double VerticalOffset { get; private set; }

        /// <summary>
        /// The offset is stored exactly as given. The platform's ScrollViewer keeps VerticalOffset
        /// between 0 and its scrollable height.
        /// </summary>
        public void ScrollToVerticalOffset(double offset)
        {
            VerticalOffset = offset;
        }
    }

    public class Button : ButtonBase
    {
    }

    public class HyperlinkButton : ButtonBase
    {
    }

    public class CheckBox : ToggleButton
    {
    }

    public class RadioButton : ToggleButton
    {
        public string GroupName { get; set; }

        protected override void OnToggle()
        {
            IsChecked = true;
        }

        protected override void OnChecked()
        {
            FrameworkElement root = this;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            foreach (var other in root.Descendants().OfType<RadioButton>())
            {
                // Radio buttons with no GroupName all match one another here, anywhere in the tree
                // under the root. On the platform, such buttons form a group only with those that
                // share the same parent.
                if (other != this && other.GroupName == GroupName)
                {
                    other.IsChecked = false;
                }
            }
            base.OnChecked();
        }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        /// <summary>
        /// A tap on the button.
        /// </summary>
        public virtual void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class ToggleButton : ButtonBase
    {
        private bool? _IsChecked = false;

        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;

        public bool? IsChecked
        {
            get { return _IsChecked; }
            set
            {
                if (_IsChecked == value)
                {
                    return;
                }
                _IsChecked = value;
                if (value == true)
                {
                    OnChecked();
                }
                else
                {
                    // Setting IsChecked to null raises Unchecked in this stub, where the platform
                    // raises Indeterminate instead.
                    Unchecked?.Invoke(this, new RoutedEventArgs());
                }
            }
        }

        public override void OnClick()
        {
            OnToggle();
            base.OnClick();
        }

        protected virtual void OnToggle()
        {
            IsChecked = IsChecked != true;
        }

        protected virtual void OnChecked()
        {
            Checked?.Invoke(this, new RoutedEventArgs());
        }
    }
}

namespace Microsoft.Phone.Controls
{
    public class Pivot : FrameworkElement
    {
        public object Title { get; set; }
    }

    public class PivotItem : ContentControl
    {
        public object Header { get; set; }
    }

    public class ToggleSwitch : ToggleButton
    {
        public object Header { get; set; }
    }

    public class ListPicker : FrameworkElement
    {
        private int _SelectedIndex = -1;

        public object Header { get; set; }
        public IList Items { get; private set; } = new List<object>();
        public event SelectionChangedEventHandler SelectionChanged;

        public IEnumerable ItemsSource
        {
            get { return Items; }
            set
            {
                Items = value.Cast<object>().ToList();
                SelectedIndex = Items.Count > 0 ? 0 : -1;
            }
        }

        public object SelectedItem
        {
            get { return _SelectedIndex >= 0 && _SelectedIndex < Items.Count ? Items[_SelectedIndex] : null; }
        }

        public int SelectedIndex
        {
            get { return _SelectedIndex; }
            set
            {
                if (_SelectedIndex != value)
                {
                    _SelectedIndex = value;
                    SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
                }
            }
        }
    }
}
