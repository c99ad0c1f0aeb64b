using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

namespace DevicesConfig
{
	/// <summary>
	/// Holds one selectable or computed value: a display name, an id and a payload that may be a
	/// bit string turned into a normalised mask.
	/// </summary>
	class ParamValue : IComparable { 
		public ParamValue(string name,string id,object val)
		{
			Name = name;
			Id = id;

			// Only string payloads are normalised, so a BitArray or other object passes through
			// untouched.
			if(val is string)
				CheckMask(ref val);
			Value = val;
		}

		public string Name;
		public string Id;
		public object Value;

		public override string ToString()
		{
			return Name;
		}
		/// <summary>
		/// Reads the payload as an unsigned number with bit 0 as the least significant bit, for
		/// example bits 1,0,1 give 5; any non-BitArray payload gives 0.
		/// </summary>
		public float GetValue()
		{
			float v = 0;
			System.Collections.BitArray vals = new System.Collections.BitArray(0);

			if (Value is System.Collections.BitArray)
				vals = (System.Collections.BitArray)Value;
			for (int t = 0; t <= vals.Count - 1; t++)
			{
				if ((vals[t] ? 1 : 0) == 1)
				{
				    v = v + (float)(Math.Pow(2, t));
				}
			}
            return v;
		}

		/// <summary>
		/// Only a BitArray payload with the same name gets the bitwise check over this payload's
		/// bits; every other case falls back to reference equality.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is ParamValue)
			{
				if(Name == obj.ToString())
				{
					if(Value is System.Collections.BitArray && ((ParamValue)obj).Value is System.Collections.BitArray)
					{
						for(int t=0;t<((System.Collections.BitArray)Value).Count;t++)
						{
							if(((System.Collections.BitArray)Value)[t] != ((System.Collections.BitArray)((ParamValue)obj).Value)[t])
							{
								return false;
							}
						}
						return true;
					}
				}
			}
			return base.Equals(obj);
		}

		/// <summary>
		/// Normalises a mask to a string of '0' and '1' padded on the left to whole bytes, for
		/// example "101" becomes "00000101".
		/// </summary>
		public static void CheckMask(ref string mask)
		{
			byte b_mask;
			// A string with other characters than 0 and 1 that parses as one hex byte is
			// rewritten in binary, so "FF" becomes "11111111".
			if (mask.Trim('0', '1').Length > 0 && byte.TryParse(mask, System.Globalization.NumberStyles.HexNumber, null, out b_mask))
				mask = Convert.ToString(b_mask, 2);
			for(int t=0;t<mask.Length;t++)
			{				if (mask[t] != '0' && mask[t] != '1')
					mask = mask.Remove(t--, 1);
			}
			if((mask.Length % 8) != 0)
			{
				int z = 8 - (mask.Length % 8);
				mask = mask.PadLeft(mask.Length + z,'0');
			}
		}
		/// <summary>
		/// Object overload of the same normalisation, giving the bits as a BitArray with the last
		/// character as bit 0; a non-string leaves the reference unchanged.
		/// </summary>
		public static void CheckMask(ref object mask)
		{
			byte b_mask;
			string cmask = mask as string;
			if (cmask == null)
				return;
			if (cmask.Trim('0', '1').Length > 0 && byte.TryParse(cmask, System.Globalization.NumberStyles.HexNumber, null, out b_mask))
				cmask = Convert.ToString(b_mask, 2);
			for (int t = 0; t < cmask.Length; t++)
			{
				if (cmask[t] != '0' && cmask[t] != '1')
					cmask = cmask.Remove(t--, 1);
			}
			if ((cmask.Length % 8) != 0)
			{
				int z = 8 - (cmask.Length % 8);
				cmask = cmask.PadLeft(cmask.Length + z, '0');
			}
			mask = new BitArray(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Reverse(cmask), c => c == '1')));
		}

		/// <summary>
		/// Orders by display name, and anything that is not a ParamValue sorts before this one.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (!(obj is ParamValue))
				return 1;
			return Name.CompareTo(obj.ToString());
		}
	}
}
