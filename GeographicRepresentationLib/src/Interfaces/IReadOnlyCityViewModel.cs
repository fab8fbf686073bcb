namespace GeographicRepresentation.Interfaces
{
    /// <summary>
    /// City view whose setters refuse changes.
    /// </summary>
    public interface IReadOnlyCityViewModel : ICityViewModel, IReadOnlyViewModel
    {
        /// <summary>
        /// Re-reads the city from storage.
        /// </summary>
        void Refresh();
    }
}
