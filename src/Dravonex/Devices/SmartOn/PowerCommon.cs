namespace Dravonex.Devices.SmartOn
{
    /// <summary>
    /// Parameter and value types "in terms of the PowerCommon library" (see Parameter). The
    /// members are not listed in this tree; the numeric codes come with BDDescriber.ParamCode and
    /// BDDescriber.ValueCode.
    /// </summary>
    public static class PowerCommon
    {
        public enum TParamType
        {
        }

        public enum TValueType
        {
        }
    }
}
