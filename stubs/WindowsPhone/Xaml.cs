// Stand-in for the Windows Phone runtime's XAML loading: reads a page's .xaml (embedded by
// Xaml.targets), creates its elements from this stand-in, sets the attributes that their types
// have (styles, resources, layout and attached properties are skipped) and wires event attributes
// to the page's handlers.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    public partial class Application
    {
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            var xaml = Xaml.Read(Assembly.Load(parts[0]), parts[1]);
            Xaml.Apply(xaml.Root, component, component);
        }
    }

    internal static class Xaml
    {
        public static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        public static XDocument Read(Assembly assembly, string path)
        {
            using (var stream = assembly.GetManifestResourceStream(path))
            {
                return XDocument.Load(stream);
            }
        }

        /// <summary>
        /// The stand-in's type for an element: clr-namespace names its namespace, and the default
        /// namespace is System.Windows.Controls.
        /// </summary>
        public static Type TypeOf(XName name)
        {
            var space = name.NamespaceName.StartsWith("clr-namespace:")
                ? name.NamespaceName.Substring(14).Split(';')[0] : "System.Windows.Controls";
            return typeof(Xaml).Assembly.GetType(space + "." + name.LocalName, true);
        }

        public static void Apply(XElement xml, object target, object owner)
        {
            foreach (var attribute in xml.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                var name = attribute.Name.LocalName;
                var value = attribute.Value;
                if (attribute.Name == X + "Name")
                {
                    ((FrameworkElement)target).Name = value;
                    continue;
                }
                // Bound values such as bindings and resources are skipped, so those properties
                // keep their defaults, where the runtime would resolve them.
                if (attribute.Name.Namespace != XNamespace.None || name.Contains('.') || value.StartsWith("{"))
                {
                    continue;
                }
                var handler = target.GetType().GetEvent(name);
                var property = target.GetType().GetProperty(name);
                if (handler != null)
                {
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, owner, value));
                }
                else if (property != null && property.CanWrite)
                {
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    // Only enums and values that Convert.ChangeType supports are turned from text
                    // here; the runtime also uses type converters for other types.
                    property.SetValue(target, type.IsEnum ? Enum.Parse(type, value)
                        : type == typeof(object) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
                }
            }
            foreach (var child in xml.Elements().Where(e => !e.Name.LocalName.Contains('.')))
            {
                var element = (FrameworkElement)Activator.CreateInstance(TypeOf(child.Name));
                element.Parent = (FrameworkElement)target;
                element.Parent.Children.Add(element);
                Apply(child, element, owner);
            }
        }
    }
}
