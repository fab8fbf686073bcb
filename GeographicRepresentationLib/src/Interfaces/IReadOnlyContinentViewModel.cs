using System.Collections.Generic;

namespace GeographicRepresentation.Interfaces
{
    /// <summary>
    /// Continent view whose setters refuse changes, with a read-only view of each of its countries.
    /// </summary>
    public interface IReadOnlyContinentViewModel : IContinentViewModel, IReadOnlyViewModel
    {
        IList<IReadonlyCountryViewModel> Countries { get; }

        event SimpleOperationDelegate OnBestCityToBeInChanged;

        /// <summary>
        /// Re-reads the continent and its countries from storage.
        /// </summary>
        void Refresh();
    }
}
