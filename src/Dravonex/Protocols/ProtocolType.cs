namespace Dravonex.Protocols
{
    /// <summary>
    /// Numeric values match the program's DevicesConfig.ProtokolType (BIN=0, ASCII=1, ПКУ=3,
    /// BIN2=4; 2 is the program's Variable, which has no frame class here).
    /// </summary>
    public enum ProtocolType
    {
        BIN = 0,
        ASCII = 1,
        ПКУ = 3,
        BIN2 = 4
    }
}
