namespace Brilatra.Core.Dto
{
    /// <summary>
    /// The version file of the update server: the newest version and where its package is.
    /// </summary>
    public class DownloadConfigDto
    {
        public string LatestVersion { get; set; }

        public string DownloadUrl { get; set; }
    }
}
