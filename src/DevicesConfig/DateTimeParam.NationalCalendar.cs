/*
 * Wraps a national-calendar picker as a date and time that can be set from text and packed into a
 * fixed ten-byte device layout. The constructor parses the text when it can and otherwise keeps
 * the base default. GetBytes writes each date part to the byte index its XML child names, then
 * BCD-encodes the array when the bcd attribute says true.
 */
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using System;

namespace DevicesConfig
{
	class DateTimeParam : PCUpDown.NationalCalendar
	{
		public DateTimeParam(string dateTime) : base(DigitsStyle.Normal)
		{
		    // Null or unparsable text leaves Value at the base class's default.
		    if (dateTime == null)
                return;
			DateTime d;
			if (DateTime.TryParse(dateTime, out d))
				Value = d;
		}
		public byte[] GetBytes(XElement xel)
		{
			byte[] bval = new byte[0];
			List<XElement> el = xel.Elements().ToList();
			int countOfBytes = 10;
			// Positions the layout does not name stay 0, and an index of 10 or more throws.
			bval = new byte[countOfBytes];
			DateTime dt = Value;
			for(int t=0;t<bval.Length;t++)
			{
				bval[t] = 0;
			}
			foreach(XElement el1 in el)
			{
				if ((DateTimeParts)Enum.Parse(typeof(DateTimeParts), el1.Attribute("type").Value) == DateTimeParts.day)
					bval[int.Parse(el1.Attribute("index").Value)] = (byte)dt.Day;
				if ((DateTimeParts)Enum.Parse(typeof(DateTimeParts), el1.Attribute("type").Value) == DateTimeParts.month)
					bval[int.Parse(el1.Attribute("index").Value)] = (byte)dt.Month;
				if ((DateTimeParts)Enum.Parse(typeof(DateTimeParts), el1.Attribute("type").Value) == DateTimeParts.year)
					bval[int.Parse(el1.Attribute("index").Value)] = (byte)(dt.Year % 100);
				if ((DateTimeParts)Enum.Parse(typeof(DateTimeParts), el1.Attribute("type").Value) == DateTimeParts.century)
					bval[int.Parse(el1.Attribute("index").Value)] = (byte)(dt.Year / 100);
				if ((DateTimeParts)Enum.Parse(typeof(DateTimeParts), el1.Attribute("type").Value) == DateTimeParts.hour)
					bval[int.Parse(el1.Attribute("index").Value)] = (byte)dt.Hour;
				if ((DateTimeParts)Enum.Parse(typeof(DateTimeParts), el1.Attribute("type").Value) == DateTimeParts.minute)
					bval[int.Parse(el1.Attribute("index").Value)] = (byte)dt.Minute;
				if ((DateTimeParts)Enum.Parse(typeof(DateTimeParts), el1.Attribute("type").Value) == DateTimeParts.second)
					bval[int.Parse(el1.Attribute("index").Value)] = (byte)dt.Second;
			}
			bool isBCD;
			if(bool.TryParse(xel.Attribute("bcd").Value,out isBCD))
			{
				if(isBCD)
				{
					bval = Dravonex.Utils.BCDToBytes(bval);
				}
			}
			return bval;
		}
	}
}
