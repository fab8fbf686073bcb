/*
 * Continent fields shared by the editable and read-only continent views, keyed by a Guid.
 */
using System;

namespace GeographicRepresentation.Interfaces
{
    /// <summary>
    /// View of a continent.
    /// </summary>
    public interface IContinentViewModel
    {
        Guid Id { get; }

        string ContinentName { get; set; }

        int NumberOfCountries { get; set; }

        /// <summary>
        /// Held as plain text, not as a reference to a city view.
        /// </summary>
        string BestCityToBeIn { get; set; }
    }
}
