/*
 * Static helpers for raw device data: hex text to and from byte arrays, packed BCD to and from
 * plain byte values, joining arrays, reading and writing bits in boxed integers, and Unix
 * millisecond timestamps. Timestamp bytes become DateTime values in two ways. Get_FullDateTime
 * reads BCD bytes through BCDToBytes, while Get_BDDateTimeRecord reads plain binary bytes through
 * a built string and DateTime.TryParse. Status words and journal records (a code byte plus an
 * argument byte) are turned into lines of Russian text. GetDaySrting builds on Byte2Bin and
 * Bin2Byte, and ASCII2HEX builds on HexStringToBytes; no method keeps state between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Dravonex
{
    public static class Utils
    {
        //берет на вход байт-массив, переводит его в строку чар-кодов
        public static string BytesToHexString(byte[] Val, char R = new char(), bool Reverse = false, bool ignoreBytes = false)
        {
            if (ignoreBytes) R = new char(); // byte boundaries ignored: one run of hex digits, no separator
            // Null input skips all the work and returns this empty string, as does an empty array.
            string HexVal = "";
            if (Val != null)
            {
                // Forward order appends each pair, so {0x01,0xAB} with R=' ' gives "01 AB " before
                // trimming; X2 always yields two uppercase digits per byte.
                if (!Reverse)
                    for (int i = 0; i < Val.Length; i++)
                    {
                        string tmpHEX = string.Format("{0:X2}", Val[i]);
                        if (R == default(char))
                            HexVal += tmpHEX;
                        else
                            HexVal += tmpHEX + R;
                    }
                else
                    for (int i = 0; i < Val.Length; i++)
                    {
                        // Reverse order prepends each pair, so the last byte comes first:
                        // {0x01,0xAB} with R=' ' gives "AB 01 " before trimming.
                        string tmpHEX = string.Format("{0:X2}", Val[i]);
                        if (R == default(char))
                            HexVal = tmpHEX + HexVal;
                        else
                            HexVal = tmpHEX + R + HexVal;
                    }
                // With a separator every pair is followed by R, leaving one stray R at the end
                // that TrimEnd removes; with no separator R is '\0', which hex text never
                // contains, so nothing is trimmed.
                HexVal = HexVal.TrimEnd(R);
            }
            return HexVal;
        }
        //берет на вход строку чар-кодов, переводит ее в байт-массив
        public static byte[] HexStringToBytes(string sTemp)
        {
            // Starts empty and grows by one byte per digit pair; null or empty input returns this
            // zero-length array.
            byte[] HexBytes = new byte[] { };
            if (sTemp != null && sTemp != "")
            {
                // An odd-length string is padded on the left, so "ABC" is read as "0ABC" and gives
                // {0x0A, 0xBC}.
                if (sTemp.Length % 2 != 0)
                    sTemp = "0" + sTemp;
                for (int i = 0; i < sTemp.Length; i += 2)
                {
                    byte b;
                    // A pair that does not parse leaves b at 0 through the out parameter, so bad
                    // digits become zero bytes rather than an exception.
                    byte.TryParse(sTemp.Substring(i, 2), System.Globalization.NumberStyles.HexNumber, null, out b);
                    // Array.Resize allocates a new array each pass and copies the bytes gathered
                    // so far into it.
                    Array.Resize(ref HexBytes, HexBytes.Length + 1);
                    HexBytes[HexBytes.Length - 1] = b;
                }
            }
            return HexBytes;
        }
        //перекодировка из упакованного BCD-кода в целочисленные значения
        public static byte[] BCDToBytes(byte[] Data)
        {
            // One result byte per input byte; Data must not be null, since its Length is read
            // first.
            byte[] res = new byte[Data.Length];
            for (int z = 0; z < Data.Length; z++)
            {
                // High nibble is the tens digit and low nibble the units: 0x59 gives 5 and 9,
                // hence 59. A nibble above 9, as in 0x5A, is not a decimal digit, and the whole
                // byte becomes 0.
                int tens = (Data[z] & 0xF0) / 16;
                int units = (Data[z] & 0x0F);
                if ((tens > 9) || (units > 9))
                    res[z] = 0;
                else
                    res[z] = (byte)(tens * 10 + units);
            }
            return res;
        }
        public static byte[] BytesToBCD(byte[] Data)
        {
            byte[] res = new byte[Data.Length];
            for (int z = 0; z < Data.Length; z++)
            {
                // Only 0..99 fit in two BCD digits, so larger values become 0; otherwise 59 gives
                // 5*16 + 9 = 0x59, the inverse of BCDToBytes.
                if (Data[z] > 99)
                    res[z] = 0;
                else
                    res[z] = (byte)(((byte)(Data[z] / 10)) * 16 + (Data[z] % 10));
            }
            return res;
        }
        //функция конвертации байт-массива в лист байтов
        //полезна для применения функции lst.indexOf()
        public static List<byte> BytesToList(byte[] array)
        {
            // The List constructor copies the array, so later changes to the list do not touch the
            // array.
            List<byte> list = new List<byte>(array);
            return list;
        }
        //функция конкатенации двух массивов байт
        public static byte[] ConcatBytes(ref byte[] array1, byte[] array2)
        {
            // The original length is kept before the resize because it marks where array2 starts
            // in the grown array.
            int array1length = array1.Length;
            // Array.Resize puts a new, larger array into the caller's variable through ref and
            // copies the old items into it; other references to the old array still see the short
            // one. Example: {1,2} and {3} give {1,2,3}, which is both returned and left in array1.
            Array.Resize(ref array1, array1.Length + array2.Length);
            Array.Copy(array2, 0, array1, array1length, array2.Length);
            return array1;
        }
        //функция конкатенации двух массивов символов
        public static char[] ConcatChars(ref char[] array1, char[] array2)
        {
            // Same steps as ConcatBytes for char arrays: the caller's variable is replaced by the
            // joined array, which is also returned.
            int array1length = array1.Length;
            Array.Resize(ref array1, array1.Length + array2.Length);
            Array.Copy(array2, 0, array1, array1length, array2.Length);
            return array1;
        }
        //Функция вернет переданные дату и время в формате unixTimestamp (в миллисекундах)
        public static long DateTimeToUnixTimestamp(DateTime date)
        {
            // The epoch has Kind Unspecified and DateTime subtraction ignores Kind, so the clock
            // reading of date is measured as it stands; a local time is not shifted to UTC first.
            DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            TimeSpan elapsedTime = date - unixStart;
            // The cast drops any fraction of a millisecond, and dates before the epoch give
            // negative values.
            return (long)elapsedTime.TotalMilliseconds;
        }
        //Функция преобразует unixTimestamp в DateTime
        public static DateTime DateTimeFromUnixTimestamp(long date)
        {
            // Inverse of DateTimeToUnixTimestamp; the result has Kind Unspecified, and negative
            // values give dates before the epoch.
            DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return unixStart.AddMilliseconds(date);
        }
        //преобразует байты состояния в текстовое описание событий
        public static List<string> GetDecodingStatus(byte[] status, int Type_Status)
        {
            // This list is returned in every case; an unknown Type_Status or a status of the wrong
            // length leaves it empty.
            List<string> StrList = new List<string>();

            // BitArray numbers bits from the lowest bit of status[0] upward, so bit 8 is the
            // lowest bit of status[1]. It is built before any length check, so status must not be
            // null.
            BitArray Bstatus = new BitArray(status);
            //в зависимости от типа статуса, интерпретируем его соответственно
            switch (Type_Status)
            {
                // Type 1 is a four-byte word with 32 flags and one line per set bit. Bits 0-7 are
                // hardware faults, 8-15 checksum errors in the configuration blocks, 16-23 changes
                // to those same blocks, and 24-31 further events. For example, {0x01,0x01,0,0}
                // yields the battery line and the main-block checksum line.
                case 1:
                    if (status.Length != 4)
                        return StrList;

                    if (Bstatus[0]) StrList.Add("Напряжение литиевой батареи ниже предельно допустимого значения");
                    if (Bstatus[1]) StrList.Add("Ошибка шины SPI1 (ADE7953)");
                    if (Bstatus[2]) StrList.Add("Ошибка шины SPI2 (FRAM)");
                    if (Bstatus[3]) StrList.Add("Ошибка шины I2C (EEPROM)");
                    if (Bstatus[4]) StrList.Add("Ошибка/некорректные показания RTC");
                    if (Bstatus[5]) StrList.Add("Некорректные показания ADE7953");
                    if (Bstatus[6]) StrList.Add("Превышение предельной разности токов фазного и нулевого проводов");
                    if (Bstatus[7]) StrList.Add("Выход за метрологические пределы измерений");
                    if (Bstatus[8]) StrList.Add("Ошибка КС основного блока конфигурации");
                    if (Bstatus[9]) StrList.Add("Ошибка блока А (описание тарификации)");
                    if (Bstatus[10]) StrList.Add("Ошибка блока B (описание управления дискретным выходом)");
                    if (Bstatus[11]) StrList.Add("Ошибка блока C (настройка измерителя ПКЭ)");
                    if (Bstatus[12]) StrList.Add("Ошибка блока D (настройка индикации)");
                    if (Bstatus[13]) StrList.Add("Ошибка блока E (архивы)");
                    if (Bstatus[14]) StrList.Add("Ошибка блока F (рассылка)");
                    if (Bstatus[15]) StrList.Add("Ошибка блока G (DLMS/COSEM)");
                    if (Bstatus[16]) StrList.Add("Изменение основного блока конфигурации");
                    if (Bstatus[17]) StrList.Add("Изменение блока А (описание тарификации)");
                    if (Bstatus[18]) StrList.Add("Изменение блока B (описание управления дискретным выходом)");
                    if (Bstatus[19]) StrList.Add("Изменение блока C (настройка измерителя ПКЭ)");
                    if (Bstatus[20]) StrList.Add("Изменение блока D (настройка индикации)");
                    if (Bstatus[21]) StrList.Add("Изменение блока E (архивы)");
                    if (Bstatus[22]) StrList.Add("Изменение блока F (рассылка)");
                    if (Bstatus[23]) StrList.Add("Изменение блока G (DLMS/COSEM");
                    if (Bstatus[24]) StrList.Add("Коррекция/установка времени");
                    if (Bstatus[25]) StrList.Add("Изменение состояния реле нагрузки");
                    if (Bstatus[26]) StrList.Add("Изменение регистра флагов");
                    if (Bstatus[27]) StrList.Add("Ошибка управления реле нагрузки");
                    if (Bstatus[28]) StrList.Add("Ошибка минутных буферов");
                    if (Bstatus[29]) StrList.Add("Ошибка буфера базы");
                    if (Bstatus[30]) StrList.Add("Количество слагаемых при расчете средних значений не соответствует ожидаемому");
                    if (Bstatus[31]) StrList.Add("Реинициализация ADE7953");
                    break;
                // Type 2 is a one-byte summary status where each set bit adds a line, so 0x05
                // yields the low-battery line and the configuration-error line.
                case 2:
                    if (status.Length != 1)
                        return StrList;

                    if (Bstatus[0]) StrList.Add("Низкое напряжение батареи");
                    if (Bstatus[1]) StrList.Add("Аппаратные ошибки");
                    if (Bstatus[2]) StrList.Add("Ошибки конфигурации");
                    if (Bstatus[3]) StrList.Add("Разность токов выше порогового значения");
                    if (Bstatus[4]) StrList.Add("Установка часов");
                    if (Bstatus[5]) StrList.Add("Изменение конфигурации или калибровочных данных");
                    if (Bstatus[6]) StrList.Add("Изменение состояния реле нагрузки");
                    if (Bstatus[7]) StrList.Add("Ошибки базы");
                    break;
                // Type 3 is a one-byte state where both values of each bit have a meaning, so a
                // valid byte always yields exactly eight lines, in bit order.
                case 3:
                    if (status.Length != 1)
                        return StrList;

                    if (Bstatus[0]) StrList.Add("Реле нагрузки включено");
                    else StrList.Add("Реле нагрузки отключено");

                    if (Bstatus[1]) StrList.Add("Состояние линии Out - 1");
                    else StrList.Add("Состояние линии Out - 0");

                    if (Bstatus[2]) StrList.Add("Режим – поверка)");
                    else StrList.Add("Режим – рабочий");

                    if (Bstatus[3]) StrList.Add("Реле отключения нагрузки присутствует");
                    else StrList.Add("Реле отключения нагрузки не установлено");
                    if (Bstatus[4]) StrList.Add("Линия InOut – вывод");
                    else StrList.Add("Линия InOut- ввод");
                    if (Bstatus[5]) StrList.Add("Состояние линии InOut - 1");
                    else StrList.Add("Состояние линии InOut - 0");
                    if (Bstatus[6]) StrList.Add("Состояние линии CALIBR - 1");
                    else StrList.Add("Состояние линии CALIBR - 0");
                    if (Bstatus[7]) StrList.Add("Направление перетока энергии обратное");
                    else StrList.Add("Направление перетока энергии прямое");
                    break;
                // Unknown types return the empty list.
                default: return StrList;
            }
            return StrList;
        }
        //функция создает объект даты из массива 6 байт в BCD-коде
        public static DateTime Get_FullDateTime(byte[] Data)
        {
            // Data is packed BCD in the order year (since 2000), month, day, hour, minute, second,
            // and six bytes are read. LocalData is a new array, so the caller's bytes are not
            // changed.
            byte[] LocalData = BCDToBytes(Data);
            // A month or day outside the calendar range replaces the whole value with 2000-01-01
            // 00:00:00. This includes 0, which is what a bad BCD byte decodes to.
            if (LocalData[1] < 1 || LocalData[1] > 12 || LocalData[2] < 1 || LocalData[2] > 31)
            {//устанавливаем минимальную дату
                LocalData[0] = 0;
                LocalData[1] = 1;
                LocalData[2] = 1;
                LocalData[3] = LocalData[4] = LocalData[5] = 0;
            }
            // Two BCD digits give 0..99, so years run from 2000 to 2099.
            DateTime dt1 = new DateTime(2000 + LocalData[0], LocalData[1], LocalData[2]);
            TimeSpan ts1 = new TimeSpan(LocalData[3], LocalData[4], LocalData[5]);
            // The time part is added to the midnight date; dt1 is already at midnight, so the Date
            // call leaves it as is.
            dt1 = dt1.Date + ts1;
            return dt1;
        }
        //функция создает объект DateTime из массива 6байт
        public static DateTime Get_BDDateTimeRecord(byte[] bData)
        {
            // These defaults give 0001-01-01 00:00:00, which is the fallback result and also fills
            // month, day or time fields missing from a short array.
            int year = 1; int month = 1; int day = 1; int hour = 0; int minute = 0; int second = 0;

            DateTime tmp = new DateTime(year, month, day, hour, minute, second);

            int sum = 0;
            string tDtTime = string.Empty;

            for (int n = 0; n < bData.Length; n++)
                sum += bData[n];

            // Bytes are plain binary, not BCD. The sum only tests whether any byte is nonzero: an
            // empty or all-zero array leaves tDtTime empty, so TryParse fails and the fallback is
            // returned.
            if (sum > 0)
                for (int n = 0; n < 6; n++)
                {
                    // Builds the date part as day-month-year, then appends the time, with no zero
                    // padding: bytes {b0,b1,b2,3,5,7} give "b2-b1-(2000+b0) 3:5:7". Bytes after
                    // index 5 add to the sum but are otherwise unused.
                    switch (n)
                    {
                        case 0:
                            if (n < bData.Length)
                                year = 2000 + bData[n];
                            tDtTime = year.ToString();
                            break;
                        case 1:
                            if (n < bData.Length)
                                month = bData[n];
                            tDtTime = month.ToString() + "-" + tDtTime;
                            break;
                        case 2:
                            if (n < bData.Length)
                                day = bData[n];
                            tDtTime = day.ToString() + "-" + tDtTime;
                            break;
                        case 3:
                            tDtTime += " ";
                            if (n < bData.Length)
                                hour = bData[n];
                            tDtTime += hour.ToString();
                            break;
                        case 4:
                            tDtTime += ":";
                            if (n < bData.Length)
                                minute = bData[n];
                            tDtTime += minute.ToString();
                            break;
                        case 5:
                            tDtTime += ":";
                            if (n < bData.Length)
                                second = bData[n];
                            tDtTime += second.ToString();
                            break;
                    }
                }


            DateTime outDate;

            // DateTime.TryParse reads the text with the current culture, so whether the first
            // number is taken as day or month depends on it. Text that is not a valid date under
            // that culture returns the fallback.
            if (DateTime.TryParse(tDtTime, out outDate))
                return outDate;
            else
                return tmp;
        }
        //функция возвращает бит из слова произвольного размера
        public static bool GetBitFromObject(object OBJ, int NumBit)
        {
            // The width comes from the runtime type name: Byte gives 8 bits, Int16 and UInt16 give
            // 16, and Int32 gives 32. Any other type is unboxed as UInt32, which throws
            // InvalidCastException unless OBJ really is a UInt32; OBJ must not be null.
            string ObjType = OBJ.GetType().ToString();

            BitArray bits;
            switch (ObjType)
            {
                case "System.Byte": bits = new BitArray(new byte[] { (byte)OBJ }); break;
                // BitConverter uses the machine's byte order; on little-endian machines BitArray
                // index n is bit n of the value, with bit 0 the lowest.
                case "System.Int16": bits = new BitArray(BitConverter.GetBytes((Int16)OBJ)); break;
                case "System.Int32": bits = new BitArray(BitConverter.GetBytes((Int32)OBJ)); break;
                case "System.UInt16": bits = new BitArray(BitConverter.GetBytes((UInt16)OBJ)); break;
                default: bits = new BitArray(BitConverter.GetBytes((UInt32)OBJ)); break;
            }

            // A bit past the width reads as false, for example bit 9 of a Byte; a negative NumBit
            // makes the BitArray indexer throw.
            if (NumBit > bits.Length - 1)
                return false;

            // Example: (byte)0x05 is 00000101, so bit 2 is true and bit 1 is false.
            return bits[NumBit];
        }
        //функция переключает бит в произвольном входном значении
        public static object SetBitInObject(object OBJ, int NumBit, bool ValBit)
        {
            // Chooses the width as GetBitFromObject does, then writes the changed bits back into a
            // value of the same type, which is returned boxed.
            string ObjType = OBJ.GetType().ToString();

            BitArray bits;
            switch (ObjType)
            {
                case "System.Byte": bits = new BitArray(new byte[] { (byte)OBJ }); break;
                case "System.Int16": bits = new BitArray(BitConverter.GetBytes((Int16)OBJ)); break;
                case "System.Int32": bits = new BitArray(BitConverter.GetBytes((Int32)OBJ)); break;
                case "System.UInt16": bits = new BitArray(BitConverter.GetBytes((UInt16)OBJ)); break;
                default: bits = new BitArray(BitConverter.GetBytes((UInt32)OBJ)); break;
            }

            // A bit past the width returns the input unchanged.
            if (NumBit > bits.Length - 1)
                return OBJ;

            // Example: (byte)0x05 with bit 1 set to true gives 0x07; setting bit 15 of an Int16
            // makes it negative.
            bits[NumBit] = ValBit;

            // The second switch maps the bits back: CopyTo packs bit n into byte n/8, the same
            // layout the BitArray was built from, and BitConverter rebuilds the value in machine
            // byte order.
            switch (ObjType)
            {
                case "System.Byte":
                    byte[] b = new byte[1];
                    bits.CopyTo(b, 0);
                    return b[0];
                case "System.Int16":
                    b = new byte[2];
                    bits.CopyTo(b, 0);
                    return BitConverter.ToInt16(b,0);
                case "System.Int32":
                    b = new byte[4];
                    bits.CopyTo(b, 0);
                    return BitConverter.ToInt32(b, 0);
                case "System.UInt16":
                    b = new byte[2];
                    bits.CopyTo(b, 0);
                    return BitConverter.ToUInt16(b, 0);
                default:
                    b = new byte[4];
                    bits.CopyTo(b, 0);
                    return BitConverter.ToUInt32(b, 0);
            }
        }
        //функция возвращает побитовое представление числа
        public static string Byte2Bin(byte b)
        {
            // Most significant bit first, padded to eight characters: 5 gives "00000101".
            return Convert.ToString(b, 2).PadLeft(8, '0');
        }
        //функция возвращает число по его побитовому представлению
        public static byte Bin2Byte(string s)
        {
            // Parses base-2 text; characters other than 0 and 1 throw FormatException, and a value
            // above 255 throws OverflowException.
            return Convert.ToByte(s, 2);
        }
        //интерпретирует записи в журнале
        public static string InterpretationJurnalRow(byte code, byte argument)
        {
            // The code picks the event kind, and for some codes the argument picks the detail.
            // Many codes below 0x80 have an opposite event at code + 0x80, such as cover closed at
            // 0x01 and cover opened at 0x81. Codes 64-71 are returns from the limits whose
            // crossings are 192-199. Any code or argument without a case gets the decoding-error
            // text rather than an exception.
            string WhatHappenned;
            switch (code)
            {
                case 0: WhatHappenned = "включение питания"; break;
                // The argument picks which cover was closed: 0 is the terminal cover and 1 the
                // sealed compartment; 0x81 uses the same numbering for opening.
                case 0x01: 
                    {
                        byte action = argument;
                        switch (action)
                        {
                            case 0: WhatHappenned = "закрытие крышки клеммного отсека"; break;
                            case 1: WhatHappenned = "закрытие крышки опломбированного отсека"; break;
                            default: WhatHappenned = "Ошибка раскодирования кода события"; break;
                        }
                        break;
                    }
                // Argument 0-7 gives the reason the load was cut off; 0x82 uses the same numbering
                // for reconnecting.
                case 0x02: 
                    {
                        byte action = argument;
                        switch (action)
                        {
                            case 0: WhatHappenned = "отключение нагрузки по интерфейсной команде"; break;
                            case 1: WhatHappenned = "отключение нагрузки по лимиту мощности"; break;
                            case 2: WhatHappenned = "отключение нагрузки по лимиту энергии"; break;
                            case 3: WhatHappenned = "отключение нагрузки по верхнему пределу ПДЗ напряжения"; break;
                            case 4: WhatHappenned = "отключение нагрузки по нижнему пределу ПДЗ напряжения"; break;
                            case 5: WhatHappenned = "отключение нагрузки по верхнему пределу ПДЗ частоты"; break;
                            case 6: WhatHappenned = "отключение нагрузки по нижнему пределу ПДЗ частоты"; break;
                            case 7: WhatHappenned = "отключение нагрузки по превышению разности токов"; break;
                            default: WhatHappenned = "Ошибка раскодирования кода события"; break;
                        }
                        break;
                    }
                case 0x04: WhatHappenned = "прекращение воздействия на счетчик магнитного поля"; break;
                case 0x05: WhatHappenned = "разность токов в пределах нормы"; break;
                case 0x06: WhatHappenned = "новое значение времени"; break;
                case 0x07: //выполнено действие по расписанию
                    // Argument 0-4 picks which scheduled or command-driven action ran; other
                    // values get the error text.
                    byte day = argument;
                    switch (day)
                    {
                        case 0x00: WhatHappenned = "отключение выхода CALIBR по расписанию"; break;
                        case 0x01: WhatHappenned = "отключение нагрузки по расписанию"; break;
                        case 0x02: WhatHappenned = "разрешение работы по расписанию"; break;
                        case 0x03: WhatHappenned = "отключение выхода CALIBR интерфейсной командой"; break;
                        case 0x04: WhatHappenned = "отключение нагрузки интерфейсной командой"; break;
                        default: WhatHappenned = "Ошибка раскодирования кода события"; break;
                    }
                    break;
                // For the command codes, argument is the command number, shown as two hex digits.
                case 0x08: WhatHappenned = "интерфейсная команда " + argument.ToString("X2") + " не выполнена"; break;
                case 0x0B: WhatHappenned = "интерфейсная команда " + argument.ToString("X2") + " не выполнена через UART1"; break;
                case 0x0C: WhatHappenned = "интерфейсная команда " + argument.ToString("X2") + " не выполнена через UART2"; break;
                case 0x0D: WhatHappenned = "интерфейсная команда " + argument.ToString("X2") + " не выполнена через UART3"; break;
                // Codes 64-71 mirror 192-199 in the same order: voltage then frequency, upper then
                // lower limit, for each of the two limit kinds.
                case 64: WhatHappenned = "возврат напряжения за верхний предел НДЗ"; break;
                case 65: WhatHappenned = "возврат напряжения за нижний предел НДЗ"; break;
                case 66: WhatHappenned = "возврат напряжения за верхний предел ПДЗ"; break;
                case 67: WhatHappenned = "возврат напряжения за нижний предел ПДЗ"; break;
                case 68: WhatHappenned = "возврат частоты за верхний предел НДЗ"; break;
                case 69: WhatHappenned = "возврат частоты за нижний предел НДЗ"; break;
                case 70: WhatHappenned = "возврат частоты за верхний предел ПДЗ"; break;
                case 71: WhatHappenned = "возврат частоты за нижний предел ПДЗ"; break;
                // Argument 0 is a power failure; 1-7 give the cause of a restart.
                case 128 + 0:
                    {
                        byte action = argument;
                        switch (action)
                        {
                            case 0: WhatHappenned = "отключение питания"; break;
                            case 1: WhatHappenned = "рестарт из-за отсутствия обновления данных в минутном буфере"; break;
                            case 2: WhatHappenned = "рестарт из-за ошибки обработки регистров энергии"; break;
                            case 3: WhatHappenned = "рестарт из-за ошибок RTC"; break;
                            case 4: WhatHappenned = "рестарт из-за ошибок FRAM"; break;
                            case 5: WhatHappenned = "рестарт из-за ошибок EEPROM"; break;
                            case 6: WhatHappenned = "рестарт из-за ошибки конфигурационных данных в ОЗУ"; break;
                            case 7: WhatHappenned = "рестарт по интерфейсной команде"; break;
                            default: WhatHappenned = "Ошибка раскодирования кода события"; break;
                        }
                        break;
                    }
                case 128 + 1:
                    {
                        byte action = argument;
                        switch (action)
                        {
                            case 0: WhatHappenned = "открытие крышки клеммного отсека"; break;
                            case 1: WhatHappenned = "открытие крышки опломбированного отсека"; break;
                            default: WhatHappenned = "Ошибка раскодирования кода события"; break;
                        }
                        break;
                    }
                case 128 + 2:
                    {
                        byte action = argument;
                        switch (action)
                        {
                            case 0: WhatHappenned = "подключение нагрузки по интерфейсной команде"; break;
                            case 1: WhatHappenned = "подключение нагрузки (мощность в пределах лимита)"; break;
                            case 2: WhatHappenned = "подключение нагрузки (энергия в пределах лимита)"; break;
                            case 3: WhatHappenned = "подключение нагрузки (напряжение ниже верхнего ПДЗ)"; break;
                            case 4: WhatHappenned = "подключение нагрузки (напряжение выше нижнего ПДЗ)"; break;
                            case 5: WhatHappenned = "подключение нагрузки (частота ниже верхнего ПДЗ)"; break;
                            case 6: WhatHappenned = "подключение нагрузки (частота выше нижнего ПДЗ)"; break;
                            case 7: WhatHappenned = "подключение нагрузки (разность токов в пределах нормы)"; break;
                            default: WhatHappenned = "Ошибка раскодирования кода события"; break;
                        }
                        break;
                    }
                // The argument numbers the configuration block that changed, from 0 for the main
                // block up to 7.
                case 128 + 3: 
                    {
                        byte action = argument;
                        switch (action)
                        {
                            case 0: WhatHappenned = "параметризация (изменен основной блок)"; break;
                            case 1: WhatHappenned = "параметризация (изменен блок тарификации)"; break;
                            case 2: WhatHappenned = "параметризация (изменен блок управления по расписанию)"; break;
                            case 3: WhatHappenned = "параметризация (изменен блок измерителя ПКЭ)"; break;
                            case 4: WhatHappenned = "параметризация (изменен блок индикации)"; break;
                            case 5: WhatHappenned = "параметризация (изменен блок архивов)"; break;
                            case 6: WhatHappenned = "параметризация (изменен блок настроек Modbus)"; break;
                            case 7: WhatHappenned = "параметризация (изменен блок настроек DLMS/COSEM)"; break;
                            default: WhatHappenned = "Ошибка раскодирования кода события"; break;
                        }
                        break;
                    }
                case 128 + 4: WhatHappenned = "воздействие на счетчик магнитного поля"; break;
                case 128 + 5: WhatHappenned = "разность токов выше предельного значения"; break;
                // The argument tells how the clock changed: set by command (0), restored from the
                // database after a fault (1), defaulted after a fault (2), or a seasonal shift (3,
                // 4).
                case 128 + 6: 
                    {
                        byte action = argument;
                        switch (action)
                        {
                            case 0: WhatHappenned = "установка часов интерфейсной командой"; break;
                            case 1: WhatHappenned = "сбой часов, показания восстановлены из базы данных"; break;
                            case 2: WhatHappenned = "сбой часов, приняты значения по умолчанию"; break;
                            case 3: WhatHappenned = "переход на зимнее время"; break;
                            case 4: WhatHappenned = "переход на летнее время"; break;
                            default: WhatHappenned = "Ошибка раскодирования кода события"; break;
                        }
                        break;
                    }
                case 128 + 7: 
                    {
                        // argument is a bit field. Bit 7 picks the mode. Bits 4, 5 and 6 decide whether
                        // channels 0, 1 and 2 are reported at all, and bits 0, 1 and 2 give their
                        // state.
                        BitArray Ddata = new BitArray(new byte[] { argument });
                        // Example: argument 0x91 has bits 7, 4 and 0 set, so the text names remote
                        // control and CH1 switched on, and says nothing about CH2 or the relay.
                        WhatHappenned = "режим АСУНО -";
                        WhatHappenned += Ddata[7] ? "дистанционное управление. " : "автоматический. ";
                        if (Ddata[4])//если каналы работают
                            WhatHappenned += Ddata[0] ? "Линия CH1 включена. " : "Линия CH1 выключена. ";
                        if (Ddata[5])//если каналы работают
                            WhatHappenned += Ddata[1] ? "Линия CH2 включена. " : "Линия CH2 выключена. ";
                        if (Ddata[6])//если каналы работают
                            WhatHappenned += Ddata[2] ? "Реле отключения нагрузки включено." : "Реле отключения нагрузки выключено.";
                        break;
                    }
                // For 0x88-0x8A the argument is shown as two uppercase hex digits: a command
                // number or the new register value.
                case 128 + 8: WhatHappenned = "успешное выполнение интерфейсной команды " + argument.ToString("X2"); break;
                case 128 + 9: WhatHappenned = "изменение регистра флагов на значение " + argument.ToString("X2"); break;
                case 128 + 10: WhatHappenned = "изменение сокращенного статуса на значение " + argument.ToString("X2"); break;
                case 128 + 11: WhatHappenned = "успешное выполнение интерфейсной команды " + argument.ToString("X2") + " через UART1"; break;
                case 128 + 12: WhatHappenned = "успешное выполнение интерфейсной команды " + argument.ToString("X2") + " через UART2"; break;
                case 128 + 13: WhatHappenned = "успешное выполнение интерфейсной команды " + argument.ToString("X2") + " через UART3"; break;
                case 128 + 14: WhatHappenned = "попытка несанкционированного доступа "; break;

                case 192 + 0: WhatHappenned = "выход напряжения за верхний предел НДЗ"; break;
                case 192 + 1: WhatHappenned = "выход напряжения за нижний предел НДЗ"; break;
                case 192 + 2: WhatHappenned = "выход напряжения за верхний предел ПДЗ"; break;
                case 192 + 3: WhatHappenned = "выход напряжения за нижний предел ПДЗ"; break;
                case 192 + 4: WhatHappenned = "выход частоты за верхний предел НДЗ"; break;
                case 192 + 5: WhatHappenned = "выход частоты за нижний предел НДЗ"; break;
                case 192 + 6: WhatHappenned = "выход частоты за верхний предел ПДЗ"; break;
                case 192 + 7: WhatHappenned = "выход частоты за нижний предел ПДЗ"; break;
                // Codes with no case end here: 3, 9, 10, 14-63, 72-127, 143-191 and 200-255.
                default: WhatHappenned = "Ошибка раскодирования кода события"; break;
            }
            return WhatHappenned;
        }
        //возвращает строковое значение месяца
        public static string GetMonthString(int m)
        {
            // Accepts 1-12 with January first; any other value gives the undefined-month text.
            if (m > 0 && m < 13)
            {
                string[] Month = { "Январь", "Февраль", "Март", "Апрель", "Май", "Июнь", "Июль", "Август", "Сентябрь", "Октябрь", "Ноябрь", "Декабрь" };
                // m - 1 turns the 1-based month into an array index.
                return Month[m - 1];
            }
            return "Месяц не определен";
        }

        /// <summary>
        /// Интерпретирует байт в день недели с учетом признака последнего, первого и т.п.
        /// </summary>
        /// <param name="day">Байт-признак</param>
        public static string GetDaySrting(byte day)
        {
            if (day > 127)//если это не просто день недели
            {
                // With bit 7 set, bits 6-4 give the week of the month, capped at 3 (the "last"
                // prefix), and bits 2-0 index dow from 0 for Sunday; bit 3 is not read.
                string[] s = new string[] { "перв.", "втор.", "тр.", "посл." };
                string[] dow = new string[] { "воскресенье", "понедельник", "вторник", "среда", "четверг", "пятница", "суббота" };

                // Bits are read through the eight-character, MSB-first string, so position 1 is
                // bit 6 and position 5 is bit 2.
                string bin = Byte2Bin(day);
                int weekNum = Bin2Byte(bin.Substring(1, 3));//неделя
                if (weekNum > 3)
                    weekNum = 3;
                int dayNum = Bin2Byte(bin.Substring(5, 3));//день недели
                // Example: 0x92 is "10010010", so the week is 001 = 1 and the day is 010 = 2,
                // giving the second-week prefix joined directly to the Tuesday name with no space.
                return s[weekNum] + dow[dayNum];
            }
            // Values up to 127 are returned as plain decimal text, so 15 gives "15".
            return day.ToString();
        }

        //класс методов преобразования из ASCII и HEX
        public class Hex_ASCII_Encoding
        {

            //функция возвращает ascii код
            public static string HEX2ASCII(string hex)
            {
                // Reads the hex text two digits at a time. Values above 31 become the char with
                // that code, and control values stay escaped as "$" plus the original two digits,
                // so "410D" gives "A$0D".
                string ascii = string.Empty;
                // An odd length, non-hex digits or null input throws inside the loop and returns
                // the conversion-error text instead of a partial result.
                try
                {
                    for (int i = 0; i < hex.Length; i += 2)
                    {
                        string tmp = hex.Substring(i, 2);
                        int decValue = Convert.ToInt32(tmp, 16);
                        // The cast maps 0-255 straight to the same UTF-16 code, so 0xC0 becomes
                        // U+00C0, not a code-page character.
                        char asciiCharacter = (char)decValue;
                        if (decValue > 31)
                            ascii += asciiCharacter;
                        else
                            ascii += "$" + hex.Substring(i, 2);
                    }
                    return ascii;
                }
                catch { return "Ошибка конвертации"; }
            }

            //функция возвращает hex код
            public static string ASCII2HEX(string ascii)
            {
                // Reverses HEX2ASCII: each ordinary char becomes its code as two lowercase hex
                // digits, and "$" followed by two hex digits is written back as that byte, so
                // "A$0D" gives "410d".
                StringBuilder hex = new StringBuilder();
                byte[] HexBInArray = Encoding.UTF8.GetBytes(ascii);
                try
                {
                    while (ascii.Length > 0)
                    {
                        // The string is consumed from the front, one char for a plain character
                        // and three for an escape, until it is empty.
                        char c = Convert.ToChar(ascii.Substring(0, 1));
                        if (c != '$')
                        {
                            // Convert.ToByte throws OverflowException for chars above 255, and the
                            // catch turns that into the error text.
                            hex.Append(string.Format("{0:x2}", Convert.ToByte(c)));
                            ascii = ascii.Remove(0, 1);
                        }
                        else
                        {

                           // A "$" with fewer than two chars after it makes Substring throw,
                           // giving the error text; two non-hex chars parse to 0 through
                           // HexStringToBytes and give "00".
                           hex.Append(string.Format("{0:x2}", Utils.HexStringToBytes(ascii.Substring(1, 2))[0]));
                            ascii = ascii.Remove(0, 3);
                        }
                    }
                }
                catch { return "Ошибка конвертации"; }
                return hex.ToString();
            }

        }
    }
}
