namespace GeographicRepresentation.Interfaces
{
    /// <summary>
    /// Common type of the read-only continent, country and city views. It has no Id; callers cast
    /// to the matching view model interface for it.
    /// </summary>
    public interface IReadOnlyViewModel
    {
    }
}
