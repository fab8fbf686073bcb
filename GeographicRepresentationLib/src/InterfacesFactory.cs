/*
 * Builds the editable and list view models handed out through the shared interfaces, as a lazily
 * created singleton. The add methods create a fresh model object with a new id and pass the parent
 * id along, so the view model attaches the object to that parent on Save. The edit methods fetch
 * the existing object from DataManager and wrap it in edit mode.
 */
using System;
using GeographicRepresentation.Interfaces;
using GeographicRepresentation.Lib.Model;
using GeographicRepresentation.Lib.ViewModel;

namespace GeographicRepresentation.Lib
{
    public class InterfacesFactory
    {
        private static InterfacesFactory m_Instance;
        public static InterfacesFactory Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new InterfacesFactory();
                }

                return m_Instance;
            }
        }

        private InterfacesFactory()
        { 
        }

        public IEditableCityViewModel GetEditableCityViewModelForAdd(Guid countryId)
        {
            City city = new City();
            
            return new EditableCityViewModel(city, countryId);
        }

        /// <summary>
        /// The id must exist. An unknown id yields null from GetCity, and the edit constructor's
        /// copy of that null then throws.
        /// </summary>
        public IEditableCityViewModel GetEditableCityViewModelForEdit(Guid cityId)
        {
            City city = DataManager.Instance.GetCity(cityId);

            return new EditableCityViewModel(city);
        }

        public IEditableCountryViewModel GetEditableCountryViewModelForAdd(Guid continentId)
        {
            Country country = new Country();

            return new EditableCountryViewModel(country, continentId);
        }

        public IEditableCountryViewModel GetEditableCountryViewModelForEdit(Guid countryId)
        {
            Country country = DataManager.Instance.GetCountry(countryId);

            return new EditableCountryViewModel(country);
        }

        /// <summary>
        /// A continent has no parent, so add versus edit is passed as a flag; false makes Save
        /// register the continent through AddContinent.
        /// </summary>
        public IEditableContinentViewModel GetEditableContinentViewModelForAdd()
        {
            Continent continent = new Continent();

            return new EditableContinentViewModel(continent, false);
        }

        public IEditableContinentViewModel GetEditableContinentViewModelForEdit(Guid continentId)
        {
            Continent continent = DataManager.Instance.GetContinent(continentId);

            return new EditableContinentViewModel(continent, true);
        }

        public IContinentsListViewModel GetContinentsListViewModel()
        {
            return new ContinentsListViewModel();
        }
    }
}
