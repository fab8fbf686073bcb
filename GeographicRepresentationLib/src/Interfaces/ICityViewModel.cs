using System;

namespace GeographicRepresentation.Interfaces
{
    /// <summary>
    /// View of a city.
    /// </summary>
    public interface ICityViewModel
    {
        Guid Id { get; }

        string CityName { get; set; }

        int Population { get; set; }

        /// <summary>
        /// Offset in hours.
        /// </summary>
        short TimeZone { get; set; }

        /// <summary>
        /// The current time at the city.
        /// </summary>
        DateTime GetCurrentTime();
    }
}
