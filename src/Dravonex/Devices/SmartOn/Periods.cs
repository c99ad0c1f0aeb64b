namespace Dravonex.Devices.SmartOn
{
    /// <summary>
    /// Period of an archive: Map.BD.Type_Per gives the base period, LenHead - 1 the accuracy.
    /// </summary>
    public enum Periods
    {
        Год = 0,
        Месяц = 1,
        День = 2,
        Час = 3,
        Минута = 4
    }
}
