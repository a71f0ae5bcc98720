/*
 * Keeps the session's customer and three cascading region lists. Choosing a country loads its
 * province file and refills Provinces, and choosing a province refills Cities. Each choice writes
 * its name into the customer and clears the names below it. Load rebuilds the lists from the
 * stored names in that order, so a saved country, province and city are selected again.
 * JumpCommand turns a step name into a NavigationViewEnum value and publishes it through the event
 * aggregator.
 */
using Brilatra.Common;
using Brilatra.Core.Entity;
using Brilatra.Core.Enums;
using Brilatra.Core.Events.Events;
using Brilatra.Core.Utils;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brilatra.ViewModels
{
    /// <summary>
    /// The current customer, with country, province and city chosen from the region lists, and
    /// the jumps to the fitting steps.
    /// </summary>
    public class HomeViewModel : BindableBase, ILoadWhenShown
    {
        private readonly IEventAggregator eventAggregator;

        public HomeViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            // Enum.Parse is case-sensitive and throws ArgumentException for a name that is not a
            // NavigationViewEnum member, so the command parameter must match a member name
            // exactly.
            JumpCommand = new DelegateCommand<string>(name => eventAggregator.GetEvent<HomeViewTitleChangedEvent>().Publish(Enum.Parse<NavigationViewEnum>(name)));
        }

        /// <summary>
        /// Publishes HomeViewTitleChangedEvent for the step named by the parameter.
        /// </summary>
        public DelegateCommand<string> JumpCommand { get; }

        /// <summary>
        /// The localized labels are read once, when the view model is built.
        /// </summary>
        public List<string> SexList { get; } = new List<string> { LanguageManager.Instance["Common_Sex_Male"], LanguageManager.Instance["Common_Sex_Female"] };

        private CustomerInfoDto _customer;
        public CustomerInfoDto Customer
        {
            get { return _customer; }
            set { _customer = value; RaisePropertyChanged(); }
        }

        private List<ClassCode> _countries;
        public List<ClassCode> Countries
        {
            get { return _countries; }
            set { _countries = value; RaisePropertyChanged(); }
        }

        private List<ClassCode> _provinces;
        public List<ClassCode> Provinces
        {
            get { return _provinces; }
            set { _provinces = value; RaisePropertyChanged(); }
        }

        private List<ClassCode> _cities;
        public List<ClassCode> Cities
        {
            get { return _cities; }
            set { _cities = value; RaisePropertyChanged(); }
        }

        private ClassCode _selectedCountry;
        public ClassCode SelectedCountry
        {
            get { return _selectedCountry; }
            set
            {
                _selectedCountry = value;
                RaisePropertyChanged();
                // A null choice leaves the customer and the lower lists untouched. Load causes
                // this when no stored name matches.
                if (value != null)
                {
                    // Customer must already be set, as Load does, or this line throws
                    // NullReferenceException.
                    Customer.Country = value.Name;
                    // The old province, city and city list belong to the previous country.
                    // Provinces is replaced two lines below.
                    Customer.Province = null;
                    Customer.City = null;
                    Cities = null;
                    // Stored in the session before GetProvinceList runs. GetProvinceList and the
                    // later GetCityList calls are given no file of their own.
                    AppSession.ProvinceList = RegionUtil.ReadRegionJsonFile(value.JsonFile);
                    Provinces = RegionUtil.GetProvinceList();
                }
            }
        }

        private ClassCode _selectedProvince;
        public ClassCode SelectedProvince
        {
            get { return _selectedProvince; }
            set
            {
                _selectedProvince = value;
                RaisePropertyChanged();
                if (value != null)
                {
                    Customer.Province = value.Name;
                    Customer.City = null;
                    // The city list comes from the chosen province's code, not its name.
                    Cities = RegionUtil.GetCityList(value.Code);
                }
            }
        }

        private ClassCode _selectedCity;
        public ClassCode SelectedCity
        {
            get { return _selectedCity; }
            set
            {
                _selectedCity = value;
                RaisePropertyChanged();
                if (value != null)
                {
                    // Only the city name changes; the country and province stay as chosen.
                    Customer.City = value.Name;
                }
            }
        }

        /// <summary>
        /// Reads the session's customer again, making one when there is none.
        /// </summary>
        public void Load()
        {
            AppSession.CustomerInfoDto ??= new CustomerInfoDto();
            Customer = AppSession.CustomerInfoDto;
            // The country file is read once per session and reused on later loads.
            AppSession.CountryOrDistrict ??= RegionUtil.ReadCountryOrDistrictJsonFile("Country.json");

            // Copied first because setting SelectedCountry clears Customer.Province and
            // Customer.City. For a saved customer with province P and city C, these locals still
            // hold P and C when the province and city are selected below.
            string province = Customer.Province;
            string city = Customer.City;
            // Cleared so that when no country matches, Provinces stays null and the two lines
            // below select nothing.
            Provinces = null;
            Cities = null;
            Countries = RegionUtil.GetCountryOrDistrictList();
            // An empty or unknown stored country gives null here, so no province file is read.
            SelectedCountry = Countries.FirstOrDefault(x => x.Name == Customer.Country);
            SelectedProvince = Provinces?.FirstOrDefault(x => x.Name == province);
            SelectedCity = Cities?.FirstOrDefault(x => x.Name == city);
        }
    }
}
