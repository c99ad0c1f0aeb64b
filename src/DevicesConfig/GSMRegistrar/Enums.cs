using System;

namespace DevicesConfig.GSMRegistrar
{
    /// <summary>
    /// Optional fields of a database record, with the sizes MainParams.DbRowLength adds for them.
    /// </summary>
    [Flags]
    public enum IncludeParameters : byte
    {
        Сенсоры = 0x01,     // 2 байта
        Счетчик1 = 0x02,    // 4 байта
        Счетчик2 = 0x04,
        Счетчик3 = 0x08,
        Счетчик4 = 0x10
    }

    /// <summary>
    /// Input edges that make a new record: fronts in the low nibble, drops in the high one.
    /// </summary>
    [Flags]
    public enum InputStatus : byte
    {
        OnPeakInput1 = 0x01,
        OnPeakInput2 = 0x02,
        OnPeakInput3 = 0x04,
        OnPeakInput4 = 0x08,
        OnDropInput1 = 0x10,
        OnDropInput2 = 0x20,
        OnDropInput3 = 0x40,
        OnDropInput4 = 0x80
    }

    /// <summary>
    /// 32-bit device status word; StatusForm shows it bit by bit.
    /// </summary>
    [Flags]
    public enum Status : uint
    {
    }

    /// <summary>
    /// Bit 15 of the database row-count word.
    /// </summary>
    public enum DBMemKinds
    {
        EEPROM = 0,
        RAM = 1
    }

    /// <summary>
    /// Period codes; the combo boxes list them in this order. Отключено lies outside the codes.
    /// </summary>
    public enum Periods : byte
    {
        Год = 0,
        Месяц = 1,
        День = 2,
        Час = 3,
        Минута = 4,
        Отключено = 0xFF
    }

    /// <summary>
    /// Schedule table kinds; a point takes 4 - code bytes.
    /// </summary>
    public enum TypeTable : byte
    {
        Годовая = 0,
        Месячная = 1,
        Суточная = 2,
        Часовая = 3
    }

    /// <summary>
    /// Low five bits of the start-mode byte.
    /// </summary>
    public enum ModesOnStart : byte
    {
        УСПД = 0x00,
        Master_модем = 0x01,
        Slave_модем = 0x02,
        Шлюз = 0x03,
        Технологический = 0x04
    }

    /// <summary>
    /// Bits 6-7 of a frame's control byte.
    /// </summary>
    public enum ICTimeouts : byte
    {
        Off = 0,
        _10b = 1,
        _50b = 2,
        _100b = 3
    }

    /// <summary>
    /// Role of a frame in the send cycle of a dispatch.
    /// </summary>
    [Flags]
    public enum ModeSendFrame : byte
    {
        Nothing = 0,
        Begin = 0x01,
        End = 0x02,
        Data = 0x04
    }

    /// <summary>
    /// Flags of the modem-initialisation control word.
    /// </summary>
    [Flags]
    public enum InitControl : ushort
    {
        InPause = 0x0001,
        InActive = 0x0002,
        OnStart = 0x0004,
        OnTable = 0x0080
    }
}
