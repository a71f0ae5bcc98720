using Brilatra.Core.Dto;
using Brilatra.Core.Enums;
using System;
using System.Threading.Tasks;

namespace Brilatra.Core.IService
{
    /// <summary>
    /// 软件升级：version check, package download and install.
    /// </summary>
    public interface IUpdateService
    {
        /// <summary>
        /// The server's version file; null when no address is set, the server is unreachable or
        /// the answer is not valid.
        /// </summary>
        Task<DownloadConfigDto> GetDownloadConfigAsync();

        Task<UpdateConfigDto> GetUpdateConfigAsync();

        Task SaveUpdateConfigAsync(UpdateConfigDto updateConfig);

        /// <summary>
        /// True when the file at path has the length that the server gives for url.
        /// </summary>
        Task<bool> CheckIsDownloadOverAsync(string url, string path);

        Task DownloadFileAsync(string url, string path, Action<int> progress, Action<DownloadStateEnum> state);

        Task ExtracteZipAndSetupAsync(string version);

        /// <summary>
        /// No newer version exists: downloaded packages are deleted.
        /// </summary>
        void UpdateOver();
    }
}
