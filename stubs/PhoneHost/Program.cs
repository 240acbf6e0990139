// Stand-in for the Windows Phone runtime's host: it starts the app (App), navigates its frame to
// the manifest's default page, and then reads commands, one a line, from standard input:
//   show                          prints the page as a screen
//   tap NAME                      clicks a button or link, flips a check box or switch, checks a radio button
//   pick NAME INDEX               chooses in a list picker
//   gps LAT LON [SPEED] [ACCURACY] the device's next position
//   back                          returns to the page from a task it opened: the page is loaded again
//   quit                          closes the app and saves its settings (so does the end of input)
using System;
using System.Collections.Generic;
using System.Device.Location;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Phone.Controls;

namespace PhoneHost
{
    public static class Program
    {
        public static void Main()
        {
            var manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "WMAppManifest.xml"));
            var start = manifest.Descendants("DefaultTask").First().Attribute("NavigationPage").Value;
            PhoneApplicationFrame frame;
            lock (Dispatcher.UIThread)
            {
                frame = new PhoneInfoApp.App().RootFrame;
                frame.Navigate(new Uri("/" + start, UriKind.Relative));
            }
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                lock (Dispatcher.UIThread)
                {
                    var page = (FrameworkElement)frame.Content;
                    var element = words.Length > 1 ? page.FindName(words[1]) : null;
                    switch (words[0])
                    {
                        case "show":
                            var lines = new List<string>();
                            Render(page, lines);
                            Console.WriteLine(string.Join(Environment.NewLine, lines));
                            break;
                        case "tap":
                            var button = element as ButtonBase;
                            if (button == null || !button.IsEnabled)
                            {
                                Console.WriteLine(words[1] + " can't be tapped");
                            }
                            else
                            {
                                button.OnClick();
                            }
                            break;
                        case "pick":
                            ((ListPicker)element).SelectedIndex = int.Parse(words[2]);
                            break;
                        case "gps":
                            var values = words.Skip(1).Select(w => double.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                            var accuracy = values.Length > 3 ? values[3] : double.NaN;
                            GeoCoordinateWatcher.Report(new GeoCoordinate(values[0], values[1])
                            {
                                Speed = values.Length > 2 ? values[2] : double.NaN,
                                HorizontalAccuracy = accuracy,
                                VerticalAccuracy = accuracy
                            });
                            break;
                        case "back":
                            // Returning here only raises Loaded again down the page tree. The
                            // phone's runtime also calls the page's OnNavigatedTo when the app
                            // comes back from a task, and this host does not.
                            page.RaiseLoaded();
                            break;
                        default:
                            Console.WriteLine("unknown command: " + line);
                            break;
                    }
                }
            }
            IsolatedStorageSettings.ApplicationSettings.Save();
        }

        /// <summary>
        /// Adds the visible element's lines: its text, then its children's; a horizontal
        /// StackPanel's on one line.
        /// </summary>
        private static void Render(FrameworkElement element, List<string> lines)
        {
            if (element.Visibility == Visibility.Collapsed)
            {
                return;
            }
            var name = string.IsNullOrEmpty(element.Name) ? "" : "  #" + element.Name;
            string text = null;
            switch (element)
            {
                case TextBlock block:
                    text = block.Text;
                    break;
                case ToggleSwitch toggle:
                    text = toggle.Header + " [" + (toggle.IsChecked == true ? "on" : "off") + "] " + toggle.Content + name;
                    break;
                case ToggleButton check:
                    var mark = check.IsChecked == true ? "x" : " ";
                    text = (check is RadioButton ? "(" + mark + ")" : "[" + mark + "]") + " " + check.Content + name;
                    break;
                case ButtonBase button:
                    text = "<" + button.Content + ">" + (button.IsEnabled ? "" : " (disabled)") + name;
                    break;
                case ListPicker picker:
                    text = picker.Header + ": " + picker.SelectedItem + name;
                    break;
                case Pivot pivot:
                    text = pivot.Title as string;
                    break;
                case PivotItem item:
                    text = "== " + item.Header + " ==";
                    break;
                case Image image:
                    var bitmap = image.Source as BitmapImage;
                    text = bitmap != null ? "[image " + bitmap.SourceName + "]" : null;
                    break;
            }
            if (!string.IsNullOrEmpty(text))
            {
                lines.Add(text);
            }
            var panel = element as StackPanel;
            var children = panel != null && panel.Orientation == Orientation.Horizontal ? new List<string>() : lines;
            foreach (var child in element.Children)
            {
                Render(child, children);
            }
            if (children != lines && children.Count > 0)
            {
                lines.Add(children.Aggregate((line, next) => line.EndsWith(" ") ? line + next : line + " " + next));
            }
        }
    }
}
