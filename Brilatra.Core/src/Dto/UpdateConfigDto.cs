namespace Brilatra.Core.Dto
{
    /// <summary>
    /// 升级设置
    /// </summary>
    public class UpdateConfigDto
    {
        /// <summary>
        /// Address of the update server's version file; no update check is made while it is empty.
        /// </summary>
        public string UpdateUrl { get; set; }

        /// <summary>
        /// 自动下载
        /// </summary>
        public bool IsAutoDownload { get; set; }

        /// <summary>
        /// 自动安装
        /// </summary>
        public bool IsAutoSetup { get; set; }
    }
}
