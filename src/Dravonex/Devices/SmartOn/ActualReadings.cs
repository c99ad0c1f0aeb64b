namespace Dravonex.Devices.SmartOn
{
    /// <summary>
    /// Actual readings of the meter (command C2): the value is the bit number in the request
    /// mask. Same order as Map.CurValues.
    /// </summary>
    public enum ActualReadings
    {
        // 4 байта, без масштаба
        FullStatus = 0,
        // 4 байта, x0.001
        APlus = 1,
        A1Plus = 2,
        A2Plus = 3,
        A3Plus = 4,
        A4Plus = 5,
        AMinus = 6,
        A1Minus = 7,
        A2Minus = 8,
        A3Minus = 9,
        A4Minus = 10,
        RPlus = 11,
        R1Plus = 12,
        R2Plus = 13,
        R3Plus = 14,
        R4Plus = 15,
        RMinus = 16,
        R1Minus = 17,
        R2Minus = 18,
        R3Minus = 19,
        R4Minus = 20,
        // 2 байта
        Voltage = 21,
        PhaseCurrent = 22,
        NeutralCurrent = 23,
        Frequency = 24,
        ActivePower = 25,
        ReactivePower = 26,
        ApparentPower = 27,
        PowerFactor = 28,
        // 1 байт
        SeasonIndex = 29,
        DayType = 30,
        TariffIndex = 31,
        FlagsRegister = 32
    }
}
