using System.Collections.Generic;

namespace Brilatra.Core.Dto
{
    /// <summary>
    /// 国家/省/市，名称分中文、英文、泰文
    /// </summary>
    public class RegionInfo
    {
        public string Code { get; set; }

        public string Name { get; set; }

        public string En { get; set; }

        public string Th_TH { get; set; }

        /// <summary>
        /// The region file of a country's provinces.
        /// </summary>
        public string JsonFile { get; set; }

        public List<RegionInfo> Cities { get; set; }
    }

    /// <summary>
    /// Country.json
    /// </summary>
    public class CountryOrDistrict
    {
        public List<RegionInfo> List { get; set; }
    }

    /// <summary>
    /// The provinces of one country.
    /// </summary>
    public class RegionList
    {
        public List<RegionInfo> List { get; set; }
    }
}
