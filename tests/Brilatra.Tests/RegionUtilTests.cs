/*
 * Checks RegionUtil's country, province and city lists and lookups against the JSON files shipped
 * with the tests. The constructor runs before each test: it makes the files reachable and loads
 * Country.json and China.json into AppSession, where the Get methods read them. Names follow
 * AppSession.Language. Lookups by name match only a code, a Chinese name or a Thai name.
 */
using Brilatra.Core.Utils;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Brilatra.Tests
{
    public class RegionUtilTests
    {
        public RegionUtilTests()
        {
            ShowJsonWhereTheCodeLooks();
            // The list and lookup methods read from these session properties, so they must be
            // filled before any test calls them.
            AppSession.CountryOrDistrict = RegionUtil.ReadCountryOrDistrictJsonFile("Country.json");
            AppSession.ProvinceList = RegionUtil.ReadRegionJsonFile("China.json");
        }

        /// <summary>
        /// The code looks in "Resources\Json", which is one folder name outside Windows.
        /// </summary>
        internal static void ShowJsonWhereTheCodeLooks()
        {
            string lookedIn = Path.Combine(AppContext.BaseDirectory, "Resources\\Json");
            // On Windows the backslash already separates folders, so no copy is needed there.
            if (Path.DirectorySeparatorChar != '\\')
            {
                Directory.CreateDirectory(lookedIn);
                foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "Json")))
                {
                    // Overwriting allows the copy to run again for each test instance and from
                    // ProgramTests.
                    File.Copy(file, Path.Combine(lookedIn, Path.GetFileName(file)), true);
                }
            }
        }

        [Theory]
        [InlineData("zh-CN", "中国", "北京市", "广州市")]
        [InlineData("en-US", "China", "Beijing", "Guangzhou")]
        [InlineData("th-TH", "จีน", "ปักกิ่ง", "กว่างโจว")]
        public void Lists_are_named_in_the_session_language(string language, string country, string province, string city)
        {
            AppSession.Language = language;

            var countries = RegionUtil.GetCountryOrDistrictList();
            // There are two countries, China first. Each entry names the JSON file that holds its
            // regions.
            Assert.Equal((country, "China.json"), (countries[0].Name, countries[0].JsonFile));
            Assert.Equal(2, countries.Count);
            var provinces = RegionUtil.GetProvinceList();
            Assert.Equal((province, "110000"), (provinces[0].Name, provinces[0].Code));
            // Cities are looked up by province code, and 440000 lists Guangzhou first.
            Assert.Equal(city, RegionUtil.GetCityList("440000")[0].Name);
        }

        [Fact]
        public void Lookups_match_code_chinese_or_thai_names_only()
        {
            AppSession.Language = AppConstant.Language_en_US;

            Assert.Equal("Thailand", RegionUtil.GetCountryOrDistrictByName("ประเทศไทย").Name);
            Assert.Equal("Thailand.json", RegionUtil.GetCountryOrDistrictByName("泰国").JsonFile);
            // The English name is not matched even though English is the session language.
            Assert.Null(RegionUtil.GetCountryOrDistrictByName("Thailand"));
            Assert.Equal(new[] { "Guangzhou", "Shenzhen" }, RegionUtil.GetCityList("广东省").Select(x => x.Name));
            // An English province name finds no province, so the city list is empty rather than
            // null.
            Assert.Empty(RegionUtil.GetCityList("Guangdong"));
            // A missing file yields null instead of an exception.
            Assert.Null(RegionUtil.ReadRegionJsonFile("Nowhere.json"));
        }
    }
}
