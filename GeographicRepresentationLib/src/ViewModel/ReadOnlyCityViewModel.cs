/*
 * Read-only city view that can reload the file and rebind to the fresh instance.
 */
using GeographicRepresentation.Lib.Model;
using GeographicRepresentation.Interfaces;

namespace GeographicRepresentation.Lib.ViewModel
{
    public class ReadOnlyCityViewModel : CityViewModel, 
        IReadOnlyCityViewModel
    {
        public ReadOnlyCityViewModel(City city)
            : base(city)
        {
        }

        #region IReadOnlyCityViewModel Members

        public void Refresh()
        {
            DataManager.Instance.LoadDataFromStorage();

            // An id that is no longer stored leaves City null, and later property reads then
            // throw.
            City = DataManager.Instance.GetCity(Id);
        }

        #endregion
    }
}
