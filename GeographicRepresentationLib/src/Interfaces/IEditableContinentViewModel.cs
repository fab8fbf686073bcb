namespace GeographicRepresentation.Interfaces
{
    /// <summary>
    /// Continent view whose fields can be changed, then saved or cancelled.
    /// </summary>
    public interface IEditableContinentViewModel : IContinentViewModel, IEditableObject
    {
    }
}
