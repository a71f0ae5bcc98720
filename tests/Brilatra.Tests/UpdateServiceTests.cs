/*
 * Checks UpdateService end to end against a local stub server. Each test gets a temporary data
 * folder holding two zip packages, the stub serving that folder on a free loopback port, and a
 * service whose FileManager places downloads under the data folder. The tests cover saving the
 * update address, reading the version file, downloading with progress and state callbacks,
 * checking that a download is complete, and extracting and cleaning up a package. Dispose stops
 * the server before deleting the folder the server serves from.
 */
using Brilatra.Core.Dto;
using Brilatra.Core.Enums;
using Brilatra.Core.Service;
using Brilatra.Core.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UpdateServerStub;
using Xunit;

namespace Brilatra.Tests
{
    public sealed class UpdateServiceTests : IDisposable
    {
        private readonly TempDataFolder data = new TempDataFolder();
        private readonly string packages;
        private readonly UpdateServer server;
        private readonly FileManager fileManager = new FileManager();
        private readonly UpdateService service;

        public UpdateServiceTests()
        {
            packages = Directory.CreateDirectory(Path.Combine(data.Path, "packages")).FullName;
            // Versions 1.9.0 and 2.1.0 are served. The tests expect the version file to report
            // 2.1.0 as the latest.
            MakePackage("1.9.0", "old.txt");
            MakePackage("2.1.0", "readme.txt");
            server = new UpdateServer(packages, FreePort());
            server.Start();
            service = new UpdateService(fileManager);
        }

        private void MakePackage(string version, string entryName)
        {
            using var zip = ZipFile.Open(Path.Combine(packages, version + ".zip"), ZipArchiveMode.Create);
            // No compression keeps the zip at about 400,000 bytes, large enough for several
            // progress reports.
            using var entry = zip.CreateEntry(entryName, CompressionLevel.NoCompression).Open();
            var bytes = new byte[400_000];
            // The fixed seed makes every package the same on each run.
            new Random(1).NextBytes(bytes);
            entry.Write(bytes);
        }

        private static int FreePort()
        {
            // Port 0 makes the operating system pick an unused port, which is read back and then
            // released.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            server.Dispose();
            data.Dispose();
        }

        [Fact]
        public async Task Reads_the_version_file_at_the_saved_address()
        {
            // No config has been saved yet, so IsAutoDownload reads false.
            Assert.False((await service.GetUpdateConfigAsync()).IsAutoDownload);
            await service.SaveUpdateConfigAsync(new UpdateConfigDto { UpdateUrl = server.BaseUrl + "latest.json", IsAutoSetup = true });

            var config = await service.GetDownloadConfigAsync();

            Assert.True((await service.GetUpdateConfigAsync()).IsAutoSetup);
            Assert.Equal("2.1.0", config.LatestVersion);
            // The download address is built from the version file's folder and the version, with
            // ".zip" appended.
            Assert.Equal(server.BaseUrl + "2.1.0.zip", config.DownloadUrl);
        }

        [Fact]
        public async Task Version_file_is_null_without_address_server_or_valid_answer()
        {
            // With no saved address, the call returns null.
            Assert.Null(await service.GetDownloadConfigAsync());

            // Nothing listens on a fresh free port, so the request fails and null is returned.
            await service.SaveUpdateConfigAsync(new UpdateConfigDto { UpdateUrl = $"http://127.0.0.1:{FreePort()}/latest.json" });
            Assert.Null(await service.GetDownloadConfigAsync());

            // The zip is not a valid version file, so parsing fails and null is returned.
            await service.SaveUpdateConfigAsync(new UpdateConfigDto { UpdateUrl = server.BaseUrl + "2.1.0.zip" });
            Assert.Null(await service.GetDownloadConfigAsync());
        }

        [Fact]
        public async Task Download_reports_progress_and_states_and_is_then_recognised()
        {
            string url = server.BaseUrl + "2.1.0.zip";
            string path = fileManager.GetUpdateZipPathByVersion("2.1.0");
            var percents = new List<int>();
            var states = new List<DownloadStateEnum>();
            // Nothing has been downloaded yet, so the check is false.
            Assert.False(await service.CheckIsDownloadOverAsync(url, path));

            await service.DownloadFileAsync(url, path, percents.Add, states.Add);

            // One Downloading state is followed by UpdateOver when the download finishes.
            Assert.Equal(new[] { DownloadStateEnum.Downloading, DownloadStateEnum.UpdateOver }, states);
            Assert.True(percents.Count > 1);
            // The final progress report is 100, after at least one earlier report.
            Assert.Equal(100, percents[^1]);
            Assert.Equal(File.ReadAllBytes(Path.Combine(packages, "2.1.0.zip")), File.ReadAllBytes(path));
            Assert.True(await service.CheckIsDownloadOverAsync(url, path));

            File.WriteAllBytes(path, new byte[10]);
            // Ten bytes no longer match the served file, so the download no longer counts as
            // complete.
            Assert.False(await service.CheckIsDownloadOverAsync(url, path));
        }

        [Fact]
        public async Task Failed_download_leaves_no_file_and_goes_back_to_Download()
        {
            string path = fileManager.GetUpdateZipPathByVersion("3.0.0");
            var states = new List<DownloadStateEnum>();

            // The server has no 3.0.0 package, so the download fails.
            await service.DownloadFileAsync(server.BaseUrl + "3.0.0.zip", path, p => { }, states.Add);

            // On failure the state returns to Download and the partial file is removed.
            Assert.Equal(new[] { DownloadStateEnum.Downloading, DownloadStateEnum.Download }, states);
            Assert.Empty(Directory.GetFiles(fileManager.GetUpdateDir()));
        }

        [Fact]
        public async Task Package_is_extracted_beside_it_and_removed_when_no_update_is_left()
        {
            // The package is placed at the path where the service expects a finished download.
            File.Copy(Path.Combine(packages, "2.1.0.zip"), fileManager.GetUpdateZipPathByVersion("2.1.0"));

            await service.ExtracteZipAndSetupAsync("2.1.0");

            // Files are extracted into a folder named after the version, inside the Update folder.
            Assert.True(File.Exists(Path.Combine(data.Path, "Update", "2.1.0", "readme.txt")));

            service.UpdateOver();

            // UpdateOver removes the whole Update folder.
            Assert.False(Directory.Exists(Path.Combine(data.Path, "Update")));
        }

        [Fact]
        public async Task Setup_without_the_downloaded_package_extracts_nothing()
        {
            await service.ExtracteZipAndSetupAsync("2.1.0");

            // Without the zip, nothing is extracted and the update folder stays empty.
            Assert.Empty(Directory.GetFileSystemEntries(fileManager.GetUpdateDir()));
        }
    }
}
