/*
 * Editable country view that mirrors the city one. The constructor with a continent id sets up an
 * add, where Save appends the country to that continent's Countries list once. The single-argument
 * constructor sets up an edit, with a snapshot kept for Cancel. Property setters write straight
 * into the wrapped Country, so changes show before Save; Save writes the whole store to the file
 * and then raises OnSaveCompleted with true.
 */
using System;

using GeographicRepresentation.Lib.Model;
using GeographicRepresentation.Interfaces;

namespace GeographicRepresentation.Lib.ViewModel
{
    public class EditableCountryViewModel : CountryViewModel, IEditableCountryViewModel
    {
        /// <summary>
        /// Non-empty only while a new country is waiting for its first Save.
        /// </summary>
        private Guid m_ContinentId;
        private Country m_OrigCountry;

        public EditableCountryViewModel(Country country)
            : base(country)
        {
            // The snapshot shares the Cities list with the live country, so it keeps name, size
            // and birth rate but not the city list.
            m_OrigCountry = new Country(country);
            m_ContinentId = Guid.Empty;
        }

        public EditableCountryViewModel(Country country, Guid continentId)
            : base(country)
        {
            m_OrigCountry = null;
            m_ContinentId = continentId;
        }

        #region CountryViewModel Overrides
        public override string CountryName
        {
            get
            {
                return base.CountryName;
            }
            set
            {
                Country.Name = value;
            }
        }

        public override int Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                Country.Size = value;
            }
        }

        public override float BirthRate
        {
            get
            {
                return base.BirthRate;
            }
            set
            {
                Country.BirthRate = value;
            }
        }
        #endregion

        #region IEditableCountryViewModel Members

        public void Save()
        {
            if (m_ContinentId != Guid.Empty)
            {
                // The continent must still be in DataManager; a null here would throw on the
                // Countries access.
                Continent continent = DataManager.Instance.GetContinent(m_ContinentId);
                continent.Countries.Add(Country);
                // The country is in its continent's list now, so a further Save is an edit.
                m_ContinentId = Guid.Empty;
            }

            DataManager.Instance.SaveDataIntoStorage();

            // dispatch an event if we are registered
            if (OnSaveCompleted != null)
            {
                OnSaveCompleted(true);
            }
        }

        /// <summary>
        /// Restores the fields kept by the edit constructor; in add mode nothing is restored.
        /// </summary>
        public void Cancel()
        {
            if (m_OrigCountry != null)
            {
                Country.Name = m_OrigCountry.Name;
                Country.Size = m_OrigCountry.Size;
                Country.BirthRate = m_OrigCountry.BirthRate;
            }
        }

        public event OperationCompletedDelegate OnSaveCompleted;

        #endregion
    }
}
