namespace GeographicRepresentation.Interfaces
{
    /// <summary>
    /// Reports the end of an operation and whether it succeeded.
    /// </summary>
    public delegate void OperationCompletedDelegate(bool bSuccess);
}
