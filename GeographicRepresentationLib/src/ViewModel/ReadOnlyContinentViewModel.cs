/*
 * Read-only continent view that also exposes read-only views of its countries, each of which in
 * turn wraps its cities, so one instance presents the continent's whole subtree. The child views
 * are built once from the model's lists at construction and rebuilt only by Refresh.
 */
using System.Collections.Generic;

using GeographicRepresentation.Lib.Model;
using GeographicRepresentation.Interfaces;

namespace GeographicRepresentation.Lib.ViewModel
{
    public class ReadOnlyContinentViewModel : ContinentViewModel, IReadOnlyContinentViewModel
    {
        /// <summary>
        /// Built from Continent.Countries at one moment; later changes to that list do not show
        /// here until Refresh.
        /// </summary>
        private List<IReadonlyCountryViewModel> m_Countries;

        public ReadOnlyContinentViewModel(Continent continent)
            : base(continent)
        {
            m_Countries = new List<IReadonlyCountryViewModel>();

            for (int i = 0; i < continent.Countries.Count; i++)
            {
                m_Countries.Add(new ReadOnlyCountryViewModel(continent.Countries[i]));
            }
        }

        #region IReadOnlyContinentViewModel Members
        
        public event SimpleOperationDelegate OnBestCityToBeInChanged;

        public IList<IReadonlyCountryViewModel> Countries
        {
            get
            {
                return m_Countries;
            }
        }

        /// <summary>
        /// Reloads from file, rebinds to the new instance and rebuilds the child views; a removed
        /// id leaves Continent null and no countries.
        /// </summary>
        public void Refresh()
        {
            DataManager.Instance.LoadDataFromStorage();

            // The rebind is needed because the reload replaced every model object, so the old
            // reference no longer matches the stored data.
            Continent = DataManager.Instance.GetContinent(Id);

            m_Countries.Clear();
            if (Continent != null)
            {
                for (int i = 0; i < this.Continent.Countries.Count; i++)
                {
                    m_Countries.Add(new ReadOnlyCountryViewModel(Continent.Countries[i]));
                }
            }
        }

        #endregion
    }
}
