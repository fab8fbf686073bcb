/*
 * Top-level list of read-only continent views built from DataManager, plus one entry point for
 * removing a continent, country or city. The list is a snapshot filled by
 * LoadContinentsFromRepository, which the constructor runs once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GeographicRepresentation.Lib.Model;
using GeographicRepresentation.Interfaces;

namespace GeographicRepresentation.Lib.ViewModel
{
    public class ContinentsListViewModel : IContinentsListViewModel
    {
        private List<IReadOnlyContinentViewModel> m_Continents;

        public ContinentsListViewModel()
        {
            m_Continents = new List<IReadOnlyContinentViewModel>();

            LoadContinentsFromRepository();
        }

        #region ContinentsListViewModel Members

        public IList<IReadOnlyContinentViewModel> Continents
        {
            get
            {
                return m_Continents;
            }
        }

        /// <summary>
        /// Clears first, so calling it again replaces the views rather than appending duplicates.
        /// </summary>
        public void LoadContinentsFromRepository()
        {
            m_Continents.Clear();

            List<Continent> continents = DataManager.Instance.GetAllContinents();
            for (int i = 0; i < continents.Count; i++)
            {
                m_Continents.Add(new ReadOnlyContinentViewModel(continents[i]));
            }
        }

        /// <summary>
        /// Picks the kind of object by the interfaces its runtime type implements, testing
        /// continent, then country, then city; the first match wins. For this library's read-only
        /// views, the casts to the non-read-only interfaces hold because those views derive from
        /// the base views that implement them. Null, or an object matching none of the three, does
        /// nothing.
        /// </summary>
        public void RemoveGeographicObject(IReadOnlyViewModel readOnlyObject)
        {
            if (readOnlyObject != null)
            {
                if (readOnlyObject.GetType().GetInterfaces().Contains(typeof(IReadOnlyContinentViewModel)))
                {
                    DataManager.Instance.RemoveContinent(((IContinentViewModel)readOnlyObject).Id);
                    // Only the continent case also drops the view from this list; country and city
                    // views stay in place until the list is reloaded.
                    m_Continents.Remove((IReadOnlyContinentViewModel)readOnlyObject);
                    return;
                }
                if (readOnlyObject.GetType().GetInterfaces().Contains(typeof(IReadonlyCountryViewModel)))
                {
                    DataManager.Instance.RemoveCountry(((ICountryViewModel)readOnlyObject).Id);
                    return;
                }
                if (readOnlyObject.GetType().GetInterfaces().Contains(typeof(IReadOnlyCityViewModel)))
                {
                    DataManager.Instance.RemoveCity(((ICityViewModel)readOnlyObject).Id);
                }
            }
        }

        #endregion
    }
}
