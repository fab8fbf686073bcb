namespace GeographicRepresentation.Interfaces
{
    /// <summary>
    /// City view whose fields can be changed, then saved or cancelled.
    /// </summary>
    public interface IEditableCityViewModel : ICityViewModel, IEditableObject
    {
    }
}
