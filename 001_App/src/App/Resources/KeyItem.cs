namespace App.Resources
{
    /// <summary>
    /// One row of the key and device lists (DevicePasswordsWindow, DeviceExportWindow, the
    /// detail page's key combo): its name, mark and tag. Key rows also carry the password and
    /// the last calibration date that the key list's columns show; Klic is the row's name.
    /// </summary>
    public sealed class KeyItem
    {
        public string Name { get; set; }

        public string Mark { get; set; }

        public object Tag { get; set; }

        public string Klic
        {
            get { return Name; }
            set { Name = value; }
        }

        public string Heslo { get; set; }

        public string dtKalibrace { get; set; }
    }
}
