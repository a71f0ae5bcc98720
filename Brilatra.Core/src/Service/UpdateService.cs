/*
 * Reads and writes the update settings as JSON, fetches the server's version file from the
 * configured address, checks and downloads a package over HTTP, then extracts it and starts its
 * installer. GetDownloadConfigAsync takes the address from GetUpdateConfigAsync. DownloadFileAsync
 * reports through the caller's callbacks and puts the package in place only after a complete
 * transfer. ExtracteZipAndSetupAsync and UpdateOver work in FileManager's update folder, which
 * FileManager creates on each call. Failures in the version check, size check and download become
 * null, false or the Download state instead of being thrown.
 */
using Brilatra.Core.Dto;
using Brilatra.Core.Enums;
using Brilatra.Core.IService;
using Brilatra.Core.Utils;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Brilatra.Core.Service
{
    /// <summary>
    /// Update check and install over HTTP. The settings are kept in UpdateConfig.json in the data
    /// folder.
    /// </summary>
    public class UpdateService : IUpdateService
    {
        /// <summary>
        /// One client is shared by every instance for all requests, since HttpClient is meant to be
        /// reused rather than created per call.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();
        private readonly FileManager fileManager;

        public UpdateService(FileManager fileManager)
        {
            this.fileManager = fileManager;
        }

        /// <summary>
        /// AppSession.ApplicationDataPath must be set before any call; the folder is not created
        /// here, so it must already exist before a save.
        /// </summary>
        private static string ConfigPath => Path.Combine(AppSession.ApplicationDataPath, "UpdateConfig.json");

        public async Task<UpdateConfigDto> GetUpdateConfigAsync()
        {
            if (!File.Exists(ConfigPath))
            {
                return new UpdateConfigDto();
            }
            // A file holding the JSON literal null deserializes to null, which is replaced by
            // default settings; malformed JSON throws.
            return JsonConvert.DeserializeObject<UpdateConfigDto>(await File.ReadAllTextAsync(ConfigPath)) ?? new UpdateConfigDto();
        }

        public Task SaveUpdateConfigAsync(UpdateConfigDto updateConfig)
        {
            return File.WriteAllTextAsync(ConfigPath, JsonConvert.SerializeObject(updateConfig, Formatting.Indented));
        }

        public async Task<DownloadConfigDto> GetDownloadConfigAsync()
        {
            var updateConfig = await GetUpdateConfigAsync();
            // A blank or whitespace-only address skips the request.
            if (string.IsNullOrWhiteSpace(updateConfig.UpdateUrl))
            {
                return null;
            }

            try
            {
                // An unreachable server, an error status from GetStringAsync or a body that does
                // not parse all land in the catch and give null.
                return JsonConvert.DeserializeObject<DownloadConfigDto>(await httpClient.GetStringAsync(updateConfig.UpdateUrl));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public async Task<bool> CheckIsDownloadOverAsync(string url, string path)
        {
            // With no local file there is nothing to compare, so no request is sent.
            if (!File.Exists(path))
            {
                return false;
            }

            try
            {
                using var response = await httpClient.SendAsync(new HttpRequestMessage(HttpMethod.Head, url));
                // A missing Content-Length makes the nullable comparison false, so an unknown size
                // never counts as complete; a header of 10485760 against a 10485760-byte file
                // gives true.
                return response.IsSuccessStatusCode && response.Content.Headers.ContentLength == new FileInfo(path).Length;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Streams into path + ".tmp" and moves it to path when complete. The callbacks run on the
        /// caller's context.
        /// </summary>
        public async Task DownloadFileAsync(string url, string path, Action<int> progress, Action<DownloadStateEnum> state)
        {
            // A partial transfer only ever sits in the side file, never at path, where
            // CheckIsDownloadOverAsync would compare its size.
            string tempPath = path + ".tmp";
            state(DownloadStateEnum.Downloading);
            try
            {
                using (var response = await httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                {
                    response.EnsureSuccessStatusCode();
                    // -1 marks an unknown length; progress is then reported once as 0 and not
                    // again.
                    long total = response.Content.Headers.ContentLength ?? -1;
                    using var input = await response.Content.ReadAsStreamAsync();
                    using var output = File.Create(tempPath);
                    var buffer = new byte[81920];
                    long received = 0;
                    int lastPercent = -1;
                    int read;
                    while ((read = await input.ReadAsync(buffer)) > 0)
                    {
                        await output.WriteAsync(buffer.AsMemory(0, read));
                        received += read;
                        // Multiplying before dividing keeps whole-number precision: 5000000 of
                        // 20000000 bytes gives 500000000 / 20000000 = 25. Only a change of percent
                        // is reported, so with an accurate length there are at most 101 calls (0
                        // to 100).
                        int percent = total > 0 ? (int)(received * 100 / total) : 0;
                        if (percent != lastPercent)
                        {
                            lastPercent = percent;
                            progress(percent);
                        }
                    }
                }
                // This runs after the using block, so both streams are closed before the move;
                // overwriting replaces an older package of the same name.
                File.Move(tempPath, path, true);
                state(DownloadStateEnum.UpdateOver);
            }
            catch (Exception)
            {
                // Removes any partial side file and sets the state back to Download.
                File.Delete(tempPath);
                state(DownloadStateEnum.Download);
            }
        }

        /// <summary>
        /// Extracts the package of that version into a folder of the same name beside it and starts
        /// the first installer (.exe or .msi) it holds; nothing happens while it is not downloaded.
        /// </summary>
        public async Task ExtracteZipAndSetupAsync(string version)
        {
            string zipPath = fileManager.GetUpdateZipPathByVersion(version);
            if (!File.Exists(zipPath))
            {
                return;
            }
            string setupDir = Path.Combine(fileManager.GetUpdateDir(), version);
            // Extraction runs on a worker thread; overwriting lets a repeated install reuse the
            // same folder.
            await Task.Run(() => ZipFile.ExtractToDirectory(zipPath, setupDir, true));

            // Paths are sorted by full path and the first one ending in .exe or .msi, in any case,
            // is taken; of setup.msi and tools\x.exe in the version folder, setup.msi sorts first
            // because s comes before t.
            string installer = Directory.GetFiles(setupDir, "*", SearchOption.AllDirectories)
                .OrderBy(x => x)
                .FirstOrDefault(x => x.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) || x.EndsWith(".msi", StringComparison.OrdinalIgnoreCase));
            if (installer != null)
            {
                // The shell is used so that a .msi opens through its associated program, which
                // starting it directly would not do.
                Process.Start(new ProcessStartInfo(installer) { UseShellExecute = true });
            }
        }

        public void UpdateOver()
        {
            // Deletes the whole update folder with every package and extracted folder;
            // GetUpdateDir recreates it first if it is absent.
            FileUtil.DeleteDirectory(fileManager.GetUpdateDir());
        }
    }
}
