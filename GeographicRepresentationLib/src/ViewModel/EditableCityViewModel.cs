/*
 * Editable city view with two modes chosen by the constructor. A non-empty country id means the
 * city is new, and Save appends it to that country's Cities list. The single-argument form edits
 * an existing city and keeps a copy of its values for Cancel. Setters write straight into the
 * wrapped City, so edits are visible before Save; Save then writes the whole store to the file and
 * raises OnSaveCompleted with true.
 */
using System;

using GeographicRepresentation.Lib.Model;
using GeographicRepresentation.Interfaces;

namespace GeographicRepresentation.Lib.ViewModel
{
    public class EditableCityViewModel : CityViewModel, IEditableCityViewModel
    {
        /// <summary>
        /// Guid.Empty means edit mode, or an add that has already been saved; any other value is
        /// the country the new city goes into.
        /// </summary>
        private Guid m_CountryId;
        /// <summary>
        /// Snapshot taken by the copy constructor; null when the view was made for adding.
        /// </summary>
        private City m_OrigCity;

        public EditableCityViewModel(City city)
            : base(city)
        {
            m_CountryId = Guid.Empty;
            m_OrigCity = new City(city);
        }

        public EditableCityViewModel(City city, Guid countryId)
            : base(city)
        {
            m_CountryId = countryId;
        }

        #region IEditableCityViewModel Members

        public void Save()
        {
            if (m_CountryId != Guid.Empty)
            {
                // The country must still exist; a null result here would throw on the Cities
                // access.
                Country country = DataManager.Instance.GetCountry(m_CountryId);
                country.Cities.Add(City);
                // The city is in its country's list now, so a further Save is an edit.
                m_CountryId = Guid.Empty;
            }

            DataManager.Instance.SaveDataIntoStorage();

            // dispatch an event if we are registered
            if (OnSaveCompleted != null)
            {
                OnSaveCompleted(true);
            }
        }

        public void Cancel()
        {
            // Restores the fields kept by the edit constructor; a new city has none to restore.
            if (m_OrigCity != null)
            {
                City.Name = m_OrigCity.Name;
                City.Population = m_OrigCity.Population;
                City.TimeZone = m_OrigCity.TimeZone;
            }
        }

        public event OperationCompletedDelegate OnSaveCompleted;

        #endregion

        #region CityViewModel Overrides

        public override string CityName
        {
            get
            {
                return base.CityName;
            }
            set
            {
                City.Name = value;
            }
        }

        public override int Population
        {
            get
            {
                return base.Population;
            }
            set
            {
                City.Population = value;
            }
        }

        public override short TimeZone
        {
            get
            {
                return base.TimeZone;
            }
            set
            {
                City.TimeZone = value;
            }
        }
        #endregion
    }
}
