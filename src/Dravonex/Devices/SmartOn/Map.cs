using System;
using System.Linq;
using System.Collections.Generic;
using Dravonex.Checksums;

namespace Dravonex.Devices.SmartOn
{
	public partial class Map
	{
		/// <summary>
		/// Descriptor list filled in the constructor with the status, energy, power and
		/// tariff-state entries; nothing in this part reads it after construction.
		/// </summary>
		public List<BDDescriber> CurValues = new List<BDDescriber>();
		/// <summary>
		/// Descriptor list filled in the constructor with status, energy, increment and
		/// averaged-measurement entries, grouped in the order they are added.
		/// </summary>
		public List<BDDescriber> BDPar = new List<BDDescriber>();
		/// <summary>
		/// Event names in insertion order; any code that maps an event code to a name by index
		/// depends on that order.
		/// </summary>
		public List<string> JurEventList = new List<string>();
		/// <summary>
		/// Names for voltage and frequency limit events, four for voltage followed by four for
		/// frequency.
		/// </summary>
		public List<string> JurPKEList = new List<string>();
		// Блок-0
		public Block_0 Bl_0 = new Block_0();
		//Блок=A
		public Block_A Bl_A = new Block_A();
		// Блок-B
		public Block_B Bl_B = new Block_B();
		// Блок-C
		public Block_C Bl_C = new Block_C();
		// Блок-D
		public Block_D Bl_D = new Block_D();
		// Блок-E
		public Block_E Bl_E = new Block_E();
		// Блок-F
		public Block_F Bl_F = new Block_F();


		/// <summary>
		/// Only fills the four lists; the block objects are already built by their field
		/// initializers before this body runs, so each block starts with its own constructor
		/// defaults.
		/// </summary>
		public Map()
		{
			JurEventList.Add("Отключение питания");
			JurEventList.Add("Отключение питания");
			JurEventList.Add("Открытие крышки");
			JurEventList.Add("Отключение нагрузки");
			JurEventList.Add("Параметризация счетчика (только коды событий с битом 7 = 1)");
			JurEventList.Add("Воздействие на счетчик магнитного поля");
			JurEventList.Add("Превышение разности токов в фазном и нулевом проводе предельного значения");
			JurEventList.Add("Установка часов");
			JurEventList.Add("Изменение состояния линий АСУНО");
			JurEventList.Add("Обработка интерфейсной команды");
			JurEventList.Add("Изменение регистра флагов");
			JurEventList.Add("Изменение сокращенного статуса");
			JurEventList.Add("Обработка интерфейсной команды через UART1");
			JurEventList.Add("Обработка интерфейсной команды через UART2");
			JurEventList.Add("Обработка интерфейсной команды через UART3");
			JurEventList.Add("Попытка несанкционированного доступа");


			JurPKEList.Add("Выход значения напряжения за верхний предел НДЗ");
			JurPKEList.Add("Выход значения напряжения за нижний предел НДЗ");
			JurPKEList.Add("Выход значения напряжения за верхний предел ПДЗ");
			JurPKEList.Add("Выход значения напряжения за нижний предел ПДЗ");
			JurPKEList.Add("Выход значения частоты за верхний предел НДЗ");
			JurPKEList.Add("Выход значения частоты за нижний предел НДЗ");
			JurPKEList.Add("Выход значения частоты за верхний предел ПДЗ");
			JurPKEList.Add("Выход значения частоты за нижний предел ПДЗ");

			//Блок-Е параметры
			BDPar.Add(new BDDescriber("Статус счетчика (полный)", 4, 1, "", false, false, 1, 2, 0, 0x00));
			// The short status entry matches the full one except for its second argument, 1
			// instead of 4.
			BDPar.Add(new BDDescriber("Статус счетчика (краткий)", 1, 1, "", false, false, 1, 2, 0, 0x00));

			BDPar.Add(new BDDescriber("A+", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("A1+", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("A2+", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("A3+", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("A4+", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));

			BDPar.Add(new BDDescriber("A-", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("A1-", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("A2-", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("A3-", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("A4-", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));

			BDPar.Add(new BDDescriber("R+", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("R1+", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("R2+", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("R3+", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("R4+", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));

			BDPar.Add(new BDDescriber("R-", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("R1-", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("R2-", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("R3-", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("R4-", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));


			// The increment entries match the A and R entries above except for the seventh
			// argument, 3 instead of 2.
			BDPar.Add(new BDDescriber("Приращение A+", 4, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("Приращение A1+", 4, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("Приращение A2+", 4, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("Приращение A3+", 4, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("Приращение A4+", 4, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));

			BDPar.Add(new BDDescriber("Приращение A-", 4, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("Приращение A1-", 4, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("Приращение A2-", 4, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("Приращение A3-", 4, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("Приращение A4-", 4, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));

			BDPar.Add(new BDDescriber("Приращение R+", 4, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("Приращение R1+", 4, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("Приращение R2+", 4, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("Приращение R3+", 4, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("Приращение R4+", 4, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));

			BDPar.Add(new BDDescriber("Приращение R-", 4, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("Приращение R1-", 4, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("Приращение R2-", 4, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("Приращение R3-", 4, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("Приращение R4-", 4, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));

			// This second increment group repeats the previous names and differs only in its
			// second argument, 2 instead of 4, so a name lookup that stops at the first match
			// never reaches these entries.
			BDPar.Add(new BDDescriber("Приращение A+", 2, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("Приращение A1+", 2, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("Приращение A2+", 2, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("Приращение A3+", 2, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("Приращение A4+", 2, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));

			BDPar.Add(new BDDescriber("Приращение A-", 2, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("Приращение A1-", 2, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("Приращение A2-", 2, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("Приращение A3-", 2, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));
			BDPar.Add(new BDDescriber("Приращение A4-", 2, 0.001, "кВт·ч", false, false, 3, 2, 0x02, 0x09));

			BDPar.Add(new BDDescriber("Приращение R+", 2, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("Приращение R1+", 2, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("Приращение R2+", 2, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("Приращение R3+", 2, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("Приращение R4+", 2, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));

			BDPar.Add(new BDDescriber("Приращение R-", 2, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("Приращение R1-", 2, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("Приращение R2-", 2, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("Приращение R3-", 2, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));
			BDPar.Add(new BDDescriber("Приращение R4-", 2, 0.001, "кВар·ч", false, false, 3, 2, 0x02, 0x0D));

			// In each average, minimum and maximum triple only the average entry carries 4 in the
			// seventh argument; the minimum and maximum entries carry 0.
			BDPar.Add(new BDDescriber("Напряжение, среднее значение", 2, 0.01, "В", false, false, 4, 2, 0x0B, 0));
			BDPar.Add(new BDDescriber("Напряжение, минимальное значение", 2, 0.01, "В", false, false, 0, 2, 0x0B, 0));
			BDPar.Add(new BDDescriber("Напряжение, максимальное значение", 2, 0.01, "В", false, false, 0, 2, 0x0B, 0));

			BDPar.Add(new BDDescriber("Ток в фазном проводе, среднее значение", 2, 0.001, "А", true, false, 4, 2, 0x0A, 0));
			BDPar.Add(new BDDescriber("Ток в фазном проводе, минимальное значение", 2, 0.001, "А", true, false, 0, 2, 0x0A, 0));
			BDPar.Add(new BDDescriber("Ток в фазном проводе, максимальное значение", 2, 0.001, "А", true, false, 0, 2, 0x0A, 0));

			BDPar.Add(new BDDescriber("Ток в нулевом проводе, среднее значение", 2, 0.001, "А", true, false, 4, 2, 0x0A, 0));
			BDPar.Add(new BDDescriber("Ток в нулевом проводе, минимальное значение", 2, 0.001, "А", true, false, 0, 2, 0x0A, 0));
			BDPar.Add(new BDDescriber("Ток в нулевом проводе, максимальное значение", 2, 0.001, "А", true, false, 0, 2, 0x0A, 0));

			BDPar.Add(new BDDescriber("Частота, среднее значение", 2, 0.01, "Гц", false, false, 4, 2, 0x0D, 0));
			BDPar.Add(new BDDescriber("Частота, минимальное значение", 2, 0.01, "Гц", false, false, 0, 2, 0x0D, 0));
			BDPar.Add(new BDDescriber("Частота, максимальное значение", 2, 0.01, "Гц", false, false, 0, 2, 0x0D, 0));

			BDPar.Add(new BDDescriber("Среднее значение разностей СКЗ токов", 2, 0.01, "%", false, false, 4, 2, 0x00, 0x00));

			BDPar.Add(new BDDescriber("Среднее значение активной мощности", 2, 0.001, "кВт", false, true, 4, 2, 0x08, 0x01));
			BDPar.Add(new BDDescriber("Среднее значение реактивной мощности", 2, 0.001, "кВар", false, true, 4, 2, 0x08, 0x05));
			BDPar.Add(new BDDescriber("Среднее значение коэффициента мощности", 2, 0.001, "", false, false, 4, 2, 0x00, 0x00));

			// Current-value descriptors are built as new objects, separate from the ones in BDPar,
			// even where the arguments match.
			CurValues.Add(new BDDescriber("Статус счетчика (полный)", 4, 1, "", false, false, 1, 2, 0, 0x00));

			CurValues.Add(new BDDescriber("A+", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));
			CurValues.Add(new BDDescriber("A1+", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));
			CurValues.Add(new BDDescriber("A2+", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));
			CurValues.Add(new BDDescriber("A3+", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));
			CurValues.Add(new BDDescriber("A4+", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));

			CurValues.Add(new BDDescriber("A-", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));
			CurValues.Add(new BDDescriber("A1-", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));
			CurValues.Add(new BDDescriber("A2-", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));
			CurValues.Add(new BDDescriber("A3-", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));
			CurValues.Add(new BDDescriber("A4-", 4, 0.001, "кВт·ч", false, false, 2, 2, 0x02, 0x09));

			CurValues.Add(new BDDescriber("R+", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));
			CurValues.Add(new BDDescriber("R1+", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));
			CurValues.Add(new BDDescriber("R2+", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));
			CurValues.Add(new BDDescriber("R3+", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));
			CurValues.Add(new BDDescriber("R4+", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));

			CurValues.Add(new BDDescriber("R-", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));
			CurValues.Add(new BDDescriber("R1-", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));
			CurValues.Add(new BDDescriber("R2-", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));
			CurValues.Add(new BDDescriber("R3-", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));
			CurValues.Add(new BDDescriber("R4-", 4, 0.001, "кВар·ч", false, false, 2, 2, 0x02, 0x0D));

			CurValues.Add(new BDDescriber("Напряжение, СКЗ", 2, 0.01, "В", false, false, 1, 2, 0x0B, 0x00));

			CurValues.Add(new BDDescriber("Ток в фазном проводе, СКЗ ", 2, 0.001, "А", true, false, 1, 2, 0x0A, 0x00));

			CurValues.Add(new BDDescriber("Ток в нулевом проводе, СКЗ", 2, 0.001, "А", true, false, 1, 2, 0x0A, 0x00));

			CurValues.Add(new BDDescriber("Частота", 2, 0.01, "Гц", false, false, 1, 2, 0x0D, 0x00));

			CurValues.Add(new BDDescriber("Активная мощность", 2, 0.001, "кВт", false, true, 1, 2, 0x08, 0x01));
			CurValues.Add(new BDDescriber("Реактивная мощность", 2, 0.001, "кВар", false, true, 1, 2, 0x08, 0x05));
			CurValues.Add(new BDDescriber("Полная мощность", 2, 0.001, "кВА", false, false, 1, 2, 0x08, 0x09));
			CurValues.Add(new BDDescriber("Коэффициент мощности", 2, 0.001, "", false, false, 1, 2, 0, 0));

			CurValues.Add(new BDDescriber("Индекс сезона", 1, 1, "", false, true, 1, 2, 0, 0));
			CurValues.Add(new BDDescriber("Тип дня", 1, 1, "", false, false, 1, 2, 0, 0));
			CurValues.Add(new BDDescriber("Индекс текущего тарифа", 1, 1, "", false, false, 1, 2, 0, 0));
			CurValues.Add(new BDDescriber("Регистр флагов", 1, 1, "", false, false, 1, 2, 0, 0));
		}


		/// <summary>
		/// Pairs two bytes; block A keeps lists of these for seasons, holidays and special days.
		/// </summary>
		public struct SHSD
		{
			public byte M;
			public byte D;

			public SHSD(byte _m, byte _d)
			{
				M = _m; D = _d;
			}
		}

		/// <summary>
		/// One tariff-switch entry held in block A's LTariffing list; the constructor only copies
		/// its five arguments.
		/// </summary>
		public struct Tariffing
		{
			public byte Seson;
			public byte Tarif;
			public byte TypeDay;
			public byte HH;
			public byte MM;

			public Tariffing(byte _s, byte _t, byte _td, byte _hh, byte _mm)
			{ Seson = _s; Tarif = _t; TypeDay = _td; HH = _hh; MM = _mm; }
		}

		/// <summary>
		/// One output-switching entry held in block B's LDOUT list; all three time fields are
		/// ushort and the three flags are independent.
		/// </summary>
		public struct DOUT
		{
			public ushort IndDay;
			public ushort HH;
			public ushort MM;
			public bool OnOff_IO1;
			public bool OnOff_IO2;
			public bool OnOff_Rel;

			public DOUT(ushort _id, ushort _hh, ushort _mm, bool _oo1, bool _oo2, bool _ooR)
			{
				IndDay = _id;
				HH = _hh;
				MM = _mm;
				OnOff_IO1 = _oo1;
				OnOff_IO2 = _oo2;
				OnOff_Rel = _ooR;
			}
		}

		public class BD
		{
			/// <summary>
			/// Set to the entry's position among the block's entries, starting at 0, not read from
			/// the dump.
			/// </summary>
			public byte Ind { get; set; }
			public byte Type_Per { get; set; }
			public byte CountByPer { get; set; }
			/// <summary>
			/// A public field rather than a property, unlike the other members, so data binding
			/// that uses only properties will not see it.
			/// </summary>
			public UInt16 CountAll;
			public byte LenRec { get; set; }
			public byte LenHead { get; set; }
			/// <summary>
			/// Holds 78 characters of '0' and '1' taken from a 10-byte mask, least significant bit
			/// of each byte first.
			/// </summary>
			public string BString { get; set; }
			/// <summary>
			/// Read as four bytes in host byte order, which is little-endian on common platforms.
			/// </summary>
			public UInt32 Adr { get; set; }

		}

		#region Блоки дампа
		/// <summary>
		/// Header block holding port settings, bank bytes, block addresses and lengths, limits,
		/// passwords and access bytes.
		/// </summary>
		public class Block_0
		{
			#region Данные
			public byte NetAdr { get; set; }
			public byte UART1_P { get; set; }
			public byte UART1_F { get; set; }
			public byte UART1_S { get; set; }
			public byte UART2_P { get; set; }
			public byte UART2_F { get; set; }
			public byte UART2_S { get; set; }
			public byte UART3_P { get; set; }
			public byte UART3_F { get; set; }
			public byte UART3_S { get; set; }
			public byte bank_a0a1 { get; set; }
			public byte bank_a2a3 { get; set; }
			public byte bank_a4a5 { get; set; }
			public byte bank_a6a7 { get; set; }
			public byte bank_a8a9 { get; set; }
			public byte bank_aaab { get; set; }
			public byte bank_acad { get; set; }
			public byte bank_aeaf { get; set; }
			public byte ADE7953 { get; set; }
			public byte BKT_RTCCR { get; set; }
			public byte Plv_h { get; set; }
			public byte Plv_m { get; set; }
			public byte Plv_d { get; set; }
			public byte Pzv_h { get; set; }
			public byte Pzv_m { get; set; }
			public byte Pzv_d { get; set; }
			public byte PowerOut { get; set; }
			/// <summary>
			/// The adr_/len_ pairs for blocks A to F are all zero by default; they are ints here,
			/// unlike the single bytes around them.
			/// </summary>
			public int adr_a { get; set; }
			public int len_a { get; set; }
			public int adr_b { get; set; }
			public int len_b { get; set; }
			public int adr_c { get; set; }
			public int len_c { get; set; }
			public int adr_d { get; set; }
			public int len_d { get; set; }
			public int adr_e { get; set; }
			public int len_e { get; set; }
			public int adr_f { get; set; }
			public int len_f { get; set; }
			public UInt16 ramfram { get; set; }
			public UInt16 RTC { get; set; }
			public UInt16 Lim_Energi { get; set; }
			public UInt16 Lim_Power { get; set; }
			public bool SummerWinter { get; set; }
			public string PointName { get; set; }
			public string Pass1 { get; set; }
			public string Pass2 { get; set; }
			public Byte ControlIO { get; set; }
			public UInt32 AdrBufPower { get; set; }
			public Byte Len_ASCII { get; set; }
			public UInt32 Adr_ASCII { get; set; }
			public Byte UART_Access { get; set; }
			#endregion
			/// <summary>
			/// Sets every field to a fixed default; PointName starts as an empty string rather than
			/// null.
			/// </summary>
			public Block_0()
			{
				NetAdr = 0xF0;
				// The mixed chained assignments still set all six UART P and F bytes to zero, and
				// the next line sets the three S bytes to 5.
				UART1_P = UART2_F = UART3_P = 0x00;
				UART1_F = UART2_P = UART3_F = 0x00;
				UART1_S = UART2_S = UART3_S = 0x05;
				bank_a0a1 = 0x04;
				bank_a2a3 = bank_a4a5 = bank_a6a7 = bank_a8a9 = bank_aaab = bank_acad = bank_aeaf = 0x00;
				ADE7953 = 0x0A;
				BKT_RTCCR = 0x80;
				Plv_h = 0x02;
				Plv_m = 0x03;
				Plv_d = 0xF0;
				Pzv_h = 0x03;
				Pzv_m = 0x0A;
				Pzv_d = 0xF0;
				PowerOut = 0x00;
				adr_a = adr_b = adr_c = adr_d = adr_e = adr_f = len_a = len_b = len_c = len_d = len_e = len_f = 0x0000;
				ramfram = 8;
				RTC = 0x7FFF;
				Lim_Energi = Lim_Power = 0x00;
				SummerWinter = false;
				PointName = string.Empty;
				Pass1 = "01010101";
				Pass2 = "F6259409";
				// Adr_ASCII uses uint.MaxValue while Len_ASCII is 0, so both differ from the other
				// zero defaults in this block.
				AdrBufPower = 386;
				ControlIO = 0;
				Adr_ASCII = uint.MaxValue;
				Len_ASCII = 0;
				UART_Access = 0xFF;
			}

		}

		/// <summary>
		/// Tariff schedule block: count bytes, eight md bytes, the season, holiday and special-day
		/// lists, the tariff switches and a CRC byte.
		/// </summary>
		public class Block_A
		{
			public byte Tarif_Count { get; set; }
			public byte Sesons_Count { get; set; }
			public byte Typeday_Count { get; set; }
			public byte md1 { get; set; }
			public byte md2 { get; set; }
			public byte md3 { get; set; }
			public byte md4 { get; set; }
			public byte md5 { get; set; }
			public byte md6 { get; set; }
			public byte md7 { get; set; }
			public byte md8 { get; set; }
			public byte Switch_Tarif_Max { get; set; }
			public byte Holiday_Count { get; set; }
			public byte SpecialDay_Count { get; set; }

			public List<SHSD> LSesons { get; set; }
			public List<SHSD> LHoliday { get; set; }
			public List<SHSD> LSpecialDay { get; set; }
			public List<Tariffing> LTariffing { get; set; }

			public byte CRC { get; set; }

			/// <summary>
			/// The lists start empty rather than null, so callers can add to them without a null
			/// check; the count bytes are not tied to the list lengths by this code.
			/// </summary>
			public Block_A()
			{
				Typeday_Count = Switch_Tarif_Max = Tarif_Count = 0x01;
				Sesons_Count = 0;
				md1 = md2 = md3 = md4 = md5 = md6 = md7 = md8 = 0x01;
				CRC = SpecialDay_Count = Holiday_Count = 0x00;
				LSesons = new List<SHSD>();
				LHoliday = new List<SHSD>();
				LSpecialDay = new List<SHSD>();
				LTariffing = new List<Tariffing>();
			}
		}

		/// <summary>
		/// Output schedule block: switch count, two type bytes, the LDOUT list and a CRC byte, all
		/// zero or empty at construction.
		/// </summary>
		public class Block_B
		{
			public byte Count_switch { get; set; }
			public byte Type_Schedule { get; set; }
			public byte Type_DOut { get; set; }
			public List<DOUT> LDOUT { get; set; }
			public byte CRC { get; set; }

			public Block_B()
			{
				Count_switch = 0;
				Type_Schedule = 0;
				Type_DOut = 0;
				LDOUT = new List<DOUT>();
				CRC = 0;
			}
		}

		/// <summary>
		/// Block of eighteen 16-bit values named after their even offsets from 0x00 to 0x22,
		/// followed by a CRC byte.
		/// </summary>
		public class Block_C
		{
			#region Параметры
			public UInt16 Cx00 { get; set; }
			public UInt16 Cx02 { get; set; }
			public UInt16 Cx04 { get; set; }
			public UInt16 Cx06 { get; set; }
			public UInt16 Cx08 { get; set; }
			public UInt16 Cx0a { get; set; }
			public UInt16 Cx0c { get; set; }
			public UInt16 Cx0e { get; set; }
			public UInt16 Cx10 { get; set; }
			public UInt16 Cx12 { get; set; }
			public UInt16 Cx14 { get; set; }
			public UInt16 Cx16 { get; set; }
			public UInt16 Cx18 { get; set; }
			public UInt16 Cx1a { get; set; }
			public UInt16 Cx1c { get; set; }
			public UInt16 Cx1e { get; set; }
			public UInt16 Cx20 { get; set; }
			public UInt16 Cx22 { get; set; }
			public byte CRC { get; set; }
			#endregion
			/// <summary>
			/// Fixed defaults; the first four are written in decimal and the rest in hex, and no
			/// conversion is applied to them here.
			/// </summary>
			public Block_C()
			{
				Cx00 = 25300;
				Cx02 = 20700;
				Cx04 = 24150;
				Cx06 = 21850;
				Cx08 = 0x0064;
				Cx0a = 0x01CC;
				Cx0c = 0x01CC;
				Cx0e = 0x13B0;
				Cx10 = 0x1360;
				Cx12 = 0x139C;
				Cx14 = 0x1374;
				Cx16 = 0x0064;
				Cx18 = 0x0005;
				Cx1a = 0x0005;
				Cx1c = 0x0005;
				Cx1e = 0x00C8;
				Cx20 = 0x0064;
				Cx22 = 0x0032;
				CRC = 0x00;
			}
		}

		/// <summary>
		/// Block of one display-time byte, one 32-bit value and a CRC byte.
		/// </summary>
		public class Block_D
		{
			public byte TimeShow { get; set; }
			public UInt32 Indicator { get; set; }
			public byte CRC { get; set; }

			public Block_D()
			{
				TimeShow = 5;
				Indicator = 3960881;
				CRC = 0;
			}
		}

		public class Block_E
		{
			public byte BD_Count { get; set; }
			public byte J_Count { get; set; }

			public List<BD> LBD { get; set; }
			public List<Jurnals> LJurnals { get; set; }

			public byte CRC { get; set; }
			public Block_E()
			{
				BD_Count = J_Count = 0x00;
				LBD = new List<BD>();
				LJurnals = new List<Jurnals>();
				CRC = 0;
			}
		}

		public class Block_F
		{
			public byte BasePeriod { get; set; }//Опорный период
			public byte BP_Active { get; set; }
			public UInt16 DType { get; set; }
			public UInt16 MinRec { get; set; }
			public UInt16 MaxRec { get; set; }
			public byte BDMask { get; set; }
			public byte JurMask { get; set; }
			public UInt32 DFilter { get; set; }
			public byte ISendFrameOnWrite { get; set; }
			public byte ISendFrame1CicleBrCast { get; set; }
			public byte ISendFrameLastCicleBrCast { get; set; }
			public byte ILastFrameConnect { get; set; }
			public byte ILastFrameSend { get; set; }
			public byte ILastFrameDisconnect { get; set; }
			public byte ILastFrameBreak { get; set; }
			public byte FramesCount { get; set; }
			public List<Frame> LFrame { get; set; }
			public byte BasePeriod_ICO { get; set; }
			public byte BP_Active_ICO { get; set; }
			public byte ILastFrame_ICO_Var1 { get; set; }
			public byte ILastFrame_ICO_Var2 { get; set; }
			public byte ILastFrame_ICO_Var3 { get; set; }
			public byte ILastFrame_ICO_Var4 { get; set; }
			public byte ILastFrame_ICO_Var5 { get; set; }
			public byte ILastFrame_ICO_Var6 { get; set; }
			public byte ILastFrame_ICO_Var7 { get; set; }
			public byte ILastFrame_ICO_Var8 { get; set; }
			public byte CRC { get; set; }
			/// <summary>
			/// MinRec 1 and MaxRec 65535 span the full nonzero ushort range; both masks and all
			/// eight ICO bytes start at 0xFF, while the remaining bytes start at 0.
			/// </summary>
			public Block_F()
			{
				BasePeriod = 0;
				BP_Active = 0;
				DType = 0;
				MinRec = 1;
				MaxRec = 65535;
				BDMask = 0xFF;
				JurMask = 0xFF;
				DFilter = 0;
				ISendFrameOnWrite = ISendFrame1CicleBrCast = ISendFrameLastCicleBrCast = ILastFrameConnect = ILastFrameSend =
				ILastFrameDisconnect = ILastFrameBreak = FramesCount = CRC = 0x00;
				ILastFrame_ICO_Var8 = ILastFrame_ICO_Var7 = ILastFrame_ICO_Var6 = ILastFrame_ICO_Var5 = ILastFrame_ICO_Var4 = ILastFrame_ICO_Var3 =
				ILastFrame_ICO_Var2 = ILastFrame_ICO_Var1 = 0xFF;
				LFrame = new List<Frame>();
			}
		}

		#region Функции тестирования дампа
		/// <summary>Преобразование массива байт в строку</summary>
		/// <param name="bbs">массив байт</param>
		/// <returns>последовательность HEX байт</returns>
		private static string BytesToHexString(byte[] bbs)
		{
			// Appends two uppercase hex digits per byte, so {0x0A, 0xFF} gives "0AFF" and an empty
			// array gives an empty string.
			string str = string.Empty;
			foreach (byte b in bbs)
				str += b.ToString("X2");
			return str;
		}
		/// <summary>Преобразование байта в строку из 8 символов</summary>
		/// <param name="b">байт</param>
		/// <returns>строка из 8 символов 1 и 0</returns>
		private static string Byte2Bin(byte b)
		{
			// Pads to eight digits, most significant bit first, so 5 gives "00000101"; the
			// decoders reverse these characters.
			return Convert.ToString(b, 2).PadLeft(8, '0');
		}

		/// <summary>Преобразование байта битовой строки в числовое значение</summary>
		/// <param name="s">битовая строка</param>
		/// <returns>числовое значение</returns>
		private static byte Bin2Byte(string s)
		{
			// Reverses Byte2Bin for strings of '0' and '1'; other characters make Convert throw.
			return Convert.ToByte(s, 2);
		}

		/// <summary>Преобразует массив BCD байт в байты</summary>
		/// <param name="Data">массив байт</param>
		private static byte[] BCDToBytes(byte[] Data)
		{
			// The output has the same length as the input, one value per BCD byte.
			byte[] b = new byte[Data.Length];
			for (int i = 0; i < Data.Length; i++)
			{
				int a = ((Data[i] & 0xF0) >> 0x4);
				int c = (Data[i] & 0x0F);
				// A nibble above 9 is not BCD, so that byte becomes 0: 0x59 gives 59, while 0x5A
				// gives 0.
				if ((a > 9) ||(c > 9))
					b[i] = 0x00;
				else
					b[i] = (byte)(a*10 + c);
			}
			return b;
		}
		
		#endregion
		
		/// <summary>Проверить CRC</summary>
		/// <param name="map">Дамп</param>
		/// <param name="adr_beg">Начало блока</param>
		/// <param name="adr_CRC">Адрес контрольной суммы</param>
		/// <returns>Результат</returns>
		public bool Check_CRC(byte[] map, uint adr_beg, uint adr_CRC)
		{
			// Requires adr_beg < adr_CRC < map.Length; otherwise it returns false without
			// computing anything, and a null map throws here.
			if ((adr_beg >= adr_CRC) || (map.Length <= adr_CRC) || (map.Length < adr_beg))
				return false;
			else
			{
				// Covers bytes adr_beg up to adr_CRC minus one: with adr_beg 0x10 and adr_CRC 0x20
				// the CRC runs over 16 bytes and is compared with map[0x20].
				byte[] bm = new byte[adr_CRC - adr_beg];
				Array.Copy(map, adr_beg, bm, 0, adr_CRC - adr_beg);
				DravonexCRC8 crc = new DravonexCRC8(bm);
				byte b = crc.getResult();
				return (b == map[adr_CRC]) ? true : false;
			}
		}

		/// <summary>Декомпиляция дампа</summary>
		/// <param name="map">Дамп</param>
		/// <returns>true - декомпиляция прошла успешно</returns>
		public bool DeCompil(byte[] map)
		{
			return (DeCompilDetail(map).Count == 0) ? true : false;
		}

		#region Функции декомпиляции
		/// <summary>Декомпиляция блока E</summary>
		/// <param name="map">Дамп</param>
		/// <param name="adr">Адрес начала блока</param>
		/// <param name="Len_Block">Полная длина блока</param>
		public void Decompil_Block_E(byte[] map, int adr, uint Len_Block)
		{
			// adr is a local copy, so the caller's offset does not move; Len_Block is not used for
			// bounds, so a short map throws IndexOutOfRangeException or ArgumentException.
			Bl_E.BD_Count = map[adr++];
			Bl_E.J_Count = map[adr++];
			// Each entry takes 20 bytes: Type_Per, CountByPer, a 2-byte CountAll, LenRec, LenHead,
			// a 4-byte Adr and a 10-byte mask.
			for (int i = 0; i < Bl_E.BD_Count; i++ )
			{
				BD b = new BD();
				b.Ind = (byte)i;
				b.Type_Per = map[adr++];
				b.CountByPer = map[adr++];
				// BitConverter reads in host byte order, which is little-endian on common
				// platforms, and adr is then advanced by hand.
				b.CountAll = BitConverter.ToUInt16(map, adr); adr += 2;
				b.LenRec = map[adr++];
				b.LenHead = map[adr++];
				b.Adr = BitConverter.ToUInt32(map, adr); adr += 4;
				// Each mask byte becomes eight characters reversed to least significant bit first,
				// so byte 0x01 contributes "10000000"; each result of Utils.ConcatChars becomes
				// the new accumulated array.
				char[] ca = new char[0];
				for (int j = 0; j < 10; j++)
				{
					char[] ca2 = Byte2Bin(map[adr++]).ToCharArray();
					Array.Reverse(ca2);
					ca = Utils.ConcatChars(ref ca, ca2);
				}
				string s = new string(ca);
				// Ten bytes give 80 characters, and only the first 78 are kept, so the top two
				// bits of the last mask byte are dropped.
				s = s.Substring(0, 78);
				b.BString = s;
				Bl_E.LBD.Add(b);
			}

			// Journal records start right after the last entry, at 2 + 20 × BD_Count bytes from
			// the block start, and take 10 bytes each: a 2-byte RecCount, a 4-byte Adr and two
			// 2-byte masks.
			for (int i = 0; i < Bl_E.J_Count; i++)
			{
				Jurnals j = new Jurnals();
				j.Ind = (byte)i;
				j.RecCount = BitConverter.ToUInt16(map, adr); adr += 2;
				j.Adr = BitConverter.ToUInt32(map, adr); adr += 4;
				char[] ca = new char[0];
				// Two bytes give 16 characters, least significant bit of each byte first, with no
				// truncation, unlike BString.
				for (int k = 0; k < 2; k++)
				{
					char[] ca2 = Byte2Bin(map[adr++]).ToCharArray();
					Array.Reverse(ca2);
					ca = Utils.ConcatChars(ref ca, ca2);
				}
				string s = new string(ca);
				j.BS1 = s;
				// Resets the accumulator so that BS2 holds only the second pair of mask bytes.
				ca = new char[0];
				for (int k = 0; k < 2; k++)
				{
					char[] ca2 = Byte2Bin(map[adr++]).ToCharArray();
					Array.Reverse(ca2);
					ca = Utils.ConcatChars(ref ca, ca2);
				}
				s = new string(ca);
				j.BS2 = s;
				Bl_E.LJurnals.Add(j);
			}
		}

		/// <summary>Декомпиляция блока F</summary>
		/// <param name="map">Дамп</param>
		/// <param name="adr">Адрес начала блока</param>
		/// <param name="Len_Block">Полная длина блока</param>
		public void Decompil_Block_F(byte[] map, int adr, uint Len_Block)
		{
			// Keeps the block start because the frame offsets read below count from it rather than
			// from the map start.
			int adb = adr;
			Bl_F.BasePeriod = map[adr++];
			Bl_F.BP_Active = map[adr++];
			// The fixed part takes 31 bytes; FramesCount sits at offset 31 and the table of 2-byte
			// frame offsets starts at 32.
			Bl_F.DType = BitConverter.ToUInt16(map, adr); adr += 2;
			Bl_F.MinRec = BitConverter.ToUInt16(map, adr); adr += 2;
			Bl_F.MaxRec = BitConverter.ToUInt16(map, adr); adr += 2;
			Bl_F.BDMask = map[adr++];
			Bl_F.JurMask = map[adr++];
			Bl_F.DFilter = BitConverter.ToUInt32(map, adr); adr += 4;
			Bl_F.ISendFrameOnWrite = map[adr++];
			Bl_F.ISendFrame1CicleBrCast = map[adr++];
			Bl_F.ISendFrameLastCicleBrCast = map[adr++];
			Bl_F.ILastFrameConnect = map[adr++];
			Bl_F.ILastFrameSend = map[adr++];
			Bl_F.ILastFrameDisconnect = map[adr++];
			Bl_F.ILastFrameBreak = map[adr++];
			Bl_F.BasePeriod_ICO = map[adr++];//Опорный период
			Bl_F.BP_Active_ICO = map[adr++];
			Bl_F.ILastFrame_ICO_Var1 = map[adr++];
			Bl_F.ILastFrame_ICO_Var2 = map[adr++];
			Bl_F.ILastFrame_ICO_Var3 = map[adr++];
			Bl_F.ILastFrame_ICO_Var4 = map[adr++];
			Bl_F.ILastFrame_ICO_Var5 = map[adr++];
			Bl_F.ILastFrame_ICO_Var6 = map[adr++];
			Bl_F.ILastFrame_ICO_Var7 = map[adr++];
			Bl_F.ILastFrame_ICO_Var8 = map[adr++];
			Bl_F.FramesCount = map[adr++];
			// Maps each frame's index to its offset from the block start; the keys 0 to
			// FramesCount-1 come from the loop counter and cannot repeat.
			Dictionary<int, int> d = new Dictionary<int, int>();
			for (int i = 0; i < Bl_F.FramesCount; i++)
			{
				d.Add(i, BitConverter.ToUInt16(map, adr));
				adr += 2;
			}
			// Returns without adding frames when the length is zero or the block would run past
			// the map; the fields read above stay set.
			if (Len_Block == 0 || (long)adb + Len_Block - 1 > map.Length)
				return;
			// Copies the block without its final byte, so frame offsets and lengths are measured
			// against Len_Block - 1 bytes.
			byte[] b1 = new byte[Len_Block - 1];
			Array.Copy(map, adb, b1, 0, Len_Block - 1);
			for (int i = 0; i < d.Count; i++)
			{
				int l;
				// Each frame runs to the next offset, and the last one runs to the end of the
				// copied block: with offsets 40 and 60 and Len_Block 100 the lengths are 20 and
				// 39.
				if (i < d.Count - 1)
					l = d[i + 1] - d[i];
				else
					l = (int)((long)Len_Block - 1 - d[i]);
				// Frames shorter than the 13-byte header, or that run past the copied block, are
				// skipped; this also drops negative lengths caused by offsets that are not
				// ascending.
				if (l < 13 || (long)d[i] + l > b1.Length)
					continue;
				byte[] b = new byte[l];
				Array.Copy(b1, d[i], b, 0, l);
				// b[11] and b[12] are the lengths of the two data parts after the header; a frame
				// whose parts would run past its length is skipped.
				if (13 + b[11] + b[12] > l)
					continue;
				// The first data part starts at frame byte 13 and the second right after it, and
				// each becomes a hex string through BytesToHexString.
				byte[] b2 = new byte[b[11]];
				Array.Copy(b, 13, b2, 0, b[11]);
				string fi = BytesToHexString(b2);
				b2 = new byte[b[12]];
				Array.Copy(b, 13+b[11], b2, 0, b[12]);
				string fp = BytesToHexString(b2);
				// Frame gets its own offset first, then four 2-byte header values from bytes 0 to
				// 7, the bytes at 8 to 12, the two hex strings and three false flags.
				Frame f = new Frame((UInt16)d[i], BitConverter.ToUInt16(b, 0), BitConverter.ToUInt16(b, 2),
					BitConverter.ToUInt16(b, 4), BitConverter.ToUInt16(b, 6), b[8], b[9], b[10], b[11], b[12], fi, fp, false, false, false);
				Bl_F.LFrame.Add(f);
			}
		}
		#endregion

		public struct Jurnals
		{
			public byte Ind;
			public UInt16 RecCount;
			/// <summary>
			/// BS1 and BS2 each hold 16 characters of '0' and '1', least significant bit of each
			/// source byte first.
			/// </summary>
			public string BS1;
			public string BS2;
			public UInt32 Adr;
		}
		#endregion
	}
}
