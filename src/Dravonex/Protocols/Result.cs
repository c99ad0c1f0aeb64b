namespace Dravonex.Protocols
{
    /// <summary>
    /// Result code of a BIN2 reply; same codes as SmartOn.ErrorCode.
    /// </summary>
    public enum Result
    {
        Ok = 0,
        InvalidCommand = 1,
        InvalidData = 2
    }
}
