namespace GPRS_Config
{
	/// <summary>
	/// Тип подключения (значение атрибута Type узла Connection)
	/// </summary>
	public enum ConnectionType
	{
		SerialPort = 0,
		gsmModem = 1,
		Socket = 2
	}
}
