namespace Dravonex.Devices.SmartOn
{
    /// <summary>
    /// Describes one value of the meter: an archive parameter (Map.BDPar) or an actual reading
    /// (Map.CurValues).
    /// </summary>
    public class BDDescriber
    {
        public string Name { get; set; }

        /// <summary>Length of the value in bytes.</summary>
        public int ByteLength { get; set; }

        /// <summary>Raw value times Scale gives the value in Unit.</summary>
        public double Scale { get; set; }

        public string Unit { get; set; }

        /// <summary>Set for the currents, whose step depends on the meter variant (60 A / 100 A).</summary>
        public bool DependsOnKind { get; set; }

        /// <summary>Set for the active and reactive powers (values with a sign).</summary>
        public bool Signed { get; set; }

        /// <summary>1 = current value, 2 = total, 3 = increment, 4 = average, 0 = minimum/maximum.</summary>
        public int ValueKind { get; set; }

        /// <summary>2 for every value in Map; its meaning is not shown by the callers.</summary>
        public int Extra { get; set; }

        /// <summary>Parameter type code (cf. PowerCommon.TParamType).</summary>
        public int ParamCode { get; set; }

        /// <summary>Value type code (cf. PowerCommon.TValueType).</summary>
        public int ValueCode { get; set; }

        public BDDescriber(string name, int byteLength, double scale, string unit, bool dependsOnKind, bool signed,
            int valueKind, int extra, int paramCode, int valueCode)
        {
            Name = name;
            ByteLength = byteLength;
            Scale = scale;
            Unit = unit;
            DependsOnKind = dependsOnKind;
            Signed = signed;
            ValueKind = valueKind;
            Extra = extra;
            ParamCode = paramCode;
            ValueCode = valueCode;
        }
    }
}
