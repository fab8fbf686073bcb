namespace GeographicRepresentation.Interfaces
{
    /// <summary>
    /// Country view whose fields can be changed, then saved or cancelled.
    /// </summary>
    public interface IEditableCountryViewModel : ICountryViewModel, IEditableObject
    {
    }
}
