/*
 * Builds the rows of a yearly switching schedule. Each PatternPoints row is a date span in the
 * leap year 1980 holding exactly _maxSwitch PatternPoint entries, and each point shows its ten
 * line bits as images. FillTable recomputes the spans whenever Period or Mode changes: it updates
 * existing rows in place, appends new ones and removes surplus rows, so points in a kept row
 * survive. Modes 0 and 1 split each month into Period-day rows and mode 2 splits the whole year;
 * any other Mode leaves the rows unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace DevicesConfig.GSM_ASUNO
{
	public class PatternTable : List<PatternPoints>
	{
		private int _period;
		private ImageList _images;
		private int _mode;
		private byte _maxSwitch;

		public int Period
		{
			get { return _period; }
			set
			{
				_period = value;
				FillTable();
			}
		}

		public int Mode
		{
			get { return _mode; }
			set
			{
				_mode = value;
				FillTable();
			}
		}

		public PatternTable(int period, ImageList images, int mode, byte MaxSwitch)
		{
			_images = images;
			_mode = mode;
			_period = period;
			_maxSwitch = MaxSwitch;
			FillTable();
		}

		private void FillTable()
		{
			int index;
			switch (Mode)
			{
				case 0:
					index = 0;
					for (int i = 1; i < 13; i++)
					{
						int day_in_month = DateTime.DaysInMonth(1980, i);
						int rows_in_month = day_in_month / _period;
						int rest = day_in_month % _period;
						// A remainder over 3 days gets its own row, clamped to month end, and a
						// smaller one is added to the last row. With Period 10, January gives
						// 1-10, 11-20 and 21-31; with Period 8 it gives 1-8, 9-16, 17-24 and
						// 25-31.
						rows_in_month += rest > 3 ? 1 : 0;
						rest = rest > 3 ? 0 : rest;
						for (int j = 0; j < rows_in_month; j++)
						{
							PatternPoints row;
							DateTime From = new DateTime(1980, i, j * _period + 1);
							DateTime To = From.AddDays(_period - 1);
							if (j == rows_in_month - 1)
							{
								if (rest > 0)
									To = To.AddDays(rest);
							}
							if (To.Year > 1980 || To.Month > i)
								To = new DateTime(1980, i, DateTime.DaysInMonth(1980, i));
							if (Count > index)
							{
								row = this[index];
								row.From = From;
								row.To = To;
							}
							else
							{
								row = new PatternPoints(From, To, _images);
								Add(row);
							}
							// The add loop and the trim below together leave exactly _maxSwitch
							// points. New points get an empty time and their own ten clear bits.
							if (row.Count < _maxSwitch)
								for(int k = row.Count-1; k < _maxSwitch; k++)
									row.Add(new PatternPoint(new TimeSpan(), new BitArray(10)));
							while (row.Count > _maxSwitch)
								row.RemoveAt(row.Count - 1);
							++index;
						}
					}
					while (Count > index)
						RemoveAt(index);
					break;
				case 1:
					index = 0;
					for (int i = 1; i < 13; i++)
					{
						int day_in_month = DateTime.DaysInMonth(1980, i);
						int rows_in_month = day_in_month / _period;
						int rest = day_in_month % _period;
						// Any remainder becomes its own short row, so Period 10 gives January a
						// fourth row running from 31 to 31.
						rows_in_month += rest > 0 ? 1 : 0;
						for (int j = 0; j < rows_in_month; j++)
						{
							PatternPoints row;
							DateTime From = new DateTime(1980, i, j * _period + 1);
							DateTime To;
							if (j == rows_in_month - 1 && rest > 0)
							{
								To = From.AddDays(rest - 1);
							}else
								To = From.AddDays(_period - 1);
							if (To.Month > i)
								To = new DateTime(1980, i, DateTime.DaysInMonth(1980, i));
							if (Count > index)
							{
								row = this[index];
								row.From = From;
								row.To = To;
							}
							else
							{
								row = new PatternPoints(From, To, _images);
								Add(row);
							}
							if (row.Count < _maxSwitch)
								for (int k = row.Count - 1; k < _maxSwitch; k++)
									row.Add(new PatternPoint(new TimeSpan(), new BitArray(10)));
							while (row.Count > _maxSwitch)
								row.RemoveAt(row.Count - 1);
							++index;
						}
					}
					while (Count > index)
						RemoveAt(index);
					break;
				case 2:
					index = 0;
					// 1980 has 366 days. Period 30 gives 12 rows with 6 days over, so a 13th row
					// starts on 26 December and is clamped below to 31 December; a remainder of 3
					// or fewer days extends the last row instead.
					int day_in_year = 366;
					int rows_in_year = day_in_year / _period;
					int rest_in_year = day_in_year % _period;
					rows_in_year += rest_in_year > 3 ? 1 : 0;
					rest_in_year = rest_in_year > 3 ? 0 : rest_in_year;
					DateTime month1 = new DateTime(1980, 1, 1);
					for (int j = 0; j < rows_in_year; j++)
					{
						PatternPoints row;
						DateTime From = month1;
						DateTime To;
						if (j == rows_in_year - 1 && rest_in_year > 0)
						{
							To = From.AddDays(_period - 1 + rest_in_year);
						}else
							To = From.AddDays(_period - 1);
						// A last row that would run into the next year ends on 31 December.
						if (To.Year > 1980)
							To = new DateTime(1980, 12, 31);
						if (Count > j)
						{
							row = this[j];
							row.From = From;
							row.To = To;
						}
						else
						{
							row = new PatternPoints(From, To, _images);
							Add(row);
						}

						// The next row starts the day after this one ends.
						month1 = To.AddDays(1);
						if (row.Count < _maxSwitch)
							for (int k = row.Count - 1; k < _maxSwitch; k++)
								row.Add(new PatternPoint(new TimeSpan(), new BitArray(10)));
						while (row.Count > _maxSwitch)
							row.RemoveAt(row.Count - 1);
						++index;
					}
					while (Count > index)
						RemoveAt(index);
					break;
			}
		}
	}

	public class PatternPoints : List<PatternPoint>
	{
		public DateTime From { get; set; }
		public DateTime To { get; set; }
		private ImageList _images;

		public PatternPoints(DateTime from, DateTime to, ImageList images)

		{
			this.From = from;
			this.To = to;
			_images = images;
		}

		/// <summary>
		/// This hides List.Add rather than overriding it, so points added through a
		/// List&lt;PatternPoint&gt; reference do not receive the image list.
		/// </summary>
		public void Add(PatternPoint point)
		{
			point.Images = _images;
			base.Add(point);
		}
	}

	public class PatternPoint
	{
		private TimeSpan _Time;
		private PatternReg _register;
		public ImageList Images;

		public TimeSpan Time
		{
			get { return _Time; }
			set { _Time = value; }
		}

		public PatternReg Register
		{
			get { return _register; }
			set { _register = value; }
		}

		/// <summary>
		/// RI values index the image list: 0 for a line the register lacks, 1 for a clear bit and 2
		/// for a set bit. The list therefore needs at least three images, and Images must be set.
		/// </summary>
		public Image Line1
		{
			get { return Images.Images[Register.RI1]; }
		}

		public Image Line2
		{
			get { return Images.Images[Register.RI2]; }
		}

		public Image Line3
		{
			get { return Images.Images[Register.RI3]; }
		}

		public Image Line4
		{
			get { return Images.Images[Register.RI4]; }
		}

		public Image Line5
		{
			get { return Images.Images[Register.RI5]; }
		}

		public Image Line6
		{
			get { return Images.Images[Register.RI6]; }
		}

		public Image Line7
		{
			get { return Images.Images[Register.RI7]; }
		}

		public Image Line8
		{
			get { return Images.Images[Register.RI8]; }
		}

		public Image Line9
		{
			get { return Images.Images[Register.RI9]; }
		}

		public Image Line10
		{
			get { return Images.Images[Register.RI10]; }
		}

		public PatternPoint(TimeSpan time, BitArray register)
		{
			_Time = time;
			// The BitArray is wrapped, not copied.
			_register = new PatternReg(register);
		}
	}
}
