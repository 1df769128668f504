namespace App.ParamEditor
{
    /// <summary>
    /// One FTDI adapter as DeviceScanWindow lists it: serial number, description, and the
    /// location and chip IDs as hex text. The list's columns bind to these properties by name.
    /// </summary>
    public sealed class DeviceInfo
    {
        public string Serial { get; set; }

        public string Description { get; set; }

        public string LocationID { get; set; }

        public string ChipID { get; set; }
    }
}
