using System;

namespace GeographicRepresentation.Interfaces
{
    /// <summary>
    /// View of a country.
    /// </summary>
    public interface ICountryViewModel
    {
        Guid Id { get; }

        string CountryName { get; set; }

        int Size { get; set; }

        float BirthRate { get; set; }
    }
}
