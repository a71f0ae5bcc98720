/*
 * Turns a download state into its translated label. None, and any value not listed, falls back to
 * the None text; converting back is not supported.
 */
using Brilatra.Core.Enums;
using Brilatra.Core.Utils;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Brilatra.Common
{
    /// <summary>
    /// Shows a DownloadStateEnum as its translated text.
    /// </summary>
    public class DownloadStateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws when the value is not a DownloadStateEnum, for example a null
            // binding value.
            return LanguageManager.Instance[(DownloadStateEnum)value switch
            {
                DownloadStateEnum.Download => "DownloadStateEnum_Have",
                DownloadStateEnum.Downloading => "DownloadStateEnum_Downloading",
                DownloadStateEnum.UpdateOver => "DownloadStateEnum_Downloaded",
                _ => "DownloadStateEnum_None",
            }];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
