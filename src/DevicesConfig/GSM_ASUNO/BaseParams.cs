/*
 * Holds one device's base parameter block and converts it to and from a 64-byte little-endian
 * image: 63 bytes of packed fields followed by a DallasCRC8 checksum seeded with 0x55. LoadBytes
 * fills the private fields from a received image, then checks the checksum against CalcCrc, which
 * re-serializes those fields through GetBytes(false). GetBytes(true) also places the start-init
 * command text after the block and points the start-init address and length at it. Most public
 * properties are views over the private fields that pack bits, clamp input, or treat an address of
 * 0 as a disabled feature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Dravonex.Checksums;
using System.Collections;
using System.Text;

namespace DevicesConfig.GSM_ASUNO
{
   
  internal class BaseParams
  {
    /// <summary>
    /// Size of the full image: 63 field bytes plus the CRC at index 63. The fields written in
    /// GetBytes add up to exactly 63 bytes, and its stream cannot grow, so adding a field means
    /// changing this size, the reader and the writer together.
    /// </summary>
    private const int BASE_VARS_LENGTH = 64;

    /// <summary>
    /// LoadBytes clears this at entry and sets it only when it returns false.
    /// </summary>
    public string ErrorMessage { get; set; }
    /// <summary>
    /// GetBytes(true) uses this as a base offset: the start-init text is addressed at Address + 64.
    /// </summary>
    public UInt16 Address { get; set; }
    /// <summary>
    /// _uart1 packs three settings: bits 0–3 hold the speed code, bits 4–6 the format code, and bit
    /// 7 the stop bits (set means 2). For example, 0x83 reads as speed code 3, format code 0 and
    /// two stop bits.
    /// </summary>
    public string Uart1_BaudRate
    {
      get { return ((PortSpeed)(_uart1 & 0x0F)).PortSpeedToString(); }
      // Keeps the high nibble (format and stop bit) and replaces only the speed code.
      set { _uart1 = (byte)((_uart1 & 0xF0) | (byte)value.ToPortSpeed()); }
    }
    public string Uart1_DataParity
    {
      get { return ((PortFormat)((_uart1 >> 4) & 0x07)).PortFormatToString(); }
      set
      {
        // Masking with 0x70 keeps an out-of-range code from spilling into the stop bit; the 0x8F
        // mask preserves the speed and stop-bit bits.
        var t = ((int)value.ToPortParity() << 4) & 0x70;
        _uart1 = (byte)((_uart1 & 0x8F) | t);
      }
    }
    public byte Uart1_StopBit
    {
      get { return (byte)(((_uart1 & 0x80) > 0) ? 2 : 1); }
      set
      {
        // Any value other than 2 clears bit 7, so 0 or 3 both mean one stop bit.
        if (value == 2)
          _uart1 |= 0x80;
        else
          _uart1 &= 0x7F;
      }
    }
    public byte EEPROM_Length
    {
      get { return _eeprom_Length; }
      set
      {
        // Snaps input to one of 4, 8, 12, 20, 36 or 64 using the thresholds 6, 10, 17, 28 and 50.
        // For example, 5→4, 15→12, 30→36 and 200→64. LoadBytes writes the field directly, so a
        // value received from the device is not snapped.
        if (value < 6)
          _eeprom_Length = 4;
        else if (value < 10)
          _eeprom_Length = 8;
        else if (value < 17)
          _eeprom_Length = 12;
        else if (value < 28)
          _eeprom_Length = 20;
        else if (value < 50)
          _eeprom_Length = 36;
        else
          _eeprom_Length = 64;
      }
    }
    public bool UseDB
    {
      // Any nonzero database address counts as enabled.
      get { return _db_Adress > 0; }
      set
      {
        // Setting the current state returns early, so an explicit address and count already in
        // place are not overwritten.
        if (value == this.UseDB)
          return;
        if (value)
        {
          _db_Adress = 0xFFFF;
          _db_Count = 100;
        }
        else
        {
          _db_Adress = 0;
          _db_Count = 0;
        }
      }
    }
    public UInt16 DbCount
    {
      get { return _db_Count; }
      set { _db_Count = value; }
    }
    public UInt16 DbAdress
    {
      get { return _db_Adress; }
      set { _db_Adress = value; }
    }
    public byte DbRecLength
    {
      get { return _db_rec_length; }
      set
      {
        // Clamps to the range 9..13; for example, 5 is stored as 9 and 20 as 13.
        if (value < 9)
          _db_rec_length = 9;
        else if (value > 13)
          _db_rec_length = 13;
        else
          _db_rec_length = value;
      }
    }
    /// <summary>
    /// The head size is derived as record length minus 7, so it reads 2..6. Setting 10 gives 17,
    /// which is stored as 13 and reads back as 6. Setting 250 wraps in the byte cast to 1, is
    /// clamped to 9, and reads back as 2.
    /// </summary>
    public byte DbRecHead
    {
      get { return (byte)(this.DbRecLength - 7); }
      set { this.DbRecLength = (byte)(value + 7); }
    }
    private UInt16 outline_mask
    {
      // Rebuilds the cached value from the bit array on every read, so changes made through
      // Outline1..8 or OutlineMask reach GetBytes.
      get { _outline_mask = (UInt16)_OutlineMask.ToInteger(); return _outline_mask; }
      // Copies only bits 0–7 of the wire value, forces bits 8 and 9 on, and leaves bits 10–15 as
      // they were. For example, 0x0005 on a fresh object sets bits 0, 2, 8 and 9, so GetBytes
      // writes back 0x0305. This path does not recount lines.
      set { BitArray ba = new BitArray(new int[] { value });
            for (int i = 0; i < 8; i++){
              _OutlineMask[i] = ba[i];
            }
            _OutlineMask[8] = _OutlineMask[9] = true;
            _outline_mask = value;
      }
    }
    public BitArray OutlineMask
    {
      // Returns the live array, so bit writes through it go straight into the serialized mask. The
      // setter swaps in a new array without forcing bits 8 and 9 and without recounting.
      get { return _OutlineMask; }
      set { _OutlineMask = value; }
    }
    public bool Outline1
    {
      // Outline1..Outline8 map to mask bits 0–7, and each setter recounts the enabled lines after
      // the change.
      get { return OutlineMask[0]; }
      set { OutlineMask[0] = value; RecalcOutLinesCount(); }
    }
    public bool Outline2
    {
      get { return OutlineMask[1]; }
      set { OutlineMask[1] = value; RecalcOutLinesCount(); }
    }
    public bool Outline3
    {
      get { return OutlineMask[2]; }
      set { OutlineMask[2] = value; RecalcOutLinesCount(); }
    }
    public bool Outline4
    {
      get { return OutlineMask[3]; }
      set { OutlineMask[3] = value; RecalcOutLinesCount(); }
    }
    public bool Outline5
    {
      get { return OutlineMask[4]; }
      set { OutlineMask[4] = value; RecalcOutLinesCount(); }
    }
    public bool Outline6
    {
      get { return OutlineMask[5]; }
      set { OutlineMask[5] = value; RecalcOutLinesCount(); }
    }
    public bool Outline7
    {
      get { return OutlineMask[6]; }
      set { OutlineMask[6] = value; RecalcOutLinesCount(); }
    }
    public bool Outline8
    {
      get { return OutlineMask[7]; }
      set { OutlineMask[7] = value; RecalcOutLinesCount(); }
    }

    public BitArray NewDbrecInitMaskEvent
    {
      // Each read builds a new 32-bit array from the 16-bit field, so edits to it take effect only
      // when the array is assigned back. The setter truncates to 16 bits.
      get { return new BitArray(new int[] { _new_dbrec_init_mask_event }); }
      set { _new_dbrec_init_mask_event = (UInt16)value.ToInteger();}
    }
    public BitArray NewDbrecInitMaskState
    {
      get { return new BitArray(new int[] { _new_dbrec_init_mask_state }); }
      set { _new_dbrec_init_mask_state = (UInt16)value.ToInteger();}
    }
    public bool NoLightingTable
    {
      // The sense is inverted: true means the table address is 0. Turning the table on writes
      // address 0xFFFF and length 100.
      get { return this._lighting_control_table_address == 0; }
      set
      {
        if (value == this.NoLightingTable)
          return;
        if (value)
        {
          _lighting_control_table_address = 0;
          _lighting_control_table_length = 0;
        }
        else
        {
          _lighting_control_table_address = 0xFFFF;
          _lighting_control_table_length = 100;
        }
      }
    }
    public UInt16 LightingControlTableAddress
    {
      get { return _lighting_control_table_address; }
      set { _lighting_control_table_address = value; }
    }
    public UInt16 LightingControlTableLength
    {
      get { return _lighting_control_table_length; }
      set { _lighting_control_table_length = value; }
    }
    public byte MaxSwitchInDay
    {
      // The count lives in the low 7 bits, and a stored 0 reads as 1. Bit 7 belongs to
      // ControlReg_2_Bytes.
      get { byte n = (byte)(_max_switch_in_day & 0x7F); return (byte)((n == 0) ? 1 : n); }
      set
      {
        // Clamps to 1..59 while keeping bit 7. For example, setting 70 when bit 7 is set stores
        // 0x80 | 59 = 0xBB.
        if (value > 59)
          value = 59;
        if (value == 0)
          value = 1;
        _max_switch_in_day = (byte)((byte)(_max_switch_in_day & 0x80) | value);
      }
    }
    private void RecalcOutLinesCount()
    {
      int q = 0;
      // Counts all 10 low bits, including 8 and 9. With Outline1..3 on and bits 8 and 9 set as the
      // constructor leaves them, q is 5 and sizeReg is 1. With all eight outlines on, q is 10 and
      // sizeReg is 2.
      for (int i = 0; i < 10; i++)
        if (this._OutlineMask[i])
          q++;
      LightingControl.outLinesCount = (byte)q;
      // A register size of two bytes is chosen only when more than 8 lines are enabled.
      LightingControl.sizeReg = (byte)((q > 8) ? 2 : 1);

    }
    public bool ControlReg_2_Bytes
    {
      // Bit 7 of the same byte that holds MaxSwitchInDay.
      get { return (this._max_switch_in_day & 0x80) > 0; }
      set
      {
        if (value)
          _max_switch_in_day |= 0x80;
        else
          _max_switch_in_day &= 0x7F;
      }
    }
    public bool HaveDispatch
    {
      // HaveDispatch, HaveInit, HaveRTCSync, HaveContacts and HaveAlarm share one pattern. A
      // nonzero address means enabled, and toggling changes only the address while leaving the
      // matching length as it was.
      get { return this._dispatch_address > 0; }
      set
      {
        if (value == this.HaveDispatch)
          return;
        if (value)
          _dispatch_address = 0xFFFF;
        else
          _dispatch_address = 0;
      }
    }
    public UInt16 DispatchAddress
    {
      get { return _dispatch_address; }
      set { _dispatch_address = value; }
    }
    public UInt16 DispatchLength
    {
      get { return _dispatch_length; }
      set { _dispatch_length = value; }
    }
    public UInt16 PowerKey
    {
      get { return _power_key; }
      set { _power_key = value; }
    }
    public bool HaveInit
    {
      get { return this._init_address > 0; }
      set
      {
        if (value == this.HaveInit)
          return;
        if (value)
          _init_address = 0xFFFF;
        else
          _init_address = 0;
      }
    }
    public UInt16 InitAddress
    {
      get { return _init_address; }
      set { _init_address = value; }
    }
    public UInt16 InitLength
    {
      get { return _init_length; }
      set { _init_length = value; }
    }
    public bool HeatSettings
    {
      // Enabled only when the pair is not all zero and TOn is below TOff. For example, TOn = 3 and
      // TOff = 3 reads as false.
      get { return (_t_on != 0 || _t_off != 0) && _t_on < _t_off; }
      set { if (value == this.HeatSettings)
              return;
            if (value)
            {
              // Reached only when the settings read as disabled, so a valid pair is never
              // overwritten by these defaults.
              _t_on = -5;
              _t_off = 5;
            }
            else
              _t_on = (_t_off = 0);
      }
    }
    public SByte TOff
    {
      get { return _t_off; }
      set { _t_off = value; }
    }
    public SByte TOn
    {
      get { return _t_on; }
      set { _t_on = value; }
    }
    public UInt16 TempReadPeriod
    {
      get { return _temp_read_period; }
      set { _temp_read_period = value; }
    }
    public UInt16 TempMaxPeriodControl
    {
      get { return _temp_max_period_control; }
      set { _temp_max_period_control = value; }
    }
    public bool HaveRTCSync
    {
      get { return this._rtc_address > 0; }
      set
      {
        if (value == this.HaveRTCSync)
          return;
        if (value)
          _rtc_address = 0xFFFF;
        else
          _rtc_address = 0;
      }
    }
    public UInt16 RtcAddress
    {
      get { return _rtc_address; }
      set { _rtc_address = value; }
    }
    public UInt16 RtcLength
    {
      get { return _rtc_length; }
      set { _rtc_length = value; }
    }
    public bool HaveContacts
    {
      get { return this._contacts_address > 0; }
      set
      {
        if (value == this.HaveContacts)
          return;
        if (value)
          _contacts_address = 0xFFFF;
        else
          _contacts_address = 0;
      }
    }
    public UInt16 ContactsAddress
    {
      get { return _contacts_address; }
      set { _contacts_address = value; }
    }
    public UInt16 ContactsLength
    {
      get { return _contacts_length; }
      set { _contacts_length = value; }
    }
    /// <summary>
    /// This default stays in place until LoadBytes replaces it.
    /// </summary>
    private UInt16 _RTC_prescaler = 32764;
    public UInt16 RtcPrescaler
    {
      get { return _RTC_prescaler; }
      set { _RTC_prescaler = value; }
    }
    public byte BkpRtccr
    {
      get { return _bkp_RTCCR; }
      set { _bkp_RTCCR = value; }
    }
    public bool HaveAlarm
    {
      get { return this._signaling_address > 0; }
      set
      {
        if (value == this.HaveAlarm)
          return;
        if (value)
          _signaling_address = 0xFFFF;
        else
          _signaling_address = 0;
      }
    }
    public UInt16 SignalingAddress
    {
      get { return _signaling_address; }
      set { _signaling_address = value; }
    }

    public UInt16 SignalingLength
    {
      get { return _signaling_length; }
      set { _signaling_length = value; }
    }
    public Byte NetAdress
    {
      get { return _netAdress; }
      set { _netAdress = value; }
    }
    public String StartInit {
      get {
          if (_startInit == null)
              _startInit = "";
          // Storage is NUL-terminated commands without the AT prefix, and reading rebuilds one
          // "AT…\r\n" line per non-empty entry. For example, "+CSQ\0E0\0" becomes
          // "AT+CSQ\r\nATE0\r\n".
          string[] ss = _startInit.Split('\0');
          string res = "";
          foreach (string s in ss)
          {
              if (!String.IsNullOrEmpty(s))
              {
                  res += "AT" + s + "\r\n";
              }
          }
          return res;
      }
      set
      {
          // Text without NUL is treated as user-typed lines and normalized. Text containing NUL is
          // taken as already in stored form and kept unchanged.
          if (!value.Contains((char)0))
          {
              string[] lines = value.Replace("\r", "").Split('\n');
              List<String> strings = new List<String>();
              for (int i = 0; i < lines.Length; i++)
              {
                  // TrimStart removes every leading A, T, a or t character, not just one "AT"
                  // prefix.
                  string s = lines[i].Trim().TrimStart('A', 'T', 'a', 't');
                  if (!String.IsNullOrEmpty(s))
                  {
                      strings.Add(s + "\0");
                  }
              }
              _startInit = String.Join("", strings.ToArray());
          }
          else
              _startInit = value;
      }
    }
    public UInt16 StartInitAddress
    {
      get { return _startInitAddress; }
      set { _startInitAddress = value; }
    }
    public UInt16 StartInitLength
    {
      get { return _startInitLength; }
      set { _startInitLength = value; }
    }
    public bool IsControlOnOff
    {
      get { return _controlOnOff_address > 0; }
      set
      {
        // This setter has no early return, so setting true again replaces an explicit address with
        // 0xFFFF. It also creates an empty array if ControlOnOff is null.
        if (value)
        {
          _controlOnOff_address = 0xFFFF;
          if (ControlOnOff == null)
              ControlOnOff = new sbyte[0];
        }
        else _controlOnOff_address = 0;
      }
    }
    public SByte[] ControlOnOff { get; set; }
    public UInt16 ControlOnOffAddress
    {
      get { return _controlOnOff_address; }
      set { _controlOnOff_address = value; }
    }

    public UInt16 ControlOnOffLength
    {
      get { return _controlOnOff_length; }
      set { _controlOnOff_length = value; }
    }

    public bool LoadBytes(Byte[] data)
    {
      ErrorMessage = String.Empty;
      // A short array fails before any field is touched.
      if (data.Length < BASE_VARS_LENGTH)
      {
        ErrorMessage = "Недостаточный размер массива основных параметров.";
        return false;
      }

      // BinaryReader reads little-endian. The field order here must match GetBytes byte for byte,
      // or the CRC and every later field will shift.
      using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
      {
        _startInitAddress = reader.ReadUInt16();
        _startInitLength = reader.ReadUInt16();
        _netAdress = reader.ReadByte();
        _uart1 = reader.ReadByte();
        _eeprom_Length = reader.ReadByte();
        // Three reserved bytes are skipped here, and GetBytes writes zeros in their place.
        reader.ReadBytes(3);
        DbCount = reader.ReadUInt16();
        _db_Adress = reader.ReadUInt16();
        _db_rec_length = reader.ReadByte();
        // Goes through the setter, so the high byte of the received mask is not taken as-is: bits
        // 8 and 9 are forced on.
        outline_mask = reader.ReadUInt16();
        _new_dbrec_init_mask_event = reader.ReadUInt16();
        _new_dbrec_init_mask_state = reader.ReadUInt16();
        _lighting_control_table_address = reader.ReadUInt16();
        _lighting_control_table_length = reader.ReadUInt16();
        _max_switch_in_day = reader.ReadByte();
        reader.ReadBytes(2);
        _dispatch_address = reader.ReadUInt16();
        _dispatch_length = reader.ReadUInt16();
        _power_key = reader.ReadUInt16();
        _init_address = reader.ReadUInt16();
        _init_length = reader.ReadUInt16();
        _t_off = reader.ReadSByte();
        _t_on = reader.ReadSByte();
        _temp_read_period = reader.ReadUInt16();
        _temp_max_period_control = reader.ReadUInt16();
        _rtc_address = reader.ReadUInt16();
        _rtc_length = reader.ReadUInt16();
        _contacts_address = reader.ReadUInt16();
        _contacts_length = reader.ReadUInt16();
        _RTC_prescaler = reader.ReadUInt16();
        _bkp_RTCCR = reader.ReadByte();
        _signaling_address = reader.ReadUInt16();
        _signaling_length = reader.ReadUInt16();
        _controlOnOff_address = reader.ReadUInt16();
        _controlOnOff_length = reader.ReadUInt16();

        // The checksum is checked only after every field has been assigned, so on a mismatch the
        // object still holds the received values. Bytes beyond index 63 are ignored, and StartInit
        // is not loaded.
        if (reader.ReadByte() != CalcCrc())
        {
          ErrorMessage = "Неправильная CRC в принятом массиве основных параметров.";
          return false;
        }
        return true;
      }
    }
    public Byte CalcCrc()
    {
      // Uses the 63-byte form without the start-init update, so the CRC reflects the fields
      // exactly as they are stored now.
      byte[] bytes = GetBytes(false);
      return new Dravonex.Checksums.DallasCRC8(0x55, bytes).getResult();
    }
    public Byte[] GetBytes(bool with_Crc = true)
    {
      var res = new byte[BASE_VARS_LENGTH - 1];
      List<Byte> additionalBase = new List<byte>();

      using (BinaryWriter writer = new BinaryWriter(new MemoryStream(res,true)))
      {
        // Side effect: the start-init address and length are rewritten before serialization, so
        // they are included in the CRC and remain changed afterward.
        if (with_Crc)
        {
              if (String.IsNullOrEmpty(StartInit))
              {
                  _startInitAddress = _startInitLength = 0;
              }
              else
              {
                  // The ASCII bytes come from the getter form, with the AT prefixes and CRLF
                  // endings. Non-ASCII characters become '?'.
                  additionalBase.AddRange(System.Text.Encoding.ASCII.GetBytes(StartInit));
                  // For example, with Address 0x100 and StartInit "AT+CSQ\r\n", the address is
                  // 0x140, the length is 8, and the result is 72 bytes long.
                  _startInitAddress = (ushort)(BASE_VARS_LENGTH + Address);
                  _startInitLength = (ushort)additionalBase.Count;
              }
        }
        
        writer.Write(_startInitAddress);
        writer.Write(_startInitLength);
        writer.Write(_netAdress);
        writer.Write(_uart1);
        writer.Write(_eeprom_Length);
        writer.Write(new byte[3]);
        writer.Write(DbCount);
        writer.Write(_db_Adress);
        writer.Write(_db_rec_length);
        writer.Write(outline_mask);
        writer.Write(_new_dbrec_init_mask_event);
        writer.Write(_new_dbrec_init_mask_state);
        writer.Write(_lighting_control_table_address);
        writer.Write(_lighting_control_table_length);
        writer.Write(_max_switch_in_day);
        // Two reserved bytes, matching the two skipped in LoadBytes.
        writer.Write(new byte[2]);
        writer.Write(_dispatch_address);
        writer.Write(_dispatch_length);
        writer.Write(_power_key);
        writer.Write(_init_address);
        writer.Write(_init_length);
        writer.Write(_t_off);
        writer.Write(_t_on);
        writer.Write(_temp_read_period);
        writer.Write(_temp_max_period_control);
        writer.Write(_rtc_address);
        writer.Write(_rtc_length);
        writer.Write(_contacts_address);
        writer.Write(_contacts_length);
        writer.Write(_RTC_prescaler);
        writer.Write(_bkp_RTCCR);
        writer.Write(_signaling_address);
        writer.Write(_signaling_length);
        writer.Write(_controlOnOff_address);
        writer.Write(_controlOnOff_length);
        
        }
      if (with_Crc)
      {
        // The CRC covers exactly the 63 field bytes and is then stored as byte 63.
        byte crc = new Dravonex.Checksums.DallasCRC8(0x55, res).getResult();
        Array.Resize(ref res, BASE_VARS_LENGTH);
        res[BASE_VARS_LENGTH - 1] = crc;
      }
      if (additionalBase.Count > 0 & with_Crc)
      {
          // The start-init text follows directly after the CRC byte, which is where its computed
          // address points when Address is the block's base.
          Array.Resize(ref res, BASE_VARS_LENGTH + additionalBase.Count);
          additionalBase.CopyTo(res, BASE_VARS_LENGTH);
      }
      return res;
    }

    private UInt16 _startInitAddress;
    private UInt16 _startInitLength;
    public BaseParams()
    {
      // Bits 8 and 9 start on, so the line count always includes them until OutlineMask is
      // replaced.
      OutlineMask[8] = OutlineMask[9] = true;
    }
    private byte _netAdress;
    private byte _uart1;
    private byte _eeprom_Length;

    private UInt16 _db_Count;
    private UInt16 _db_Adress;
    private byte _db_rec_length;
    private UInt16 _outline_mask;
    /// <summary>
    /// Sixteen bits, so the mask fits the 16-bit wire field.
    /// </summary>
    private BitArray _OutlineMask = new BitArray(0x10);

    private UInt16 _new_dbrec_init_mask_event;
    private UInt16 _new_dbrec_init_mask_state;

    private UInt16 _lighting_control_table_address;
    private UInt16 _lighting_control_table_length;
    private byte _max_switch_in_day;

    private UInt16 _dispatch_address;
    private UInt16 _dispatch_length;
    private UInt16 _power_key;
    private UInt16 _init_address;
    private UInt16 _init_length;
    private SByte _t_off;
    private SByte _t_on;
    private UInt16 _temp_read_period;
    private UInt16 _temp_max_period_control;
    private UInt16 _rtc_address;
    private UInt16 _rtc_length;
    private UInt16 _contacts_address;
    private UInt16 _contacts_length;
    private byte _bkp_RTCCR;

    private UInt16 _signaling_address;
    private UInt16 _signaling_length;

    private UInt16 _controlOnOff_address;
    private UInt16 _controlOnOff_length;
    /// <summary>
    /// Stays null until it is set; the getter treats null as empty.
    /// </summary>
    private String _startInit;
  }
}
