namespace DevicesConfig
{
    /// <summary>Exchange protocols in the order the protocol lists show them.</summary>
    public enum ProtokolType { BIN, ASCII, Variable, ПКУ, BIN2, Продавец }

    public enum StatusType { Error, Ok, Warning }

    /// <summary>Modem answers in the order of WaitModemAnswer's answer list.</summary>
    public enum AT_Answer_index { notfound = -1, CONNECT, OK, NOCARRIER, NODIALTONE, NOANSWER, BUZY, ERROR, timeout }

    public enum DateTimeParts { day, month, year, century, hour, minute, second }

    /// <summary>Transit kinds in the order of the cbTransitType items.</summary>
    public enum ETransitType { Registrar, SmartOn, LoRaServer }
}
