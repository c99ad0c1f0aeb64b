/*
 * Drives a device over a request/response link. Each operation sends a Bin2 packet with a command
 * code and the device's NetAddress; a null reply is a silent failure, and a nonzero reply code is
 * a device error reported through ErrorMessage. ReadEEPROM and WriteEERPROM split memory transfers
 * into packets capped at 1020 bytes on the wire. The parameter sections (base block, on/off check
 * data, modem init, dispatch, lighting table) share one memory layout. GetParamsBytes assigns
 * their addresses and lengths into BaseParams and WriteParams stores them from BeginOffset, while
 * ReadParams or LoadParams follow the addresses recorded in the base block back to each section.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dravonex;
using Dravonex.Protocols;

namespace DevicesConfig.GSM_ASUNO
{
	internal class GSM_ASUNO
	{
		private IOStream _io;

		public event EventHandler<EventMsgArgs> ErrorMessage;
		public event EventHandler<EventMsgArgs> Message;

		public byte NetAddress { get; set; }
		public BaseParams BaseParams { get; set; }
		public Dispatch DispatchParams { get; set; }
		public InitModem InitModem { get; set; }
		public LightingControl LightingControl { get; set; }
		/// <summary>
		/// First memory address of the parameter layout; GetParamsBytes places the base block here
		/// and WriteParams starts writing here.
		/// </summary>
		public byte BeginOffset { get; set; }

		public GSM_ASUNO(IOStream io)
		{
			MainForm.mainForm.SwitchConnection(false);
			_io = io;
			BaseParams = new BaseParams();
			DispatchParams = new Dispatch(0);
			InitModem = new InitModem();
			LightingControl = new LightingControl(1, 4);
			BeginOffset = 32;
			// LightingControl receives the output-line mask from the freshly created BaseParams.
			LightingControl.BaseOutLines = BaseParams.OutlineMask;
		}

		internal WorkModes? ReadStatus()
		{
			Bin2 bin = new Bin2 {Code = 163, DestAddress = NetAddress};
			Bin2 response = (Bin2)_io.Query_Execution(bin, true);
			if (response == null)
				return null;
			// A nonzero reply code is a device error code; on success the first data byte is the
			// mode.
			if (response.Code > 0)
			{
				Error(response.Code);
				return null;
			}

			OnMessage(new EventMsgArgs("Статус получен"));
			return (WorkModes) response.Data[0];
		}

		private void Error(byte code)
		{
			string message = null;
			// Codes 1 to 7 have fixed texts; any other code is reported with its number.
			switch (code)
			{
				case 1:
					message = "неизвестная команда (команда с неизвестным кодом)";
					break;
				case 2:
					message = "некорректные данные";
					break;
				case 3:
					message = "команда не может быть выполнена при данных условиях";
					break;
				case 4:
					message = "данные отсутствуют (для команд поиска по заданному шаблону в данных в базе данных)";
					break;
				case 5:
					message = "команда не может быть выполнена в данный момент времени";
					break;
				case 6:
					message = "команда не может быть выполнена из-за неисправности устройства";
					break;
				case 7:
					message = "неверный формат команды (количество байт запроса не соответствует формату команды)";
					break;
				default:
					message = "Неизвестная ошибка. Код = " + code;
					break;
			}

			OnErrorMessage(message);
		}

		protected virtual void OnErrorMessage(string message)
		{
			OnErrorMessage(new EventMsgArgs(message));
		}

		protected virtual void OnErrorMessage(EventMsgArgs e)
		{
			// Copying the delegate first means a handler removed on another thread between the
			// check and the call cannot cause a null call.
			EventHandler<EventMsgArgs> handler = ErrorMessage;
			if (handler != null) handler(this, e);
		}

		protected virtual void OnMessage(EventMsgArgs e)
		{
			EventHandler<EventMsgArgs> handler = Message;
			if (handler != null) handler(this, e);
		}

		public byte[] ReadEEPROM(uint address, ushort length)
		{
			Bin2 sendMessage = new Bin2 {Code=33, DestAddress=NetAddress};
			// Counts the frame bytes plus the 4-byte address and 2-byte length in each request;
			// what remains of 1020 is the per-request read size. If the framed empty command took
			// 10 bytes, each request would read 1004 bytes, so 2500 bytes would take 1004, 1004
			// and 492.
			int nonDataLength = sendMessage.GetByteCommand(start: true, stop: true, escaped: false).Length + 4 + 2;
			List<byte[]> arrData = new List<byte[]>(); //массив данных для получения в ответ пакетами
			List<byte[]> arrCmd = new List<byte[]>(); //массив комманд данных для получ€ в ответ пакетами
			//дробление данных mem, data на пакеты по 1020 байт и добавление в массивы arrData и arrCmd данных пакетов
			//в массиве arrCmd запросы к устройству, в arrData - данные, которые вернёт устройство
			for (int i = 0; i < length;)
			{
				int len = Math.Min(length - i, 1020 - nonDataLength); //длина 1-го пакета
				List<byte> adrData = new List<byte>();
				// Each request carries the chunk's start address and length in machine byte order.
				adrData.AddRange(BitConverter.GetBytes((uint)(address + i)));
				adrData.AddRange(BitConverter.GetBytes((ushort)len));
				arrCmd.Add(adrData.ToArray());
				i += len;
			}
			//вычитывание данных пакетами по 1020 байт и занесение их в массив arrData
			foreach (byte[] data in arrCmd)
			{
				// The same packet object is reused, with only its Data replaced for each request.
				sendMessage.Data = data.ToArray();
				Bin2 revMessage = (Bin2)_io.Query_Execution(sendMessage, true, false);
				if (revMessage == null)
				{
					// Any failure discards chunks already read and returns an empty array. Callers
					// test Length == 0, which a zero length also produces.
					return new byte[0];
				}
				if (revMessage.Code > 0)
				{
					Error(revMessage.Code);
					return new byte[0];
				}
				arrData.Add(revMessage.Data);
			}
			//формирование вывода данных
			List<byte> listBytesAnswer = new List<byte>();
			foreach (var chunk in arrData)
			{
				listBytesAnswer.AddRange(chunk);
			}
			return listBytesAnswer.ToArray();
		}

		public uint WriteEERPROM(uint address, byte[] dataOut)
		{
			Bin2 sendMessage = new Bin2 {Code=36, DestAddress = NetAddress};
			// Besides the frame, writes carry only the 4-byte address, so a write chunk is 2 bytes
			// larger than a read chunk.
			int nonDataLength = sendMessage.GetByteCommand(start: true, stop: true, escaped: false).Length + 4;
			//дробление данных dataOut на пакеты по 1020 байт и добавление в массив dataFrom данных пакетов
			List<byte[]> dataFrom = new List<byte[]>();
			for (int i = 0; i < dataOut.Length; )
			{
				int len = Math.Min(dataOut.Length - i, 1020 - nonDataLength); //длина 1-го пакета
				byte[] packet = new byte[len];
				Array.Copy(dataOut, i, packet, 0, len);
				dataFrom.Add(packet);
				i += packet.Length;
			}
			//запись данных пакетами по 1020 байт
			int startmem = 0;
			foreach (byte[] data in dataFrom)
			{
				List<byte> sendData = new List<byte>();
				sendData.AddRange(BitConverter.GetBytes((uint)(address + startmem))); //запись дреса (пор€дка пакета)
				sendData.AddRange(data);
				sendMessage.Data = sendData.ToArray();
				// The offset advances before the request is sent, so the next chunk's address is
				// address plus all bytes queued so far.
				startmem += data.Length;
				Bin2 revMessage = (Bin2)_io.Query_Execution(sendMessage, true, false);
				if (revMessage == null)
				{
					// Returning 0 on failure leaves earlier chunks already written; an empty
					// dataOut also returns 0.
					return 0;
				}
				if (revMessage.Code > 0)
				{
					Error(revMessage.Code);
					return 0;
				}
			}
			return (uint) dataOut.Length;
		}

		public void WriteParams()
		{
			// Refreshes BaseParams.EEPROM_Length from the device before the blocks are built and
			// serialised.
			ReadMemSize();
			uint adr = BeginOffset;
			foreach (var data in GetParamsBytes())
			{
				// Blocks are written back to back, and GetParamsBytes assigned their addresses in
				// the same order starting from BeginOffset, so each block lands where the base
				// block says it is. The first failed block stops the rest.
				uint c = WriteEERPROM(adr, data);
				if (c == 0)
				{
					OnErrorMessage("Ошибка при записи блока данных");
					break;
				}
				adr += c;
			}
		}

		public void ReadMemSize()
		{
			Bin2 sendRequest = new Bin2 {Code=32, DestAddress=NetAddress};
			Bin2 response = (Bin2)_io.Query_Execution(sendRequest, true, false);
			if (response == null)
			{
				return;
			}
			if (response.Code>0)
			{
				Error(response.Code);
				return;
			}
			if(response.Data.Length<2)
				return;
			// Needs at least two data bytes, though only the first is used: 64 is kept as is and
			// anything else gets 4 added, so 12 becomes 16.
			BaseParams.EEPROM_Length = response.Data[0] == 64 ? response.Data[0] : (byte) (response.Data[0] + 4);
		}

		public bool ReadParams()
		{
			bool haveError = false;
			// The base block is always read as 64 bytes from address 32. Its failure aborts with
			// false, while later section failures only set haveError and the method still returns
			// true.
			var data = ReadEEPROM(32, 64);
			if (data.Length == 0)
			{
				OnErrorMessage("Ошибка при загрузке основных параметров из ответа");
				return false;
			}
			if (!BaseParams.LoadBytes(data))
			{
				OnErrorMessage("Ошибка при загрузке основных параметров из ответа");
				return false;
			}
			// MaxSwitch is copied from the base block before the lighting table is loaded.
			LightingControl.MaxSwitch = BaseParams.MaxSwitchInDay;
			if (BaseParams.StartInitLength > 0)
			{
				data = ReadEEPROM(BaseParams.StartInitAddress, BaseParams.StartInitLength);
				if (data.Length == 0)
				{
					haveError = true;
					OnErrorMessage("Ошибка при загрузке стартовой инициализации");
				}
				else
					BaseParams.StartInit =
						System.Text.Encoding.ASCII.GetString(data);
			}
			if (BaseParams.IsControlOnOff)
			{
				BaseParams.ControlOnOff =
					ReadEEPROM(BaseParams.ControlOnOffAddress, BaseParams.ControlOnOffLength).Select(b=>(sbyte)b).ToArray();
				if (BaseParams.ControlOnOff.Length == 0)
				{
					haveError = true;
					OnErrorMessage("Ошибка при загрузке описания контроля правильности включения");
				}
			}
			if (BaseParams.HaveInit)
			{
				data = ReadEEPROM(BaseParams.InitAddress, BaseParams.InitLength);
				if (data.Length == 0)
				{
					haveError = true;
					OnErrorMessage("Ошибка при загрузке параметров инициализации из ответа");
				}
				else
				{
					if (!InitModem.LoadBytes(data))
					{
						haveError = true;
						OnErrorMessage("Ошибка при загрузке параметров инициализации из ответа");
					}
				}
			}
			if (BaseParams.HaveDispatch)
			{
				data = ReadEEPROM(BaseParams.DispatchAddress, BaseParams.DispatchLength);
				if (data.Length == 0)
				{
					haveError = true;
					OnErrorMessage("Ошибка при загрузке параметров рассылки из ответа");
				}
				else
				{
					if (!DispatchParams.LoadBytes(data))
					{
						haveError = true;
						OnErrorMessage("Ошибка при загрузке параметров рассылки из ответа");
					}
				}
			}
			// A zero table address means no lighting table is stored.
			if (BaseParams.LightingControlTableAddress > 0)
			{
				data = ReadEEPROM(BaseParams.LightingControlTableAddress, BaseParams.LightingControlTableLength);
				if (data.Length == 0)
				{
					haveError = true;
					OnErrorMessage("Ошибка при загрузке таблицы управления освещением из ответа");
				}
				if (!LightingControl.LoadBytes(data))
				{
					haveError = true;
					OnErrorMessage("Ошибка при загрузке таблицы управления освещением из ответа");
				}
			}
			if(!haveError)
				OnMessage(new EventMsgArgs("Параметры получены"));
			return true;
		}

		public IEnumerable<byte[]> GetParamsBytes(bool withOffset = false)
		{
			List<byte> memory = new List<byte>();
			byte[] init = new byte[0], disp = new byte[0];
			ushort address = BeginOffset, next_address = address;
			BaseParams.Address = address;
			// This first serialisation only measures the base block. The addresses assigned below
			// change its contents, so the block is serialised again when it is emitted, and both
			// results must have the same length.
			var base_bytes = BaseParams.GetBytes(true);
			next_address += (ushort) base_bytes.Length;
			if (BaseParams.IsControlOnOff && BaseParams.ControlOnOff.Length>0)
			{
				// The on/off check data is appended directly after the base block, so the init
				// section begins after it.
				BaseParams.ControlOnOffAddress = next_address;
				BaseParams.ControlOnOffLength = (ushort) BaseParams.ControlOnOff.Length;
				next_address += BaseParams.ControlOnOffLength;
			}
			else
				BaseParams.ControlOnOffAddress = BaseParams.ControlOnOffLength = 0;
			if (BaseParams.HaveInit)
			{
				BaseParams.InitAddress = InitModem.Address = next_address;
				init = InitModem.GetBytes(true);
				BaseParams.InitLength = (ushort) init.Length;
				next_address += (ushort) init.Length;
			}else
				BaseParams.InitAddress = BaseParams.InitLength = 0;
			if (BaseParams.HaveDispatch)
			{
				BaseParams.DispatchAddress = DispatchParams.Address = next_address;
				disp = DispatchParams.GetBytes(true);
				BaseParams.DispatchLength = (ushort) disp.Length;
				next_address += (ushort) disp.Length;
			}else
				BaseParams.DispatchAddress = BaseParams.DispatchLength = 0;
			// The lighting table always follows the last section that is present.
			BaseParams.LightingControlTableAddress = next_address;
			var light = LightingControl.GetBytes();
			BaseParams.LightingControlTableLength = (ushort) light.Length;
			next_address += (ushort) light.Length;
			if (withOffset)
				memory.AddRange(new byte[address]);
			memory.AddRange(BaseParams.GetBytes(true));
			if (BaseParams.IsControlOnOff)
			{
				memory.AddRange(BaseParams.ControlOnOff.Select(b=>(byte)b));
			}
            // As an iterator, nothing above runs until enumeration starts. All addresses are in
            // BaseParams before the first block is handed out, and calling the method without
            // enumerating leaves BaseParams unchanged.
            yield return memory.ToArray();
			if(BaseParams.HaveInit)
				yield return init;
			if(BaseParams.HaveDispatch)
				yield return disp;
			yield return light;
		}

		internal void LoadParams(BinaryReader read)
		{
			OnMessage(new EventMsgArgs(""));
			// Reads the 64-byte base block from the reader's current position, then locates the
			// other sections by seeking to the absolute addresses it holds. Unlike ReadParams, a
			// failed section reports its own ErrorMessage and reading continues.
			if (!BaseParams.LoadBytes(read.ReadBytes(64)))
			{
				OnErrorMessage(BaseParams.ErrorMessage);
			}
			LightingControl.MaxSwitch = BaseParams.MaxSwitchInDay;
			if (BaseParams.StartInitLength > 0)
			{
				read.BaseStream.Position = BaseParams.StartInitAddress;
				BaseParams.StartInit = System.Text.Encoding.ASCII.GetString(read.ReadBytes(BaseParams.StartInitLength));
			}
			if (BaseParams.IsControlOnOff)
			{
				read.BaseStream.Position = BaseParams.ControlOnOffAddress;
				BaseParams.ControlOnOff =
					read.ReadBytes(BaseParams.ControlOnOffLength).Select(b => (sbyte)b).ToArray();
			}
			if (BaseParams.HaveInit)
			{
				read.BaseStream.Position = BaseParams.InitAddress;
				if (!InitModem.LoadBytes(read.ReadBytes(BaseParams.InitLength)))
					OnErrorMessage(InitModem.ErrorMessage);
			}
			if (BaseParams.HaveDispatch)
			{
				read.BaseStream.Position = BaseParams.DispatchAddress;
				if (!DispatchParams.LoadBytes(read.ReadBytes(BaseParams.DispatchLength)))
					OnErrorMessage(DispatchParams.ErrorMessage);
			}
			read.BaseStream.Position = BaseParams.LightingControlTableAddress;
			// The lighting table is read even when its stored address is zero.
			if (!LightingControl.LoadBytes(read.ReadBytes(BaseParams.LightingControlTableLength)))
				OnErrorMessage(LightingControl.ErrorMessage);
			OnMessage(new EventMsgArgs("Параметры считаны"));
		}
	}
}
