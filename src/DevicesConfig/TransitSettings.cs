using System;

namespace DevicesConfig
{
    /// <summary>Transit through a registrar: the header PrepareToTransit puts before a command.</summary>
    [Serializable]
    public class TransitSettings
    {
        public byte TranslatorId = 1;
        public byte Channel = 0;
        /// <summary>Baud code, see DeviceWork.GetBaudRate.</summary>
        public byte BaudRate = 5;
        public byte InterBite = 0;
        public byte Format = 0;
        /// <summary>Answer timeout in ms.</summary>
        public int Timeout = 3000;
        public ProtokolType Protocol = ProtokolType.BIN;
    }

    /// <summary>Transit through a SmartOn meter: commands pass unchanged.</summary>
    [Serializable]
    public class TransitSetsSmartOn
    {
    }

    /// <summary>Transit through a LoRa server: bytes put before the code and data.</summary>
    [Serializable]
    public class TransitSetsLoRa
    {
        public byte[] StartBytes = new byte[0];
    }
}
