/// <summary>
/// A plain holder of four settable strings: serial, description, model and revision.
/// </summary>
internal sealed class DeviceInfo3
{
    public string Serial { get; set; }

    public string Description { get; set; }

    public string Model { get; set; }

    public string Revision { get; set; }
}
