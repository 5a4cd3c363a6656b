namespace DispatcherClient
{
    /// <summary>
    /// The error code of an EVVEVIKException.
    /// </summary>
    public enum EVVEVIKExceptionCode
    {
    }
}
