namespace GPRS_Config
{
	/// <summary>
	/// Обработчик входящих данных
	/// </summary>
	public delegate void dData(byte[] data);
}
