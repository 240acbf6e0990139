// Stand-in for the Windows Phone runtime: the application, its resources, and the files of the
// app's package, which lie in the program's folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Resources;

namespace System.Windows
{
    public partial class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        /// <summary>
        /// Opens the package file that the relative Uri names, or gives null when there is none.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            var path = Path.Combine(AppContext.BaseDirectory, uriResource.OriginalString.TrimStart('/'));
            return File.Exists(path) ? new StreamResourceInfo(File.OpenRead(path), null) : null;
        }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get
            {
                object value;
                return TryGetValue(key, out value) ? value : null;
            }
            set { base[key] = value; }
        }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream, string contentType)
        {
            Stream = stream;
            ContentType = contentType;
        }

        public Stream Stream { get; private set; }

        public string ContentType { get; private set; }
    }
}

namespace System.Windows.Media
{
    public abstract class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : System.Windows.Media.ImageSource
    {
        /// <summary>
        /// The image's bytes, read whole from the source.
        /// </summary>
        public byte[] Data { get; private set; }

        /// <summary>
        /// The name of the file the image was read from, where the source was a file.
        /// </summary>
        public string SourceName { get; private set; }

        public void SetSource(Stream streamSource)
        {
            using (var copy = new MemoryStream())
            {
                streamSource.CopyTo(copy);
                Data = copy.ToArray();
            }
            var file = streamSource as FileStream;
            SourceName = file != null ? Path.GetFileName(file.Name) : null;
        }
    }
}
