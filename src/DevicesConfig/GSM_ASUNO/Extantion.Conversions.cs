/*
 * Extension helpers that convert configuration enums to and from their display or numeric forms,
 * pack BitArray bits into bytes and integers, overwrite one BitArray with another, and open a
 * date-time editor dialog. The string converters work in pairs that must stay inverse. The
 * enum-to-text and text-to-enum methods rely on the same prefixes and label strings, so a change
 * to one side must be mirrored in the other.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace DevicesConfig.GSM_ASUNO
{
	static class Extantion
	{
		public static int ToInteger(this PortSpeed speed)
		{
			// Any value without a case keeps this default, so an unlisted PortSpeed is reported as
			// 19200.
			int val = 19200;
			switch (speed)
			{
				case PortSpeed.s300:
					val = 300;
					break;
				case PortSpeed.s600:
					val = 600;
					break;
				case PortSpeed.s1200:
					val = 1200;
					break;
				case PortSpeed.s2400:
					val = 2400;
					break;
				case PortSpeed.s4800:
					val = 4800;
					break;
				case PortSpeed.s9600:
					val = 9600;
					break;
				case PortSpeed.s19200:
					val = 19200;
					break;
				case PortSpeed.s28800:
					val = 28800;
					break;
				case PortSpeed.s57600:
					val = 57600;
					break;
				case PortSpeed.s115200:
					val = 115200;
					break;
			}
			return val;
		}

		public static string PortSpeedToString(this PortSpeed speed)
		{
			// Enum member names carry a one-letter prefix, and trimming it gives the displayed
			// number, so s9600 becomes "9600". ToPortSpeed adds the prefix back, and Enum.Parse
			// throws ArgumentException for text that names no member.
			return speed.ToString().TrimStart('s');
		}

		public static string PortFormatToString(this PortFormat val)
		{
			return val.ToString().TrimStart('f');
		}

		public static byte ToByte(this BitArray array)
		{
			byte[] ret = new byte[array.Length/8 + (array.Length%8>0 ? 1 : 0)];
			array.CopyTo(ret, 0);
			return ret[0];
		}

		public static byte[] ToBytes(this BitArray array)
		{
			byte[] b = new byte[array.Length / 8 + (array.Length % 8 > 0 ? 1 : 0)];
			if (array.Length>=8)
				array.CopyTo(b, 0);
			return b;
		}

		public static int ToInteger(this BitArray array)
		{
			// The buffer is at least 4 bytes so BitConverter.ToInt32 always has enough to read: 10
			// bits need 2 bytes, which are padded to 4. Bits past the 32nd are copied but ignored.
			byte[] b = new byte[Math.Max(array.Length / 8 + (array.Length % 8 > 0 ? 1 : 0),4)];
			if (array.Length >= 8)
				array.CopyTo(b, 0);
			return BitConverter.ToInt32(b, 0);
		}

		public static PortSpeed ToPortSpeed(this string value)
		{
			value = "s" + value;
			return (PortSpeed) Enum.Parse(typeof (PortSpeed), value);
		}

		public static PortFormat ToPortParity(this string value)
		{
			value = "f" + value;
			return (PortFormat)Enum.Parse(typeof (PortFormat), value);
		}

		public static WorkModes ToWorkModes(this string value)
		{
			switch (value)
			{
				// Matching is exact, so these labels must equal the ModeToString texts character
				// for character; unknown text falls back to Auto.
				case "Автоматический":
					return WorkModes.Auto;
				case "Дистанционный":
					return WorkModes.Remote;
				case "Технологический":
					return WorkModes.Engeniring;
				case "Аварийный":
					return WorkModes.Crash;
				default:
					return WorkModes.Auto;
			}
		}

		public static string ModeToString(this WorkModes value)
		{
			switch (value)
			{
				case WorkModes.Auto:
					return "Автоматический";
				case WorkModes.Remote:
					return "Дистанционный";
				case WorkModes.Engeniring:
					return "Технологический";
				case WorkModes.Crash:
					return "Аварийный";
				default:
					return "Автоматический";
			}
		}

		public static StoppedPeriods ToStoppedPeriods(this string value)
		{
			switch (value)
			{
				// Labels must be identical to those in StoppedPeriodToString, including "тек
				// сутки" without the dot; unknown text means Disabled.
				case "Выключено":
					return StoppedPeriods.Disabled;
				case "тек. год":
					return StoppedPeriods.Year;
				case "тек. месяц":
					return StoppedPeriods.Month;
				case "тек сутки":
					return StoppedPeriods.Day;
				case "тек. час":
					return StoppedPeriods.Hour;
				default:
					return StoppedPeriods.Disabled;
			}
		}

		public static string StoppedPeriodToString(this StoppedPeriods value)
		{
			switch (value)
			{
				case StoppedPeriods.Disabled :
					return "Выключено";
				case StoppedPeriods.Year:
					return "тек. год";
				case StoppedPeriods.Month:
					return "тек. месяц";
				case StoppedPeriods.Day:
					return "тек сутки";
				case StoppedPeriods.Hour:
					return "тек. час";
				default:
					return "Выключено";
			}
		}

		public static DateTime TimeEdit(this DateTime value)
		{
			// The modal dialog opens at the mouse pointer, and its ResultValue is returned once it
			// closes.
			DateTimeEdit dtEdit = new DateTimeEdit(value) { Location = Cursor.Position };
			dtEdit.ShowDialog();
			return dtEdit.ResultValue;
		}

		public static BitArray Assigned(this BitArray value, BitArray param)
		{
			// BitArray.Or requires equal lengths, so a copy of param is truncated or padded with
			// false bits to value's length. Value itself is cleared, overwritten in place and
			// returned, while param is left untouched.
			BitArray arr = new BitArray(param);
			if (param.Length != value.Length)
				arr.Length = value.Length;
			value.SetAll(false);
			return value.Or(arr);
		}
	}
}
