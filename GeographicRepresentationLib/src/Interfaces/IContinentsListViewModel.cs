using System.Collections.Generic;

namespace GeographicRepresentation.Interfaces
{
    /// <summary>
    /// The list of read-only continent views that the tree shows.
    /// </summary>
    public interface IContinentsListViewModel
    {
        IList<IReadOnlyContinentViewModel> Continents { get; }

        /// <summary>
        /// Refills Continents from the stored continents.
        /// </summary>
        void LoadContinentsFromRepository();

        /// <summary>
        /// Removes a continent, country or city, with all it holds, from storage.
        /// </summary>
        void RemoveGeographicObject(IReadOnlyViewModel readOnlyObject);
    }
}
