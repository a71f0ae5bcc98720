/*
 * Loads region data from JSON files under the application's Resources\Json folder, and turns the
 * country and province lists held in AppSession into ClassCode items named in AppSession.Language.
 * The two Read methods only deserialize and return; they store nothing. The Get methods read only
 * AppSession.CountryOrDistrict and AppSession.ProvinceList, so until those are set they return an
 * empty list or null. Every Get method picks the display name the same way: zh_CN uses Name, en_US
 * uses En, th_TH uses Th_TH, and any other language falls back to Name. Lookups by name accept
 * Name or Th_TH, and cities are reached only through their province.
 */
using Brilatra.Core.Dto;
using Brilatra.Core.Entity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Brilatra.Core.Utils
{
    /// <summary>
    /// 地区信息工具类
    /// </summary>
    public class RegionUtil
    {
        /// <summary>
        /// 从Resources/Json目录中读取Country.json文件
        /// </summary>
        /// <returns></returns>
        public static CountryOrDistrict ReadCountryOrDistrictJsonFile(string countryOrDistrictName)
        {
            // The folder part is joined with a backslash, so the path has Windows form.
            // countryOrDistrictName is the file name inside that folder, and the result is
            // resolved against the application's base directory rather than the current working
            // directory.
            string targetPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources\\Json" , countryOrDistrictName);
            // A missing file yields null instead of an exception, but a file that exists and holds
            // malformed JSON still makes JsonConvert throw.
            if (File.Exists(targetPath))
            {
                //读取文件
                return JsonConvert.DeserializeObject<CountryOrDistrict>(File.ReadAllText(targetPath));
            }
            return null;
        }

        /// <summary>
        /// 从Resources/Json目录中读取Region.json文件
        /// </summary>
        /// <returns></returns>
        public static RegionList ReadRegionJsonFile(string regionName)
        {
            // Same lookup as for the country file, but the JSON is mapped onto RegionList; callers
            // must check for null.
            string targetPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources\\Json", regionName);
            if (File.Exists(targetPath))
            {
                //读取文件
                return JsonConvert.DeserializeObject<RegionList>(File.ReadAllText(targetPath));
            }
            return null;
        }

        /// <summary>
        /// 获取国家/洲列表
        /// </summary>
        /// <returns></returns>
        public static List<ClassCode> GetCountryOrDistrictList()
        {
            // The list is created up front, so callers get a non-null list that is empty when no
            // country data is loaded.
            List<ClassCode> countryOrDistrictList = new List<ClassCode>();
            ClassCode classCode = null;
            // Both the container and its List are checked, since either may be missing.
            if (AppSession.CountryOrDistrict != null && AppSession.CountryOrDistrict.List != null)
            {
                // AppSession.Language must be non-null here because Equals is called on it. The
                // branches differ only in which name field becomes ClassCode.Name.
                if (AppSession.Language.Equals(AppConstant.Language_zh_CN))
                {
                    foreach (var item in AppSession.CountryOrDistrict.List)
                    {
                        classCode = new ClassCode();
                        classCode.ClassCodeType = "Country";
                        classCode.Name = item.Name;
                        // JsonFile is copied unchanged in every language, so the file reference
                        // does not depend on the display language.
                        classCode.JsonFile = item.JsonFile;
                        countryOrDistrictList.Add(classCode);
                    }
                }
                else if (AppSession.Language.Equals(AppConstant.Language_en_US))
                {
                    foreach (var item in AppSession.CountryOrDistrict.List)
                    {
                        classCode = new ClassCode();
                        classCode.ClassCodeType = "Country";
                        classCode.Name = item.En;
                        classCode.JsonFile = item.JsonFile;
                        countryOrDistrictList.Add(classCode);
                    }
                }
                else if (AppSession.Language.Equals(AppConstant.Language_th_TH))
                {
                    foreach (var item in AppSession.CountryOrDistrict.List)
                    {
                        classCode = new ClassCode();
                        classCode.ClassCodeType = "Country";
                        classCode.Name = item.Th_TH;
                        classCode.JsonFile = item.JsonFile;
                        countryOrDistrictList.Add(classCode);
                    }
                }
                else
                {
                    // Unrecognised languages fall back to the Name field, the same result as the
                    // zh_CN branch.
                    foreach (var item in AppSession.CountryOrDistrict.List)
                    {
                        classCode = new ClassCode();
                        classCode.ClassCodeType = "Country";
                        classCode.Name = item.Name;
                        classCode.JsonFile = item.JsonFile;
                        countryOrDistrictList.Add(classCode);
                    }
                }
            }
            return countryOrDistrictList;
        }

        /// <summary>
        /// 根据名称获取国家/洲信息
        /// </summary>
        /// <param name="countryOrDistrictName">国家/洲名称:包含多语言[zh/th]</param>
        /// <returns></returns>
        public static ClassCode GetCountryOrDistrictByName(string countryOrDistrictName)
        {
            // Stays null when nothing is loaded or no entry matches, so callers must null-check
            // the result.
            ClassCode classCode = null;
            if (AppSession.CountryOrDistrict != null && AppSession.CountryOrDistrict.List != null)
            {
                // The search matches Name or Th_TH only, never En; for example, passing an entry's
                // En value finds nothing and the method returns null. Equals is called on the Name
                // and Th_TH of each entry checked, so those must not be null, and the first match
                // in list order wins.
                RegionInfo region = AppSession.CountryOrDistrict.List.Where(x => x.Name.Equals(countryOrDistrictName) || x.Th_TH.Equals(countryOrDistrictName)).FirstOrDefault();
                if(region!= null)
                {
                    classCode = new ClassCode();
                    // The returned Name is in the current language, not the language used for the
                    // search: looking an entry up by its Th_TH value while the language is en_US
                    // returns its En value.
                    if (AppSession.Language.Equals(AppConstant.Language_zh_CN))
                    {
                        classCode.ClassCodeType = "Country";
                        classCode.Name = region.Name;
                        classCode.JsonFile = region.JsonFile;
                    }
                    else if (AppSession.Language.Equals(AppConstant.Language_en_US))
                    {
                        classCode.ClassCodeType = "Country";
                        classCode.Name = region.En;
                        classCode.JsonFile = region.JsonFile;
                    }
                    else if (AppSession.Language.Equals(AppConstant.Language_th_TH))
                    {
                        classCode.ClassCodeType = "Country";
                        classCode.Name = region.Th_TH;
                        classCode.JsonFile = region.JsonFile;
                    }
                    else
                    {
                        classCode.ClassCodeType = "Country";
                        classCode.Name = region.Name;
                        classCode.JsonFile = region.JsonFile;
                    }
                }
                
            }
            return classCode;
        }

        /// <summary>
        /// 获取省/直辖市列表
        /// </summary>
        /// <returns></returns>
        public static List<ClassCode> GetProvinceList()
        {
            // Province items carry Code as well as Name, but no JsonFile.
            List<ClassCode> provinceList = new List<ClassCode>();
            ClassCode classCode = null;
            if (AppSession.ProvinceList != null && AppSession.ProvinceList.List != null)
            {
                if (AppSession.Language.Equals(AppConstant.Language_zh_CN))
                {
                    foreach (var item in AppSession.ProvinceList.List)
                    {
                        classCode = new ClassCode();
                        classCode.ClassCodeType = "Province";
                        // Code is copied the same way for every language, so it stays a
                        // language-independent key that GetCityList also accepts.
                        classCode.Code = item.Code;
                        classCode.Name = item.Name;
                        provinceList.Add(classCode);
                    }
                }
                else if (AppSession.Language.Equals(AppConstant.Language_en_US))
                {
                    foreach (var item in AppSession.ProvinceList.List)
                    {
                        classCode = new ClassCode();
                        classCode.ClassCodeType = "Province";
                        classCode.Code = item.Code;
                        classCode.Name = item.En;
                        provinceList.Add(classCode);
                    }
                }
                else if (AppSession.Language.Equals(AppConstant.Language_th_TH))
                {
                    foreach (var item in AppSession.ProvinceList.List)
                    {
                        classCode = new ClassCode();
                        classCode.ClassCodeType = "Province";
                        classCode.Code = item.Code;
                        classCode.Name = item.Th_TH;
                        provinceList.Add(classCode);
                    }
                }
                else
                {
                    foreach (var item in AppSession.ProvinceList.List)
                    {
                        classCode = new ClassCode();
                        classCode.ClassCodeType = "Province";
                        classCode.Code = item.Code;
                        classCode.Name = item.Name;
                        provinceList.Add(classCode);
                    }
                }
            }
            return provinceList;
        }

        /// <summary>
        /// 根据省代码或省名称获取市列表
        /// </summary>
        /// <param name="provinceCodeOrName"></param>
        /// <returns></returns>
        public static List<ClassCode> GetCityList(string provinceCodeOrName)
        {
            // Returned as-is, and empty, when no province data is loaded or no province matches.
            List<ClassCode> cityList = new List<ClassCode>();
            ClassCode classCode = null;
            if (AppSession.ProvinceList != null && AppSession.ProvinceList.List != null)
            {
                // The argument is compared with Code, then Name, then Th_TH; the En value is not
                // accepted. For example, passing a province's Code or its Th_TH name returns the
                // same cities.
                RegionInfo regionInfo = AppSession.ProvinceList.List.Where(x => x.Code.Equals(provinceCodeOrName) || x.Name.Equals(provinceCodeOrName) || x.Th_TH.Equals(provinceCodeOrName)).FirstOrDefault();
                // An unknown province gives an empty list rather than null.
                if (regionInfo == null) return cityList;
                // The matched province's Cities must be non-null, since they are enumerated
                // directly.
                if (AppSession.Language.Equals(AppConstant.Language_zh_CN))
                {
                    foreach (var item in regionInfo.Cities)
                    {
                        classCode = new ClassCode();
                        // City items are tagged with the literal type "Code" and get only a Name,
                        // with no Code value.
                        classCode.ClassCodeType = "Code";
                        classCode.Name = item.Name;
                        cityList.Add(classCode);
                    }
                }
                else if (AppSession.Language.Equals(AppConstant.Language_en_US))
                {
                    foreach (var item in regionInfo.Cities)
                    {
                        classCode = new ClassCode();
                        classCode.ClassCodeType = "Code";
                        classCode.Name = item.En;
                        cityList.Add(classCode);
                    }
                }
                else if (AppSession.Language.Equals(AppConstant.Language_th_TH))
                {
                    foreach (var item in regionInfo.Cities)
                    {
                        classCode = new ClassCode();
                        classCode.ClassCodeType = "Code";
                        classCode.Name = item.Th_TH;
                        cityList.Add(classCode);
                    }
                }
                else
                {
                    foreach (var item in regionInfo.Cities)
                    {
                        classCode = new ClassCode();
                        classCode.ClassCodeType = "Code";
                        classCode.Name = item.Name;
                        cityList.Add(classCode);
                    }
                }
            }
            return cityList;
        }
    }
}
