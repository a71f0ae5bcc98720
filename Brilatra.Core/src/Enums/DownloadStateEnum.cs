/*
 * States of an update package download; a failed download returns to Download.
 */
namespace Brilatra.Core.Enums
{
    /// <summary>
    /// 升级包下载状态
    /// </summary>
    public enum DownloadStateEnum
    {
        None = 0,
        Download,
        Downloading,
        UpdateOver
    }
}
