/*
 * Loads images packaged with the app. GetResourcesImage puts a folder taken from the application
 * resources in front of the file name. The string overload turns the path into a relative Uri, and
 * the Uri overload decodes the resource stream into a BitmapImage.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows.Resources;
using System.Windows.Media.Imaging;
using System.Windows;

namespace BriveTra
{
    /// <summary>
    /// 本地文件读取
    /// </summary>
    public static class LocalFile
    {
        #region 图片读取

        /// <summary>
        /// 获取内置资源图片
        /// </summary>
        /// <param name="filename">图片资源名称[+大小标志]</param>
        /// <returns></returns>
        public static BitmapImage GetResourcesImage(string filename)
        {
            // The as cast gives null for a missing or non-string resource, so both cases fall back
            // to the default folder; the prefix is concatenated as is, so it must end with a
            // slash.
            var filepath = Application.Current.Resources["ResourcesPath"] as string;
            if (string.IsNullOrEmpty(filepath))
            {
                filepath = "Resources/";
            }
            return GetImage(filepath + filename);
        }
        /// <summary>
        /// 获取内置资源图片
        /// </summary>
        /// <param name="filePath">图片路径(及尺寸标志)</param>
        /// <returns></returns>
        public static BitmapImage GetImage(string filePath)
        {
            return GetImage(new Uri(filePath, UriKind.Relative));
        }
        /// <summary>
        /// 获取内置资源图片
        /// </summary>
        /// <param name="imgUri">图片资源路径(及尺寸标志)</param>
        /// <returns></returns>
        public static BitmapImage GetImage(Uri imgUri)
        {
            StreamResourceInfo imgResInfo = Application.GetResourceStream(imgUri);
            BitmapImage bitmap = new BitmapImage();
            // The using block closes the resource stream once SetSource has read from it.
            using (imgResInfo.Stream)
            {
                bitmap.SetSource(imgResInfo.Stream);
            }
            return bitmap;
        }
        #endregion
    }
}
