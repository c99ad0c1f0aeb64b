using System;
using System.Text;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Xml;
using System.IO.Ports;
using System.Timers;

namespace GPRS_Config
{
	/// <summary>
	/// Класс подключения к устройствам через COM-порт, GSM-модем или TCP-сокет
	/// </summary>
	public class Connector
	{
		#region Переменные
		/// <summary>
		/// COM-порт
		/// </summary>
		private SerialPort COMPort;
		/// <summary>
		/// TCP-клиент
		/// </summary>
		private TcpClient tcpClient;
		/// <summary>
		/// Имя порта
		/// </summary>
		private string PortName;
		/// <summary>
		/// IP-адрес
		/// </summary>
		private string IPAddress;
		/// <summary>
		/// Номер телефона GSM-модема
		/// </summary>
		private string PhoneNumber;
		/// <summary>
		/// Время ожидания ответа
		/// </summary>
		private int Timeout;
		/// <summary>
		/// Скорость порта
		/// </summary>
		private int PortBaud;
		/// <summary>
		/// Порт TCP-клиента
		/// </summary>
		private int tcpPort;
		/// <summary>
		/// Тип контроля четности порта
		/// </summary>
		private Parity PortParity;
		/// <summary>
		/// Установка/проверка бита DTR
		/// </summary>
		private bool PortDTR;
		/// <summary>
		/// Установка/проверка бита RTS
		/// </summary>
		private bool PortRTS;
		/// <summary>
		/// Управление потоком данных
		/// </summary>
		private Handshake PortHandshake;
		/// <summary>
		/// Обертка для чтения бинарных данных со входящего потока данных
		/// </summary>
		private BinaryReader Reader;
		/// <summary>
		/// Обертка для записи бинарных данных в исходящий поток данных
		/// </summary>
		private BinaryWriter Writer;
		/// <summary>
		/// Таймер ожидания ответа
		/// </summary>
		private System.Timers.Timer Timer;
		/// <summary>
		/// Поток чтения входящих данных
		/// </summary>
		private Thread thrRead;
		/// <summary>
		/// Идет процесс ожидания ответа
		/// </summary>
		private bool answerWait;
		/// <summary>
		/// Идет набор номера GSM-модема, поток чтения не читает порт
		/// </summary>
		private bool dialing;
		/// <summary>
		/// Тип соединения
		/// </summary>
		private ConnectionType type;
		#endregion

		#region События
		/// <summary>
		/// Событие, возникающее при получении входящих данных
		/// </summary>
		public event dData DataReceived;
		#endregion

		#region Методы-свойства
		/// <summary>
		/// Идет процесс ожидания ответа
		/// </summary>
		public bool AnswerWait
		{
			get { return answerWait; }
		}
		/// <summary>
		/// Устройство подключено
		/// </summary>
		public bool Connected
		{
			get
			{
				if (type == ConnectionType.Socket)
				{
                    if (tcpClient == null)
                    {
                        return false;
                    }
					return tcpClient.Connected;
				}
                if (COMPort == null)
                {
                    return false;
                }
				return COMPort.IsOpen;
			}
		}
		/// <summary>
		/// Тип подключения
		/// </summary>
		public ConnectionType Type
		{
			get { return type; }
			// The current link is closed before the type changes, because Connected checks only
			// the port or socket that matches the current type.
			private set
			{
				Disconnect();
				type = value;
			}
		}
		#endregion

		#region Конструктор, деструктор, приватные методы
		/// <summary>
		/// Конструктор
		/// </summary>
		public Connector()
		{
		}
		/// <summary>
		/// Деструктор
		/// </summary>
		~Connector()
		{
			if (Timer != null)
			{
				Timer.Close();
				Timer.Dispose();
			}
			if (thrRead != null)
			{
				thrRead.Abort();
			}
		}
		/// <summary>
		/// Завершить процесс ожидания ответа
		/// </summary>
		public void WaitStop()
		{
			// Also runs on the timer thread when the reply time runs out. Clearing answerWait
			// stops the reader from handing data on.
			Timer.Stop();
			answerWait = false;
		}
		/// <summary>
		/// Истекло время ожидания ответа
		/// </summary>
		private void Timer_Elapsed(object source, ElapsedEventArgs e)
		{
			WaitStop();
		}
		#endregion

		#region Методы
		/// <summary>
		/// Загрузить параметры соединения
		/// </summary>
		/// <param name="ConnectParams">Строка XML параметров</param>
		public void SetParams(string ConnectParams)
		{
			if (ConnectParams == null)
			{
				return;
			}
			Disconnect();
			XmlDocument Params = new XmlDocument();
			Params.LoadXml(ConnectParams);
			XmlElement el = Params.DocumentElement;
			// The timeout is summed in milliseconds. ExecCommand gives seconds and TransitSettings
			// gives milliseconds, so ExecCommand Timeout="5" with TransitSettings Timeout="300"
			// makes 5300.
			Timeout = 0;
			foreach (XmlNode Child in el.ChildNodes)
			{
				switch (Child.Name)
				{
				case "ExecCommand":
					Timeout += int.Parse(Child.Attributes["Timeout"].Value) * 1000;
					break;
				case "TransitSettings":
					Timeout += int.Parse(Child.Attributes["Timeout"].Value);
					break;
				case "Connection":
					Type = (ConnectionType)(int.Parse(Child.Attributes["Type"].Value));
					switch (Type)
					{
					case ConnectionType.SerialPort:
					case ConnectionType.gsmModem:
						// An empty Name keeps the port name from an earlier call.
						if (!string.IsNullOrEmpty(Child.Attributes["Name"].Value))
						{
							PortName = Child.Attributes["Name"].Value;
						}
						PortBaud = int.Parse(Child.Attributes["BaudeRate"].Value);
						PortParity = (Parity)Enum.Parse(typeof(Parity), Child.Attributes["Parity"].Value);
						PortDTR = bool.Parse(Child.Attributes["DTR"].Value);
						PortRTS = bool.Parse(Child.Attributes["RTS"].Value);
                        PortHandshake = (Handshake)Enum.Parse(typeof(Handshake), Child.Attributes["Handshake"].Value);
						if (Type == ConnectionType.gsmModem)
						{
							PhoneNumber = Child.Attributes["PhoneNumber"].Value;
						}
						break;
					case ConnectionType.Socket:
						IPAddress = Child.Attributes["IPAddress"].Value;
                        // A missing or unreadable Port attribute falls back to 10001.
                        try { tcpPort = int.Parse(Child.Attributes["Port"].Value); }
                        catch { tcpPort = 10001;}
						break;
					}
					break;
				}
			}
		}
		/// <summary>
		/// Запись AT команды в порт
		/// </summary>
		/// <param name="ATComm">Строка AT команды</param>
		private void WriteATCommand(string ATComm)
		{
			Writer.Write(System.Text.Encoding.ASCII.GetBytes(ATComm));
		}
		/// <summary>
		/// Подключиться к устройству
		/// </summary>
		public int Connect()
		{
			// Returns 0 when linked or already linked, 1 if the serial port fails to open, 2 if
			// TCP fails, and 4 or more for dialling failures. Returning 0 early lets WriteCommand
			// call this before every command without redialling.
			if (Connected)
			{
				return 0;
			}
			Timer = new System.Timers.Timer();
			// The timer is one-shot: each Start times a single wait, and its Elapsed handler
			// clears answerWait.
			Timer.AutoReset = false;
			Timer.Elapsed += new ElapsedEventHandler(Timer_Elapsed);
			// The reader reads nothing until answerWait is set.
			thrRead = new Thread(Read);
			thrRead.IsBackground = true;
			thrRead.Start();
			if (this.type != ConnectionType.Socket)
			{
				COMPort = new SerialPort();
				// With no port name, the SerialPort defaults are opened unchanged.
				if (!string.IsNullOrEmpty(PortName))
				{
					COMPort.PortName = this.PortName;
					COMPort.BaudRate = this.PortBaud;
					COMPort.Parity = this.PortParity;
					COMPort.DtrEnable = this.PortDTR;
					COMPort.RtsEnable = this.PortRTS;
					COMPort.Handshake = this.PortHandshake;
				}
				try { COMPort.Open(); }
				catch { return 1; }
				// ReadBytes and Write(byte[]) pass raw bytes; code page 1251 affects only the char
				// and string members.
				Reader = new System.IO.BinaryReader(COMPort.BaseStream, System.Text.Encoding.GetEncoding(1251));
				Writer = new System.IO.BinaryWriter(COMPort.BaseStream, System.Text.Encoding.GetEncoding(1251));
				COMPort.DiscardInBuffer();
				if (type == ConnectionType.gsmModem)
				{
					COMPort.ReadTimeout = COMPort.WriteTimeout = 2000;
					WriteATCommand("ATD" + PhoneNumber + "\r");
					Timer.Interval = 60000;
					Timer.Start();
					dialing = true;
					answerWait = true;
					// The order of these replies matters. Index 0 means connected, and any other
					// match n is returned as 4 + n, so BUSY gives 5 and ERROR gives 8.
					string[] Errors = { "CONNECT", "BUSY", "NO ANSWER", "NO CARRIER", "ERROR" };
					int error = -1;
					string reply = "";
					do
					{
						try
						{
							int bytes = COMPort.BytesToRead;
							if (bytes == 0)
							{
								continue;
							}
							byte[] buff = Reader.ReadBytes(bytes);
							reply += System.Text.Encoding.ASCII.GetString(buff);
							for (int j = 0; j < Errors.Length; j++)
							{
								if (reply.Contains(Errors[j]))
								{
									error = j;
									break;
								}
							}
						}
						catch { continue; }
					}
					while (error < 0 && answerWait);
					dialing = false;
					if (error != 0)
					{
						Disconnect();
						if (error >= 0)
						{
							return 4 + error;
						}
						return 4;
					}
				}
				// Drops the rest of the dial reply so it is not passed to listeners as device
				// data.
				COMPort.DiscardInBuffer();
				COMPort.ReadTimeout = COMPort.WriteTimeout = 1000;
			}
			else
			{
				try { tcpClient = new TcpClient(IPAddress, tcpPort); }
				catch { return 2; }
                Reader = new BinaryReader(tcpClient.GetStream(), System.Text.Encoding.GetEncoding(1251));
                Writer = new BinaryWriter(tcpClient.GetStream(), System.Text.Encoding.GetEncoding(1251));
                tcpClient.ReceiveTimeout = tcpClient.SendTimeout = 1000;
			}
			return 0;
		}
		/// <summary>
		/// Отключиться от устройства
		/// </summary>
		public bool Disconnect()
		{
			// This is cleared first so the reader and the dial loop stop treating incoming bytes
			// as an answer.
			answerWait = false;
			if (this.thrRead != null)
			{
				// The reader thread and timer are released even when no link is open, so the next
				// Connect creates new ones.
				thrRead.Abort();
				thrRead.Join();
				Timer.Stop();
				Timer.Close();
				thrRead = null;
				Timer = null;
			}
			if (!Connected)
			{
				return true;
			}
			// A close that throws returns false before Reader and Writer are closed.
			if (type != ConnectionType.Socket)
			{
				try
				{
					if (type == ConnectionType.gsmModem)
					{
						// The pauses give the modem silent guard time around +++ so it returns to
						// command mode; ATH then hangs up.
						Thread.Sleep(1600);
						WriteATCommand("+++");
						Thread.Sleep(1600);
						WriteATCommand("ATH\r");
					}
					COMPort.Close();
				}
				catch { return false; }
			}
			else
			{
				try { tcpClient.Close(); }
				catch { return false; }
			}
			Reader.Close();
			Writer.Close();
			return true;
		}
		/// <summary>
		/// Отправить команду на устройство и дождаться ответа
		/// </summary>
		/// <param name="Command">Массив байт отправляемой команды</param>
		public int WriteCommand(byte[] Command)
		{
			// Connect's own codes are passed through; 3 means an exception while sending.
			try
			{
				int result = this.Connect();
				if (result != 0)
				{
					return result;
				}
				if (this.type != ConnectionType.Socket)
				{
					// Stale bytes are dropped so that only the reply to this command reaches
					// listeners.
					COMPort.DiscardInBuffer();
				}
				// Stopping first restarts the reply window from this send.
				Timer.Stop();
				answerWait = true;
				Writer.Write(Command);
				// Interval must be above zero. A Timeout of 0 throws here after the command is
				// sent, and the call returns 3.
				this.Timer.Interval = this.Timeout;
				this.Timer.Start();
				return 0;
			}
			catch { return 3; }
		}
		/// <summary>
		/// Прочитать входящие данные
		/// </summary>
		private void Read()
		{
			// Polls every 200 ms and ends only when the thread is aborted, so one reply may reach
			// listeners in several chunks.
			do
			{
				if (answerWait && !dialing)
				{
					byte[] buff;
					int bytes = 0;
					if (type == ConnectionType.Socket)
					{
                        bytes = tcpClient.Available;
					}
					else
					{
                        bytes = COMPort.BytesToRead;
					}
					if (bytes > 0)
					{
                        buff = Reader.ReadBytes(bytes);
                        if (DataReceived != null)
                        {
                            DataReceived(buff); 
                        }
					}
				}
				Thread.Sleep(200);
			} while (true);
		}
		#endregion
	}
}
