using System;
using System.Collections.Generic;

namespace Dravonex.Devices.SmartOn
{
    /// <summary>
    /// An archive of the meter, built from a Map.BD descriptor (SmartOn.CreateJournal).
    /// </summary>
    public class Journal
    {
        public Periods BasePeriod { get; set; }

        /// <summary>Records per base period.</summary>
        public byte CountInBasePeriod { get; set; }

        /// <summary>Record length in bytes.</summary>
        public byte RecLength { get; set; }

        public Periods AccuracyOf { get; set; }

        /// <summary>Address of the archive in the meter's memory.</summary>
        public UInt32 Address { get; set; }

        public UInt16 RecCount { get; set; }

        /// <summary>Parameters of a record, in bit order of the descriptor's mask.</summary>
        internal List<Parameter> Parameters { get; private set; }

        public Journal()
        {
            Parameters = new List<Parameter>();
        }

        /// <summary>
        /// Adds a parameter for every '1' in bString: character k stands for TypeParameter k.
        /// Characters past the last TypeParameter are ignored.
        /// </summary>
        public void AddParameters(string bString)
        {
            if (bString == null)
                return;
            for (int i = 0; i < bString.Length; i++)
            {
                if (bString[i] == '1' && Enum.IsDefined(typeof(TypeParameter), i))
                    Parameters.Add(new Parameter(this, (TypeParameter)i));
            }
        }
    }
}
