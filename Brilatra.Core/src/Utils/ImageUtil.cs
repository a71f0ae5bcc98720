/*
 * Converts between Base64 text and WPF images: a Base64 string is decoded into an ImageSource, and
 * an image file's bytes are encoded as Base64.
 */
using System;
using System.IO;
using System.Windows.Media;

namespace Brilatra.Core.Utils
{
    public static class ImageUtil
    {

        /// <summary>
        /// 将Base64字符串转换为ImageSource
        /// </summary>
        /// <param name="base64String"></param>
        /// <returns></returns>
        public static ImageSource ConvertToImageSource(string base64String)
        {
            // Null or empty input returns null. Malformed Base64 makes Convert.FromBase64String
            // throw a FormatException.
            if (string.IsNullOrEmpty(base64String))
            {
                return null;
            }

            var bytes = Convert.FromBase64String(base64String);
            var stream = new MemoryStream(bytes);
            var imageSourceConverter = new ImageSourceConverter();

            // Returns null when the converted object is not an ImageSource.
            return imageSourceConverter.ConvertFrom(stream) as ImageSource;
        }

        /// <summary>
        /// 将图片文件转换为Base64字符串
        /// </summary>
        /// <param name="imageFilePath"></param>
        /// <returns></returns>
        public static string ConvertToBase64(string imageFilePath)
        {
            return Convert.ToBase64String(File.ReadAllBytes(imageFilePath));
        }
    }
}
