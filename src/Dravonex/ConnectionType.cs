namespace Dravonex
{
    /// <summary>
    /// How an IOStream reaches the device.
    /// </summary>
    public enum ConnectionType
    {
        Pipe,
        COMPort,
        Socket,
        None
    }
}
