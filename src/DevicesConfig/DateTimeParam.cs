/*
 * Turns a DateTimePicker into a DataGridView cell editor and packs its value into a device byte
 * layout. The grid exchanges the value as text in the fixed "dd.MM.yyyy HH:mm:ss" pattern under
 * the invariant culture through EditingControlFormattedValue. The row index, value-changed flag
 * and owning grid are only kept in fields for the grid to set and read. GetBytes splits the value
 * into seven date and time bytes, optionally passes them through Utils.BytesToBCD, and places them
 * at positions named by child elements of an XML description.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Linq;
using Dravonex;

namespace DevicesConfig
{
    internal class DateTimeParam : DateTimePicker, IDataGridViewEditingControl
    {
        private DataGridView dataGridView = null;
        private bool valueChanged = false;
        private int rowIndex;

        public DateTimeParam (string value = null)
        {               
            // EditingControlFormattedValue reuses this pattern both to format and to exactly parse
            // grid text, so changing it changes the text exchanged with the grid.
            CustomFormat = "dd.MM.yyyy HH:mm:ss";
            Format = DateTimePickerFormat.Custom;
            if ( !String.IsNullOrEmpty( value ) )
                Text = value;

        }
        protected override void OnKeyDown (KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }
        protected override void OnLeave (EventArgs e)
        {
            base.OnLeave(e);
        }

        public byte[] GetBytes (XElement XVal)
        {
            // The bytes are in the order day, month, year within the century, century, hour,
            // minute, second; for example, 2024 gives a year byte of 24 and a century byte of 20.
            byte[] d = new byte[] { (byte)Value.Day, (byte)Value.Month, (byte)(Value.Year - (Value.Year / 100) * 100), (byte)(Value.Year / 100),
                (byte)Value.Hour, (byte)Value.Minute, (byte)Value.Second };
            // The XML element must carry a "bcd" attribute holding "true" or "false"; a missing
            // attribute or any other text throws here.
            if ( bool.Parse( XVal.Attribute( "bcd" ).Value ) )
                d = Utils.BytesToBCD( d );
            byte[] v = new byte[] { };
            foreach ( XElement e in XVal.Elements ( ) )
            {
                int i = int.Parse ( e.Attribute ( "index" ).Value );
                // The result grows just enough to reach the highest index seen, and Array.Resize
                // keeps earlier bytes while gaps stay zero; for example, indices 0 and 3 give four
                // bytes with bytes 1 and 2 zero. A type "0" never grows the array, and an unknown
                // type grows it but writes nothing.
                if ( v.Length <= i && e.Attribute ( "type" ).Value != "0" )
                    Array.Resize<byte> ( ref v, i + 1 );
                // A later element with the same index overwrites an earlier one.
                switch ( e.Attribute ( "type" ).Value )
                {
                    case "day":
                        v[i] = d[0];
                        break;
                    case "month":
                        v[i] = d[1];
                        break;
                    case "year":
                        v[i] = d[2];
                        break;
                    case "century":
                        v[i] = d[3];
                        break;
                    case "hour":
                        v[i] = d[4];
                        break;
                    case "minute":
                        v[i] = d[5];
                        break;
                    case "second":
                        v[i] = d[6];
                        break;
                }
            }
            return v;
        }

        #region IDataGridViewEditingControl Members

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            CalendarForeColor = dataGridViewCellStyle.ForeColor;
            CalendarMonthBackground = dataGridViewCellStyle.BackColor;
        }

        public DataGridView EditingControlDataGridView
        {
            get
            {
                return dataGridView;
            }
            set
            {
                dataGridView = value;
            }
        }

        public object EditingControlFormattedValue
        {
            get 
            {
                return Value.ToString(CustomFormat, CultureInfo.InvariantCulture);
            }
            set
            {
                // Values that are not strings are ignored. A string is parsed exactly with the
                // shared pattern, then with DateTime.Parse under the current culture, and if both
                // fail or the picker rejects the date, the current time is used.
                if (value is String)
                {
                    try
                    {
                        DateTime parsed;
                        if (DateTime.TryParseExact((String)value, CustomFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
                            Value = parsed;
                        else
                            Value = DateTime.Parse((String)value);
                    }
                    catch
                    {
                        Value = DateTime.Now;
                    }
                }
            }
        }

        public int EditingControlRowIndex
        {
            get
            {
                return rowIndex;
            }
            set
            {
                rowIndex = value;
            }
        }

        public bool EditingControlValueChanged
        {
            get
            {
                return valueChanged;
            }
            set
            {
                valueChanged = value;
            }
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // The modifier bits are masked off, so Shift or Ctrl with an arrow key still counts as
            // navigation.
            Keys keyCode = key & Keys.KeyCode;
            switch (keyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    // Navigation keys stay with the picker so it can move between date parts; any
                    // other key goes to the picker only when the grid does not claim it.
                    return !dataGridViewWantsInputKey;
            }
        }

        public Cursor EditingPanelCursor
        {
            get
            {
                return Cursor;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                return false;
            }
        }
        #endregion
    }
}
