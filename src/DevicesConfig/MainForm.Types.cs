/*
 * Builds in-memory device descriptions from XML. A DeviceCommand reads its fields from a command
 * element, and when it names a data block it finds that block in the nearest enclosing DataList.
 * It wraps the block in a DataStruct, which turns the default hex image into a bit image of the
 * declared length and keeps a working copy beside it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace DevicesConfig
{
    public partial class MainForm
    {
        /// <summary>
        /// A command of a device description (Command, or OpenRoute/CloseRoute of a route type).
        /// </summary>
        [Serializable]
        public class DeviceCommand
        {
            public uint ID;
            public string Name;
            public string Code;
            public uint DataID;
            public DataStruct Data;
            /// <summary>ID of the command read before this one, 0 = none.</summary>
            public uint Read;
            public bool ReadOnly;
            public string StructSend;
            public string StructReceive;
            public Dictionary<byte, string> Errors = new Dictionary<byte, string>();

            public DeviceCommand(XElement commandElement)
            {
                ID = ToUInt(commandElement.Element("ID"));
                Name = (string)commandElement.Element("Name") ?? "";
                Code = (string)commandElement.Element("Code") ?? "";
                DataID = ToUInt(commandElement.Element("Data"));
                Read = ToUInt(commandElement.Element("Read"));
                // The element's presence alone marks the command read-only, and its content is
                // ignored.
                ReadOnly = commandElement.Element("ReadOnly") != null;
                StructSend = (string)commandElement.Element("Structure") ?? "";
                StructReceive = (string)commandElement.Element("StructureReceive") ?? "";
                XElement errors = commandElement.Element("Errors");
                // Error codes are hex, e.g. code="1F" is key 31. A repeated code keeps the last
                // text, and a missing or non-hex code attribute throws.
                if (errors != null)
                    foreach (XElement error in errors.Elements("Error"))
                        Errors[Convert.ToByte(error.Attribute("code").Value, 16)] = error.Value;
                // The data block is looked up in the DataList of the nearest enclosing element.
                XElement list = commandElement.Ancestors().Select(a => a.Element("DataList")).FirstOrDefault(l => l != null);
                // Data is matched by the decimal code attribute, and the first match wins. With
                // DataID 0, no DataList or no match, Data stays null.
                if (DataID != 0 && list != null)
                    Data = list.Elements("DataStruct").Where(d => ToUInt(d.Attribute("code")) == DataID)
                        .Select(d => new DataStruct(d)).FirstOrDefault();
            }

            /// <summary>
            /// Reads an element's or attribute's text as a decimal uint. Null, empty, negative or
            /// non-numeric text gives 0, which the constructor treats as none.
            /// </summary>
            static uint ToUInt(XObject x)
            {
                uint v;
                string s = x is XElement ? ((XElement)x).Value : x is XAttribute ? ((XAttribute)x).Value : "";
                return uint.TryParse(s, out v) ? v : 0;
            }
        }

        /// <summary>
        /// A data block: its parameters (Parameters), their value types (Values), its length in
        /// bytes (@length) and its default image (Default, hex).
        /// </summary>
        [Serializable]
        public class DataStruct
        {
            public uint ID;
            public int Length;
            /// <summary>
            /// These two fields are not serialized, so they are null in a deserialized copy.
            /// </summary>
            [NonSerialized] public XElement Data;
            [NonSerialized] public XElement Values;
            public BitArray defEPROM;
            public BitArray EPROM;

            public DataStruct(XElement dataStructElement)
            {
                // The code attribute must be present and decimal, or construction throws.
                ID = Convert.ToUInt32(dataStructElement.Attribute("code").Value);
                Data = dataStructElement.Element("Parameters") ?? new XElement("Parameters");
                Values = dataStructElement.Element("Values") ?? new XElement("Values");
                // A missing or non-numeric length leaves Length at 0.
                int.TryParse((string)dataStructElement.Attribute("length"), out Length);
                byte[] def = DeviceWork.HexStringToBytes((string)dataStructElement.Element("Default") ?? "");
                // The default image is cut or zero-padded to Length bytes, e.g. two bytes with
                // length 4 gain two zero bytes. The bit images then hold Length × 8 bits.
                Array.Resize(ref def, Length);
                defEPROM = new BitArray(def);
                // EPROM is a separate copy, so changing it leaves defEPROM as the default image.
                EPROM = new BitArray(defEPROM);
            }
        }

        /// <summary>A length field that grows with each element it covers.</summary>
        public struct EvalLen
        {
            public int[] Contains;
            public int index;
            public long Length;

            /// <summary>
            /// Length always starts at 0. A default EvalLen also leaves Contains null.
            /// </summary>
            public EvalLen(int[] contains, int index)
            {
                Contains = contains;
                this.index = index;
                Length = 0;
            }
        }
    }
}
