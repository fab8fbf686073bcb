/*
 * Read-only country view exposing read-only views of its cities. The city views are built from the
 * model's Cities list at construction and rebuilt by Refresh after the file is reloaded.
 */
using System.Collections.Generic;

using GeographicRepresentation.Lib.Model;
using GeographicRepresentation.Interfaces;

namespace GeographicRepresentation.Lib.ViewModel
{
    public class ReadOnlyCountryViewModel : CountryViewModel, IReadonlyCountryViewModel
    {
        public event SimpleOperationDelegate OnBirthRateChanged;

        /// <summary>
        /// A snapshot of Country.Cities; adding or removing a city in the model leaves this list
        /// unchanged until Refresh.
        /// </summary>
        private List<IReadOnlyCityViewModel> m_Cities;

        public ReadOnlyCountryViewModel(Country country)
            : base(country)
        {
            m_Cities = new List<IReadOnlyCityViewModel>();

            for (int i = 0; i < country.Cities.Count; i++)
            {
                m_Cities.Add(new ReadOnlyCityViewModel(country.Cities[i]));
            }
        }

        #region IReadOnlyCountryViewModel Members

        public IList<IReadOnlyCityViewModel> Cities
        {
            get
            {
                return m_Cities;
            }
        }

        /// <summary>
        /// Same rebinding as the continent view; a removed id leaves Country null and no cities.
        /// </summary>
        public void Refresh()
        {
            DataManager.Instance.LoadDataFromStorage();

            // Each child view is recreated too, because the reload gave every city a new object
            // and the old views still wrap the previous ones.
            Country = DataManager.Instance.GetCountry(Id);

            m_Cities.Clear();
            if (Country != null)
            {
                for (int i = 0; i < Country.Cities.Count; i++)
                {
                    m_Cities.Add(new ReadOnlyCityViewModel(Country.Cities[i]));
                }
            }
        }

        #endregion
    }
}
