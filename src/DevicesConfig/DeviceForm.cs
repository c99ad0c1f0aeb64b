/*
 * Gives device dialogs a base that frames outgoing packets according to MainForm.DeviceSets and
 * reads one reply through MainForm.
 */
using System.Linq;
using System.Windows.Forms;
using Dravonex;

namespace DevicesConfig
{
    internal class DeviceForm : Form
	{
		/// <summary>
		/// Запись пакета 
		/// </summary>
		/// <param name="Command">Буфер данных</param>
		protected bool WriteCommand ( byte[] Command )
        {
            // Protocol 0 puts DD then SS in front of the command. Any other protocol puts the
            // AddressLen byte and DD in front and appends a CRC8 computed over all preceding
            // bytes, including that length byte.
            if ( MainForm.DeviceSets.Protokol == 0 )
                Command = MainForm.DeviceSets.DD.Concat ( MainForm.DeviceSets.SS ).Concat ( Command ).ToArray ( );
            else
            {
                Command = new byte[] { MainForm.DeviceSets.AddressLen }.Concat ( MainForm.DeviceSets.DD ).Concat ( Command ).ToArray ( );
                Command = Command.Concat ( new byte[] { DeviceWork.CRC8 ( Command ) } ).ToArray ( );
            }
			return MainForm.WritingComm ( Command, MainForm.DeviceSets.Protokol, false, false, 170 );
		}

		/// <summary>
		/// Чтение ответа
		/// </summary>
		protected int ReadAnswer ( out byte[] Data )
        {
            Data = new byte[0]; 
            Dravonex.Protocols.IDravonexProtocol Request = MainForm.ReadingAnswer ( MainForm.WaitTimeout, MainForm.DeviceSets.Protokol, MainForm.DeviceSets.AddressLen, 170 );
            // Returns -1 when nothing arrived or loading failed, a positive reply code with Data
            // left empty, or 0 with the reply data.
            if ( Request.FullBytes.Length == 0 || Request.ErrorOnLoad )
                return -1;
            if ( Request.Code > 0 )
                return Request.Code;
            Data = Request.Data;
            return 0;
        }

        public DeviceForm ( )
        {
        }
    }
}
