namespace GeographicRepresentation.Interfaces
{
    /// <summary>
    /// An operation with no arguments and no result, started synchronously or with BeginInvoke.
    /// </summary>
    public delegate void SimpleOperationDelegate();
}
