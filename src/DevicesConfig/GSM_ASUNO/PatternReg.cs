/*
 * Exposes up to ten bits of a BitArray as per-line values for display. Each RI property reads 2
 * for a set bit and 1 for a clear bit, and from RI3 on it reads 0 when the array is too short to
 * hold that bit. The wrapper keeps the caller's array rather than a copy, so changes show up in
 * both.
 */
using System.Collections;
using System.Windows.Forms;

namespace DevicesConfig.GSM_ASUNO
{
	public class PatternReg
	{
		private BitArray _register;

		public BitArray Register
		{
			get { return _register; }
			set { _register = value; }
		}

		public int RI1
		{
			get { return _register[0] ? 2 : 1; }
			// Only the value 2 sets the bit, and any other value clears it. RI1 and RI2 have no
			// length check, so the array needs at least two bits.
			set { _register[0] = value==2 ? true : false; }
		}

		public int RI2
		{
			get { return _register[1] ? 2 : 1; }
			set { _register[1] = value == 2 ? true : false; }
		}

		public int RI3
		{
			get { return _register.Length >= 3 ? (_register[2] ? 2 : 1) : 0; }
			set { _register[2] = value == 2 ? true : false; }
		}

		public int RI4
		{
			get { return _register.Length >= 4 ? (_register[3] ? 2 : 1) : 0; }
			set { _register[3] = value == 2 ? true : false; }
		}

		public int RI5
		{
			get { return _register.Length>=5 ? (_register[4] ? 2 : 1) : 0; }
			set { _register[4] = value == 2 ? true : false; }
		}

		public int RI6
		{
			get { return _register.Length>=6 ? (_register[5] ? 2 : 1) : 0; }
			set { _register[5] = value == 2 ? true : false; }
		}

		public int RI7
		{
			get { return _register.Length>=7 ? (_register[6] ? 2 : 1) : 0; }
			set { _register[6] = value == 2 ? true : false; }
		}

		public int RI8
		{
			get { return _register.Length >= 8 ? (_register[7] ? 2 : 1) : 0; }
			set { _register[7] = value == 2 ? true : false; }
		}

		public int RI9
		{
			get { return _register.Length >= 9 ? (_register[8] ? 2 : 1) : 0; }
			set { _register[8] = value == 2 ? true : false; }
		}

		public int RI10
		{
			get { return _register.Length >= 10 ? (_register[9] ? 2 : 1) : 0; }
			set { _register[9] = value == 2 ? true : false; }
		}

		public PatternReg(BitArray register)
		{
			_register = register;
		}
	}
}
