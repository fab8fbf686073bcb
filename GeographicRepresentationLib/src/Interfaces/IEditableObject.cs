namespace GeographicRepresentation.Interfaces
{
    /// <summary>
    /// An object whose changes are kept by Save and undone by Cancel.
    /// </summary>
    public interface IEditableObject
    {
        void Save();

        void Cancel();

        /// <summary>
        /// Raised when Save has finished.
        /// </summary>
        event OperationCompletedDelegate OnSaveCompleted;
    }
}
