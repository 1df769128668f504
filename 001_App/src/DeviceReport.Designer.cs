using System;
using System.Drawing;
using System.ComponentModel;
using DevExpress.XtraReports.UI;

/// <summary>
/// Reprezentuje export parametrů 
/// </summary>  
public sealed partial class DeviceReport : DevExpress.XtraReports.UI.XtraReport
{
    /// <summary> Kontejner komponent </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary> DetailBand </summary>
    private DevExpress.XtraReports.UI.DetailBand Detail;
    /// <summary> TopMarginBand </summary>
    private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
    /// <summary> BottomMarginBand </summary>
    private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
    /// <summary> XRTable </summary>
    private DevExpress.XtraReports.UI.XRTable xrTable1;
    /// <summary> XRTableRow </summary>
    private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
    /// <summary> XRTableCell </summary>
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
    /// <summary> XRTableCell </summary>
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
    /// <summary> XRTableCell </summary>
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
    /// <summary> XRLabel </summary>
    private DevExpress.XtraReports.UI.XRLabel xrLabel1;
    /// <summary> GroupHeaderBand </summary>
    private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
    /// <summary> XRPictureBox </summary>
    private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
    /// <summary> GroupHeaderBand </summary>
    private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
    /// <summary> XRTable </summary>
    private DevExpress.XtraReports.UI.XRTable xrTable2;
    /// <summary> XRTableRow </summary>
    private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
    /// <summary> XRTableCell </summary>
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
    /// <summary> XRTableCell </summary>
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
    /// <summary> XRControlStyle </summary>
    private DevExpress.XtraReports.UI.XRControlStyle Title;
    /// <summary> XRTable </summary>
    private DevExpress.XtraReports.UI.XRTable xrTable4;
    /// <summary> GroupFooterBand </summary>
    private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
    /// <summary> XRTable </summary>
    private DevExpress.XtraReports.UI.XRTable xrTable3;
    /// <summary> XRTableRow </summary>
    private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
    /// <summary> XRTableCell </summary>
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
    /// <summary> XRTableCell </summary>
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
    /// <summary> XRTableCell </summary>
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;

    /// <summary> 
    /// Vyčistí všechny používané zdroje. 
    /// </summary>
    /// <param name="disposing"> True pokud má být uvolněno; false jinak. </param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Metoda slouží k načtení nastavení vzhledu objektu
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceReport));
        this.Detail = new DevExpress.XtraReports.UI.DetailBand();
        this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
        this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
        this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
        this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
        this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
        this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
        this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
        this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
        this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
        this.xrPictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
        this.xrTable3 = new DevExpress.XtraReports.UI.XRTable();
        this.xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
        this.xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
        this.xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
        this.xrTableCell20 = new DevExpress.XtraReports.UI.XRTableCell();
        this.GroupHeader2 = new DevExpress.XtraReports.UI.GroupHeaderBand();
        this.xrTable2 = new DevExpress.XtraReports.UI.XRTable();
        this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
        this.xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
        this.xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
        this.Title = new DevExpress.XtraReports.UI.XRControlStyle();
        this.xrTable4 = new DevExpress.XtraReports.UI.XRTable();
        this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
        ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        // 
        // Detail
        // 
        this.Detail.Expanded = false;
        this.Detail.HeightF = 77.88065F;
        this.Detail.KeepTogether = true;
        this.Detail.Name = "Detail";
        this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        this.Detail.StyleName = "Title";
        this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
        // 
        // TopMargin
        // 
        this.TopMargin.HeightF = 25F;
        this.TopMargin.Name = "TopMargin";
        this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        this.TopMargin.StylePriority.UseBackColor = false;
        this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
        // 
        // BottomMargin
        // 
        this.BottomMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
        this.xrTable1,
        this.xrLabel1});
        this.BottomMargin.HeightF = 50.00006F;
        this.BottomMargin.Name = "BottomMargin";
        this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
        // 
        // xrTable1
        // 
        this.xrTable1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(211)))), ((int)(((byte)(205)))));
        this.xrTable1.Font = new System.Drawing.Font("Calibri", 7.75F);
        this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(281.0009F, 24.99997F);
        this.xrTable1.Name = "xrTable1";
        this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
        this.xrTableRow1});
        this.xrTable1.SizeF = new System.Drawing.SizeF(468.9991F, 15F);
        this.xrTable1.StylePriority.UseBorderColor = false;
        this.xrTable1.StylePriority.UseFont = false;
        // 
        // xrTableRow1
        // 
        this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
        this.xrTableCell1,
        this.xrTableCell2,
        this.xrTableCell3});
        this.xrTableRow1.Name = "xrTableRow1";
        this.xrTableRow1.Weight = 1D;
        // 
        // xrTableCell1
        // 
        this.xrTableCell1.CanGrow = false;
        this.xrTableCell1.CanShrink = true;
        this.xrTableCell1.Name = "xrTableCell1";
        this.xrTableCell1.StylePriority.UseTextAlignment = false;
        this.xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
        this.xrTableCell1.Weight = 0.8268468029299842D;
        // 
        // xrTableCell2
        // 
        this.xrTableCell2.CanGrow = false;
        this.xrTableCell2.CanShrink = true;
        this.xrTableCell2.Multiline = true;
        this.xrTableCell2.Name = "xrTableCell2";
        this.xrTableCell2.StylePriority.UseBorders = false;
        this.xrTableCell2.StylePriority.UseTextAlignment = false;
        this.xrTableCell2.Text = "Hash kód";
        this.xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
        this.xrTableCell2.Weight = 1.0824527300533544D;
        // 
        // xrTableCell3
        // 
        this.xrTableCell3.CanGrow = false;
        this.xrTableCell3.CanShrink = true;
        this.xrTableCell3.Multiline = true;
        this.xrTableCell3.Name = "xrTableCell3";
        this.xrTableCell3.StylePriority.UseBorders = false;
        this.xrTableCell3.StylePriority.UseTextAlignment = false;
        this.xrTableCell3.Text = "Vyrobní ČM: ";
        this.xrTableCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell3.Weight = 1.8031027028411128D;
        // 
        // xrLabel1
        // 
        this.xrLabel1.CanGrow = false;
        this.xrLabel1.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 24.99997F);
        this.xrLabel1.Name = "xrLabel1";
        this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        this.xrLabel1.SizeF = new System.Drawing.SizeF(149.9596F, 15.0001F);
        this.xrLabel1.StylePriority.UseFont = false;
        this.xrLabel1.StylePriority.UseTextAlignment = false;
        this.xrLabel1.Text = "SetupSoftware";
        this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
        // 
        // GroupHeader1
        // 
        this.GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
        this.xrPictureBox1,
        this.xrTable3});
        this.GroupHeader1.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
        new DevExpress.XtraReports.UI.GroupField("Name", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
        this.GroupHeader1.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
        this.GroupHeader1.HeightF = 91.45867F;
        this.GroupHeader1.Name = "GroupHeader1";
        this.GroupHeader1.StyleName = "Title";
        this.GroupHeader1.StylePriority.UseBackColor = false;
        // 
        // xrPictureBox1
        // 
        this.xrPictureBox1.BackColor = System.Drawing.Color.Transparent;
        this.xrPictureBox1.BorderColor = System.Drawing.Color.Transparent;
        this.xrPictureBox1.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.TopRight;
        this.xrPictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("xrPictureBox1.ImageSource"));
        this.xrPictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(623.667F, 0F);
        this.xrPictureBox1.Name = "xrPictureBox1";
        this.xrPictureBox1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        this.xrPictureBox1.SizeF = new System.Drawing.SizeF(126.333F, 53.75001F);
        this.xrPictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.Squeeze;
        this.xrPictureBox1.StylePriority.UseBackColor = false;
        this.xrPictureBox1.StylePriority.UseBorderColor = false;
        this.xrPictureBox1.StylePriority.UseBorders = false;
        this.xrPictureBox1.StylePriority.UsePadding = false;
        // 
        // xrTable3
        // 
        this.xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 53.75001F);
        this.xrTable3.Name = "xrTable3";
        this.xrTable3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
        this.xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
        this.xrTableRow4});
        this.xrTable3.SizeF = new System.Drawing.SizeF(750F, 25F);
        // 
        // xrTableRow4
        // 
        this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
        this.xrTableCell11,
        this.xrTableCell12,
        this.xrTableCell20});
        this.xrTableRow4.Name = "xrTableRow4";
        this.xrTableRow4.Weight = 1D;
        // 
        // xrTableCell11
        // 
        this.xrTableCell11.Multiline = true;
        this.xrTableCell11.Name = "xrTableCell11";
        this.xrTableCell11.Weight = 2.7100080588679227D;
        // 
        // xrTableCell12
        // 
        this.xrTableCell12.Multiline = true;
        this.xrTableCell12.Name = "xrTableCell12";
        this.xrTableCell12.Weight = 2.4120771139677046D;
        // 
        // xrTableCell20
        // 
        this.xrTableCell20.Multiline = true;
        this.xrTableCell20.Name = "xrTableCell20";
        this.xrTableCell20.Weight = 2.3779152433942192D;
        // 
        // GroupHeader2
        // 
        this.GroupHeader2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
        this.xrTable2});
        this.GroupHeader2.HeightF = 34.79166F;
        this.GroupHeader2.Level = 1;
        this.GroupHeader2.Name = "GroupHeader2";
        this.GroupHeader2.RepeatEveryPage = true;
        this.GroupHeader2.StyleName = "Title";
        // 
        // xrTable2
        // 
        this.xrTable2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(201)))), ((int)(((byte)(194)))));
        this.xrTable2.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
        this.xrTable2.Font = new System.Drawing.Font("Calibri", 8F);
        this.xrTable2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(86)))), ((int)(((byte)(85)))));
        this.xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        this.xrTable2.Name = "xrTable2";
        this.xrTable2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 5, 0, 100F);
        this.xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
        this.xrTableRow2});
        this.xrTable2.SizeF = new System.Drawing.SizeF(750F, 32F);
        this.xrTable2.StylePriority.UseBorderColor = false;
        this.xrTable2.StylePriority.UseBorders = false;
        this.xrTable2.StylePriority.UseFont = false;
        this.xrTable2.StylePriority.UseForeColor = false;
        this.xrTable2.StylePriority.UsePadding = false;
        // 
        // xrTableRow2
        // 
        this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
        this.xrTableCell8,
        this.xrTableCell9});
        this.xrTableRow2.Name = "xrTableRow2";
        this.xrTableRow2.Weight = 11.5D;
        // 
        // xrTableCell8
        // 
        this.xrTableCell8.Name = "xrTableCell8";
        this.xrTableCell8.StylePriority.UsePadding = false;
        this.xrTableCell8.Text = "Identifikace Stanice: Nedefinových";
        this.xrTableCell8.Weight = 1.4036465128389075D;
        // 
        // xrTableCell9
        // 
        this.xrTableCell9.Name = "xrTableCell9";
        this.xrTableCell9.StylePriority.UseTextAlignment = false;
        this.xrTableCell9.Text = "Výrobní číslo přístroje: Nedefinováno";
        this.xrTableCell9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
        this.xrTableCell9.Weight = 1.4002151995909338D;
        // 
        // Title
        // 
        this.Title.Font = new System.Drawing.Font("Calibri", 9.75F);
        this.Title.Name = "Title";
        this.Title.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        // 
        // xrTable4
        // 
        this.xrTable4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(201)))), ((int)(((byte)(194)))));
        this.xrTable4.Font = new System.Drawing.Font("Calibri", 8F);
        this.xrTable4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(86)))), ((int)(((byte)(85)))));
        this.xrTable4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10.00001F);
        this.xrTable4.Name = "xrTable4";
        this.xrTable4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 5, 0, 100F);
        this.xrTable4.SizeF = new System.Drawing.SizeF(650F, 2F);
        this.xrTable4.StylePriority.UseBorderColor = false;
        this.xrTable4.StylePriority.UseFont = false;
        this.xrTable4.StylePriority.UseForeColor = false;
        this.xrTable4.StylePriority.UsePadding = false;
        // 
        // GroupFooter1
        // 
        this.GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
        this.xrTable4});
        this.GroupFooter1.Expanded = false;
        this.GroupFooter1.HeightF = 12.00001F;
        this.GroupFooter1.Name = "GroupFooter1";
        this.GroupFooter1.StyleName = "Title";
        // 
        // DeviceReport
        // 
        this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
        this.Detail,
        this.TopMargin,
        this.BottomMargin,
        this.GroupHeader1,
        this.GroupFooter1,
        this.GroupHeader2});
        this.Font = new System.Drawing.Font("Times New Roman", 9.75F);
        this.Margins = new System.Drawing.Printing.Margins(50, 50, 25, 50);
        this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
        this.Title});
        this.Version = "18.2";
        ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

    }
}
