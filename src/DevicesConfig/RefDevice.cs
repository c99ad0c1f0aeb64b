namespace DevicesConfig
{
    /// <summary>A device type: its name and the description file in the data folder.</summary>
    public struct RefDevice
    {
        public string Name;
        public string file;

        public RefDevice(string name, string file)
        {
            Name = name;
            this.file = file;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
