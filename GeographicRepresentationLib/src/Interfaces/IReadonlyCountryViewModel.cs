using System.Collections.Generic;

namespace GeographicRepresentation.Interfaces
{
    /// <summary>
    /// Country view whose setters refuse changes, with a read-only view of each of its cities.
    /// </summary>
    public interface IReadonlyCountryViewModel : ICountryViewModel, IReadOnlyViewModel
    {
        IList<IReadOnlyCityViewModel> Cities { get; }

        event SimpleOperationDelegate OnBirthRateChanged;

        /// <summary>
        /// Re-reads the country and its cities from storage.
        /// </summary>
        void Refresh();
    }
}
