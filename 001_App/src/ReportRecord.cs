/// <summary>
/// Holds the nine text columns of one report line as private strings. Each column has its own
/// getter and setter. Columns are passed to the constructor in order, so the first argument becomes
/// column 1 and the ninth becomes column 9. Values are stored as given: null and empty strings are
/// kept unchanged, and nothing checks or trims them.
/// </summary>
public sealed class ReportRecord
{
    private string column1;

    private string column2;

    private string column3;

    private string column4;

    private string column5;

    private string column6;

    private string column7;

    private string column8;

    private string column9;

    /// <summary>
    /// The constructor goes through the setters rather than writing the fields directly. This has
    /// the same effect, since each setter only assigns its field.
    /// </summary>
    public ReportRecord(string column1, string column2, string column3, string column4, string column5, string column6, string column7, string column8, string column9)
    {
        this.SetColumn1(column1);
        this.SetColumn2(column2);
        this.SetColumn3(column3);
        this.SetColumn4(column4);
        this.SetColumn5(column5);
        this.SetColumn6(column6);
        this.SetColumn7(column7);
        this.SetColumn8(column8);
        this.SetColumn9(column9);
    }

    /// <summary>
    /// Returns exactly what the constructor or SetColumn1 last stored. The other eight getters
    /// behave the same way for their own column.
    /// </summary>
    public string GetColumn1()
    {
        return this.column1;
    }

    public void SetColumn1(string value)
    {
        this.column1 = value;
    }

    public string GetColumn2()
    {
        return this.column2;
    }

    public void SetColumn2(string value)
    {
        this.column2 = value;
    }

    public string GetColumn3()
    {
        return this.column3;
    }

    public void SetColumn3(string value)
    {
        this.column3 = value;
    }

    public string GetColumn4()
    {
        return this.column4;
    }

    public void SetColumn4(string value)
    {
        this.column4 = value;
    }

    public string GetColumn5()
    {
        return this.column5;
    }

    public void SetColumn5(string value)
    {
        this.column5 = value;
    }

    public string GetColumn6()
    {
        return this.column6;
    }

    public void SetColumn6(string value)
    {
        this.column6 = value;
    }

    public string GetColumn7()
    {
        return this.column7;
    }

    public void SetColumn7(string value)
    {
        this.column7 = value;
    }

    public string GetColumn8()
    {
        return this.column8;
    }

    public void SetColumn8(string value)
    {
        this.column8 = value;
    }

    public string GetColumn9()
    {
        return this.column9;
    }

    public void SetColumn9(string value)
    {
        this.column9 = value;
    }
}
