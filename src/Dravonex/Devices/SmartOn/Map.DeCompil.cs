using System;
using System.Collections.Generic;

namespace Dravonex.Devices.SmartOn
{
	public partial class Map
	{
		/// <summary>Декомпиляция дампа с перечнем ошибок</summary>
		/// <param name="map">Дамп</param>
		/// <returns>Сообщения об ошибках; пустой список - декомпиляция прошла успешно</returns>
		/// <remarks>
		/// Blocks are found through the block table of Bl_0 (adr_x, len_x; a length includes the
		/// block's trailing CRC byte, a zero length means no block), which must be set before the
		/// call. Every block present must lie inside the image and pass Check_CRC; its CRC byte is
		/// stored in the block. Blocks E and F are then decoded (their lists are cleared first);
		/// the tree describes no byte layout for blocks 0 and A–D, so those are only checked.
		/// </remarks>
		public List<string> DeCompilDetail(byte[] map)
		{
			List<string> errors = new List<string>();
			if (map == null || map.Length == 0)
			{
				errors.Add("Дамп пуст");
				return errors;
			}
			string[] names = { "A", "B", "C", "D", "E", "F" };
			int[] adrs = { Bl_0.adr_a, Bl_0.adr_b, Bl_0.adr_c, Bl_0.adr_d, Bl_0.adr_e, Bl_0.adr_f };
			int[] lens = { Bl_0.len_a, Bl_0.len_b, Bl_0.len_c, Bl_0.len_d, Bl_0.len_e, Bl_0.len_f };
			if (Array.TrueForAll(lens, l => l == 0))
			{
				errors.Add("Не задана таблица блоков (адреса и длины блоков A-F)");
				return errors;
			}
			for (int i = 0; i < names.Length; i++)
			{
				int adr = adrs[i], len = lens[i];
				if (len == 0)
					continue;
				if (adr < 0 || len < 2 || (long)adr + len > map.Length)
				{
					errors.Add(string.Format("Блок {0} (адрес {1}, длина {2}) выходит за пределы дампа", names[i], adr, len));
					continue;
				}
				uint adrCRC = (uint)(adr + len - 1);
				if (!Check_CRC(map, (uint)adr, adrCRC))
				{
					errors.Add(string.Format("Блок {0}: неверная контрольная сумма", names[i]));
					continue;
				}
				byte crc = map[adrCRC];
				try
				{
					switch (i)
					{
						case 0: Bl_A.CRC = crc; break;
						case 1: Bl_B.CRC = crc; break;
						case 2: Bl_C.CRC = crc; break;
						case 3: Bl_D.CRC = crc; break;
						case 4:
							Bl_E.CRC = crc;
							Bl_E.LBD.Clear();
							Bl_E.LJurnals.Clear();
							Decompil_Block_E(map, adr, (uint)len);
							break;
						case 5:
							Bl_F.CRC = crc;
							Bl_F.LFrame.Clear();
							Decompil_Block_F(map, adr, (uint)len);
							break;
					}
				}
				catch (Exception ex)
				{
					errors.Add(string.Format("Блок {0}: {1}", names[i], ex.Message));
				}
			}
			return errors;
		}
	}
}
