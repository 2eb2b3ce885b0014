using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraPrinting;

namespace DorleRia.General.UI
{
    partial class CNSPrintReportSM
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CNSPrintReportSM));
            this.xrPanel6 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.pnlEq1 = new DevExpress.XtraReports.UI.XRPanel();
            this.tblEq1 = new DevExpress.XtraReports.UI.XRTable();
            this.rowEq1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.cellEq10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellEq11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellEq12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.lblEq1 = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlEq2 = new DevExpress.XtraReports.UI.XRPanel();
            this.tblEq2 = new DevExpress.XtraReports.UI.XRTable();
            this.rowEq2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.cellEq20 = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellEq21 = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellEq22 = new DevExpress.XtraReports.UI.XRTableCell();
            this.lblEq2 = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlEq3 = new DevExpress.XtraReports.UI.XRPanel();
            this.tblEq3 = new DevExpress.XtraReports.UI.XRTable();
            this.rowEq3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.cellEq30 = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellEq31 = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellEq32 = new DevExpress.XtraReports.UI.XRTableCell();
            this.lblEq3 = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlEq4 = new DevExpress.XtraReports.UI.XRPanel();
            this.tblEq4 = new DevExpress.XtraReports.UI.XRTable();
            this.rowEq4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.cellEq40 = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellEq41 = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellEq42 = new DevExpress.XtraReports.UI.XRTableCell();
            this.lblEq4 = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel9 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel22 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlProductName = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlSourceXXXDescr = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTargetXXXDescr = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlWordReport = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDateTime = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlProductVersion = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine5 = new DevExpress.XtraReports.UI.XRLine();
            this.xrlTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDBType = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDBType2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel4 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlSourceDBSVersion = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTargetDBSVersion = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel5 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlSourceDBSType = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTargetDBSType = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel2 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlSourceDatabase = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTargetDatabase = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel3 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlSourceHost = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTargetHost = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlExportedStrHidden = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.xrPanel7 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell21 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell22 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrTable4 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell16 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell17 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell18 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell19 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell24 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell20 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrPanel8 = new DevExpress.XtraReports.UI.XRPanel();
            this.tblSummary = new DevExpress.XtraReports.UI.XRTable();
            this.rowSummary = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellSummaryType = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellSummaryDif = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellSummaryEq = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellSummaryAdd = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellSummaryDrop = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellSummaryTypeTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            this.tblSummaryTotal = new DevExpress.XtraReports.UI.XRTable();
            this.rowSummaryTotal = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell27 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell28 = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellSummaryTotalDif = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellSummaryTotalEq = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellSummaryTotalAdd = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellSummaryTotalDrop = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellSummaryTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrPictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrlTargetSchema = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlSourceSchema = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanelCompareDetails = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabelCompareDetails = new DevExpress.XtraReports.UI.XRLabel();
            this.xrTableCompDetails = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRowComparedObjectTitle = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.pnlEqD = new DevExpress.XtraReports.UI.XRPanel();
            this.pnlEqC = new DevExpress.XtraReports.UI.XRPanel();
            this.pnlEqB = new DevExpress.XtraReports.UI.XRPanel();
            this.pnlEqA = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrControlStyle2 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.detailBand1 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrPanelDetailed = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel10Detailed = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanelNotEqualDetailed = new DevExpress.XtraReports.UI.XRPanel();
            this.xrNotEqualDetailed = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRowDetailed = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellObjectType = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellObjectName = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellSourceValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellEmpty = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTargetValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel24 = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.tblEq1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblEq2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblEq3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblEq4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblSummaryTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableCompDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrNotEqualDetailed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // pnlEq1
            // 
            resources.ApplyResources(this.pnlEq1, "pnlEq1");
            this.pnlEq1.Borders = DevExpress.XtraReports.UI.BorderSide.Top | DevExpress.XtraReports.UI.BorderSide.Bottom;
            this.pnlEq1.BorderWidth = 2;
            this.pnlEq1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.tblEq1});
            this.pnlEq1.KeepTogether = false;
            this.pnlEq1.Name = "pnlEq1";
            this.pnlEq1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // tblEq1
            // 
            resources.ApplyResources(this.tblEq1, "tblEq1");
            this.tblEq1.Name = "tblEq1";
            this.tblEq1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.tblEq1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.rowEq1});
            this.tblEq1.StylePriority.UseBorders = false;
            // 
            // rowEq1
            // 
            this.rowEq1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellEq10,
            this.cellEq11,
            this.cellEq12});
            resources.ApplyResources(this.rowEq1, "rowEq1");
            this.rowEq1.Name = "rowEq1";
            this.rowEq1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.rowEq1.StylePriority.UseFont = false;
            // 
            // cellEq10
            // 
            this.cellEq10.Name = "cellEq10";
            this.cellEq10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.cellEq10, "cellEq10");
            // 
            // cellEq11
            // 
            resources.ApplyResources(this.cellEq11, "cellEq11");
            this.cellEq11.Name = "cellEq11";
            this.cellEq11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // cellEq12
            // 
            resources.ApplyResources(this.cellEq12, "cellEq12");
            this.cellEq12.Name = "cellEq12";
            this.cellEq12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.cellEq12.StylePriority.UseFont = false;
            // 
            // lblEq1
            // 
            this.lblEq1.CanShrink = true;
            resources.ApplyResources(this.lblEq1, "lblEq1");
            this.lblEq1.KeepTogether = true;
            this.lblEq1.Multiline = true;
            this.lblEq1.Name = "lblEq1";
            this.lblEq1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // pnlEq2
            // 
            resources.ApplyResources(this.pnlEq2, "pnlEq2");
            this.pnlEq2.Borders = DevExpress.XtraReports.UI.BorderSide.Top | DevExpress.XtraReports.UI.BorderSide.Bottom;
            this.pnlEq2.BorderWidth = 2;
            this.pnlEq2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.tblEq2});
            this.pnlEq2.KeepTogether = false;
            this.pnlEq2.Name = "pnlEq2";
            this.pnlEq2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // tblEq2
            // 
            resources.ApplyResources(this.tblEq2, "tblEq2");
            this.tblEq2.Name = "tblEq2";
            this.tblEq2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.tblEq2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.rowEq2});
            // 
            // rowEq2
            // 
            this.rowEq2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellEq20,
            this.cellEq21,
            this.cellEq22});
            resources.ApplyResources(this.rowEq2, "rowEq2");
            this.rowEq2.Name = "rowEq2";
            this.rowEq2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.rowEq2.StylePriority.UseFont = false;
            // 
            // cellEq20
            // 
            this.cellEq20.Name = "cellEq20";
            this.cellEq20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.cellEq20, "cellEq20");
            // 
            // cellEq21
            // 
            resources.ApplyResources(this.cellEq21, "cellEq21");
            this.cellEq21.Name = "cellEq21";
            this.cellEq21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // cellEq22
            // 
            resources.ApplyResources(this.cellEq22, "cellEq22");
            this.cellEq22.Name = "cellEq22";
            this.cellEq22.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.cellEq22.StylePriority.UseFont = false;
            // 
            // lblEq2
            // 
            resources.ApplyResources(this.lblEq2, "lblEq2");
            this.lblEq2.Multiline = true;
            this.lblEq2.Name = "lblEq2";
            this.lblEq2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // pnlEq3
            // 
            resources.ApplyResources(this.pnlEq3, "pnlEq3");
            this.pnlEq3.Borders = DevExpress.XtraReports.UI.BorderSide.Top | DevExpress.XtraReports.UI.BorderSide.Bottom;
            this.pnlEq3.BorderWidth = 2;
            this.pnlEq3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.tblEq3});
            this.pnlEq3.KeepTogether = false;
            this.pnlEq3.Name = "pnlEq3";
            this.pnlEq3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // tblEq3
            // 
            resources.ApplyResources(this.tblEq3, "tblEq3");
            this.tblEq3.Name = "tblEq3";
            this.tblEq3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.tblEq3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.rowEq3});
            // 
            // rowEq3
            // 
            this.rowEq3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellEq30,
            this.cellEq31,
            this.cellEq32});
            resources.ApplyResources(this.rowEq3, "rowEq3");
            this.rowEq3.Name = "rowEq3";
            this.rowEq3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.rowEq3.StylePriority.UseFont = false;
            // 
            // cellEq30
            // 
            this.cellEq30.Name = "cellEq30";
            this.cellEq30.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.cellEq30, "cellEq30");
            // 
            // cellEq31
            // 
            resources.ApplyResources(this.cellEq31, "cellEq31");
            this.cellEq31.Name = "cellEq31";
            this.cellEq31.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // cellEq32
            // 
            resources.ApplyResources(this.cellEq32, "cellEq32");
            this.cellEq32.Name = "cellEq32";
            this.cellEq32.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.cellEq32.StylePriority.UseFont = false;
            // 
            // lblEq3
            // 
            resources.ApplyResources(this.lblEq3, "lblEq3");
            this.lblEq3.Multiline = true;
            this.lblEq3.Name = "lblEq3";
            this.lblEq3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // pnlEq4
            // 
            resources.ApplyResources(this.pnlEq4, "pnlEq4");
            this.pnlEq4.Borders = DevExpress.XtraReports.UI.BorderSide.Top | DevExpress.XtraReports.UI.BorderSide.Bottom;
            this.pnlEq4.BorderWidth = 2;
            this.pnlEq4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.tblEq4});
            this.pnlEq4.KeepTogether = false;
            this.pnlEq4.Name = "pnlEq4";
            this.pnlEq4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // tblEq4
            // 
            resources.ApplyResources(this.tblEq4, "tblEq4");
            this.tblEq4.Name = "tblEq4";
            this.tblEq4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.tblEq4.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.rowEq4});
            // 
            // rowEq4
            // 
            this.rowEq4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellEq40,
            this.cellEq41,
            this.cellEq42});
            resources.ApplyResources(this.rowEq4, "rowEq4");
            this.rowEq4.Name = "rowEq4";
            this.rowEq4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.rowEq4.StylePriority.UseFont = false;
            // 
            // cellEq40
            // 
            this.cellEq40.Name = "cellEq40";
            this.cellEq40.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.cellEq40, "cellEq40");
            // 
            // cellEq41
            // 
            resources.ApplyResources(this.cellEq41, "cellEq41");
            this.cellEq41.Name = "cellEq41";
            this.cellEq41.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // cellEq42
            // 
            resources.ApplyResources(this.cellEq42, "cellEq42");
            this.cellEq42.Name = "cellEq42";
            this.cellEq42.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.cellEq42.StylePriority.UseFont = false;
            // 
            // lblEq4
            // 
            resources.ApplyResources(this.lblEq4, "lblEq4");
            this.lblEq4.Multiline = true;
            this.lblEq4.Name = "lblEq4";
            this.lblEq4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel6,
            this.xrPanel9,
            this.xrlProductName,
            this.xrLabel1,
            this.xrlSourceXXXDescr,
            this.xrlTargetXXXDescr,
            this.xrlWordReport,
            this.xrlDateTime,
            this.xrlProductVersion,
            this.xrLabel3,
            this.xrLine5,
            this.xrlTitle,
            this.xrlDBType,
            this.xrlDBType2,
            this.xrPanel1,
            this.xrPanel4,
            this.xrPanel5,
            this.xrPanel2,
            this.xrPanel3,
            this.xrLabel9,
            this.xrlExportedStrHidden,
            this.xrLine1,
            this.xrLine2,
            this.xrPanel7,
            this.xrPanel6,
            this.xrLabel11,
            this.xrLabel10,
            this.xrTable4,
            this.xrPanel8,
            this.xrLabel12,
            this.xrLabel14,
            this.xrLabel15,
            this.xrLabel16,
            this.tblSummaryTotal,
            this.xrPictureBox1,
            this.xrlTargetSchema,
            this.xrlSourceSchema,
            this.xrLabel13});
            resources.ApplyResources(this.ReportHeader, "ReportHeader");
            this.ReportHeader.Name = "ReportHeader";
            this.ReportHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel6
            // 
            resources.ApplyResources(this.xrLabel6, "xrLabel6");
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrPanel9
            // 
            resources.ApplyResources(this.xrPanel9, "xrPanel9");
            this.xrPanel9.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel22,
            this.xrLabel21,
            this.xrLabel20,
            this.xrLabel19,
            this.xrLabel2});
            this.xrPanel9.Name = "xrPanel9";
            this.xrPanel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel22
            // 
            this.xrLabel22.CanShrink = true;
            resources.ApplyResources(this.xrLabel22, "xrLabel22");
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.NavigateUrl = "xrLabel17";
            this.xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel22.Target = "_self";
            this.xrLabel22.WordWrap = false;
            // 
            // xrLabel21
            // 
            this.xrLabel21.CanShrink = true;
            resources.ApplyResources(this.xrLabel21, "xrLabel21");
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.NavigateUrl = "xrLabel11";
            this.xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel21.Target = "_self";
            this.xrLabel21.WordWrap = false;
            // 
            // xrLabel20
            // 
            this.xrLabel20.CanShrink = true;
            resources.ApplyResources(this.xrLabel20, "xrLabel20");
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.NavigateUrl = "xrLabel10";
            this.xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel20.Target = "_self";
            this.xrLabel20.WordWrap = false;
            // 
            // xrLabel19
            // 
            this.xrLabel19.CanShrink = true;
            resources.ApplyResources(this.xrLabel19, "xrLabel19");
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.NavigateUrl = "xrLabel3";
            this.xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel19.Target = "_self";
            this.xrLabel19.WordWrap = false;
            // 
            // xrLabel2
            // 
            this.xrLabel2.CanShrink = true;
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.NavigateUrl = "xrLabel1";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.Target = "_self";
            this.xrLabel2.WordWrap = false;
            // 
            // xrlProductName
            // 
            resources.ApplyResources(this.xrlProductName, "xrlProductName");
            this.xrlProductName.Name = "xrlProductName";
            this.xrlProductName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel1
            // 
            this.xrLabel1.Bookmark = "1. Connect Information";
            resources.ApplyResources(this.xrLabel1, "xrLabel1");
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrlSourceXXXDescr
            // 
            resources.ApplyResources(this.xrlSourceXXXDescr, "xrlSourceXXXDescr");
            this.xrlSourceXXXDescr.Name = "xrlSourceXXXDescr";
            this.xrlSourceXXXDescr.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrlTargetXXXDescr
            // 
            resources.ApplyResources(this.xrlTargetXXXDescr, "xrlTargetXXXDescr");
            this.xrlTargetXXXDescr.Name = "xrlTargetXXXDescr";
            this.xrlTargetXXXDescr.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrlWordReport
            // 
            resources.ApplyResources(this.xrlWordReport, "xrlWordReport");
            this.xrlWordReport.Name = "xrlWordReport";
            this.xrlWordReport.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrlDateTime
            // 
            resources.ApplyResources(this.xrlDateTime, "xrlDateTime");
            this.xrlDateTime.Name = "xrlDateTime";
            this.xrlDateTime.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrlProductVersion
            // 
            resources.ApplyResources(this.xrlProductVersion, "xrlProductVersion");
            this.xrlProductVersion.Name = "xrlProductVersion";
            this.xrlProductVersion.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel3
            // 
            this.xrLabel3.Bookmark = "2. Transformation Rules";
            resources.ApplyResources(this.xrLabel3, "xrLabel3");
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLine5
            // 
            resources.ApplyResources(this.xrLine5, "xrLine5");
            this.xrLine5.Borders = DevExpress.XtraReports.UI.BorderSide.Top | DevExpress.XtraReports.UI.BorderSide.Bottom;
            this.xrLine5.BorderWidth = 1;
            this.xrLine5.LineWidth = 23;
            this.xrLine5.Name = "xrLine5";
            this.xrLine5.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrlTitle
            // 
            resources.ApplyResources(this.xrlTitle, "xrlTitle");
            this.xrlTitle.Name = "xrlTitle";
            this.xrlTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrlDBType
            // 
            resources.ApplyResources(this.xrlDBType, "xrlDBType");
            this.xrlDBType.Name = "xrlDBType";
            this.xrlDBType.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrlDBType2
            // 
            resources.ApplyResources(this.xrlDBType2, "xrlDBType2");
            this.xrlDBType2.Name = "xrlDBType2";
            this.xrlDBType2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrPanel1
            // 
            resources.ApplyResources(this.xrPanel1, "xrPanel1");
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrPanel4
            // 
            resources.ApplyResources(this.xrPanel4, "xrPanel4");
            this.xrPanel4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel5,
            this.xrlSourceDBSVersion,
            this.xrlTargetDBSVersion});
            this.xrPanel4.Name = "xrPanel4";
            this.xrPanel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel5
            // 
            resources.ApplyResources(this.xrLabel5, "xrLabel5");
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrlSourceDBSVersion
            // 
            resources.ApplyResources(this.xrlSourceDBSVersion, "xrlSourceDBSVersion");
            this.xrlSourceDBSVersion.Name = "xrlSourceDBSVersion";
            this.xrlSourceDBSVersion.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlSourceDBSVersion.StylePriority.UseFont = false;
            // 
            // xrlTargetDBSVersion
            // 
            resources.ApplyResources(this.xrlTargetDBSVersion, "xrlTargetDBSVersion");
            this.xrlTargetDBSVersion.Name = "xrlTargetDBSVersion";
            this.xrlTargetDBSVersion.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlTargetDBSVersion.StylePriority.UseFont = false;
            // 
            // xrPanel5
            // 
            resources.ApplyResources(this.xrPanel5, "xrPanel5");
            this.xrPanel5.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel8,
            this.xrlSourceDBSType,
            this.xrlTargetDBSType});
            this.xrPanel5.Name = "xrPanel5";
            this.xrPanel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel8
            // 
            resources.ApplyResources(this.xrLabel8, "xrLabel8");
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrlSourceDBSType
            // 
            resources.ApplyResources(this.xrlSourceDBSType, "xrlSourceDBSType");
            this.xrlSourceDBSType.Name = "xrlSourceDBSType";
            this.xrlSourceDBSType.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlSourceDBSType.StylePriority.UseFont = false;
            // 
            // xrlTargetDBSType
            // 
            resources.ApplyResources(this.xrlTargetDBSType, "xrlTargetDBSType");
            this.xrlTargetDBSType.Name = "xrlTargetDBSType";
            this.xrlTargetDBSType.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlTargetDBSType.StylePriority.UseFont = false;
            // 
            // xrPanel2
            // 
            resources.ApplyResources(this.xrPanel2, "xrPanel2");
            this.xrPanel2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel4,
            this.xrlSourceDatabase,
            this.xrlTargetDatabase});
            this.xrPanel2.Name = "xrPanel2";
            this.xrPanel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel4
            // 
            resources.ApplyResources(this.xrLabel4, "xrLabel4");
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrlSourceDatabase
            // 
            resources.ApplyResources(this.xrlSourceDatabase, "xrlSourceDatabase");
            this.xrlSourceDatabase.Name = "xrlSourceDatabase";
            this.xrlSourceDatabase.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlSourceDatabase.StylePriority.UseFont = false;
            // 
            // xrlTargetDatabase
            // 
            resources.ApplyResources(this.xrlTargetDatabase, "xrlTargetDatabase");
            this.xrlTargetDatabase.Name = "xrlTargetDatabase";
            this.xrlTargetDatabase.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlTargetDatabase.StylePriority.UseFont = false;
            // 
            // xrPanel3
            // 
            resources.ApplyResources(this.xrPanel3, "xrPanel3");
            this.xrPanel3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel7,
            this.xrlSourceHost,
            this.xrlTargetHost});
            this.xrPanel3.Name = "xrPanel3";
            this.xrPanel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel7
            // 
            resources.ApplyResources(this.xrLabel7, "xrLabel7");
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrlSourceHost
            // 
            resources.ApplyResources(this.xrlSourceHost, "xrlSourceHost");
            this.xrlSourceHost.Name = "xrlSourceHost";
            this.xrlSourceHost.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrlTargetHost
            // 
            resources.ApplyResources(this.xrlTargetHost, "xrlTargetHost");
            this.xrlTargetHost.Name = "xrlTargetHost";
            this.xrlTargetHost.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlTargetHost.StylePriority.UseFont = false;
            // 
            // xrLabel9
            // 
            resources.ApplyResources(this.xrLabel9, "xrLabel9");
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrlExportedStrHidden
            // 
            resources.ApplyResources(this.xrlExportedStrHidden, "xrlExportedStrHidden");
            this.xrlExportedStrHidden.Name = "xrlExportedStrHidden";
            this.xrlExportedStrHidden.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLine1
            // 
            resources.ApplyResources(this.xrLine1, "xrLine1");
            this.xrLine1.LineWidth = 2;
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLine2
            // 
            resources.ApplyResources(this.xrLine2, "xrLine2");
            this.xrLine2.LineWidth = 2;
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrPanel7
            // 
            resources.ApplyResources(this.xrPanel7, "xrPanel7");
            this.xrPanel7.Borders = DevExpress.XtraReports.UI.BorderSide.Top | DevExpress.XtraReports.UI.BorderSide.Bottom;
            this.xrPanel7.BorderWidth = 2;
            this.xrPanel7.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable2});
            this.xrPanel7.KeepTogether = false;
            this.xrPanel7.Name = "xrPanel7";
            this.xrPanel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrTable2
            // 
            this.xrTable2.EvenStyleName = "xrControlStyle2";
            resources.ApplyResources(this.xrTable2, "xrTable2");
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.OddStyleName = "xrControlStyle1";
            this.xrTable2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell9,
            this.xrTableCell10,
            this.xrTableCell21,
            this.xrTableCell22,
            this.xrTableCell2,
            this.xrTableCell11});
            this.xrTableRow3.EvenStyleName = "xrControlStyle2";
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.OddStyleName = "xrControlStyle1";
            this.xrTableRow3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            resources.ApplyResources(this.xrTableRow3, "xrTableRow3");
            this.xrTableRow3.StylePriority.UseFont = false;
            // 
            // xrTableCell9
            // 
            resources.ApplyResources(this.xrTableCell9, "xrTableCell9");
            this.xrTableCell9.Multiline = true;
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrTableCell10
            // 
            resources.ApplyResources(this.xrTableCell10, "xrTableCell10");
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell10.StylePriority.UseFont = false;
            // 
            // xrTableCell21
            // 
            this.xrTableCell21.Borders = DevExpress.XtraReports.UI.BorderSide.None;
            resources.ApplyResources(this.xrTableCell21, "xrTableCell21");
            this.xrTableCell21.Name = "xrTableCell21";
            this.xrTableCell21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell21.StylePriority.UseFont = false;
            // 
            // xrTableCell22
            // 
            resources.ApplyResources(this.xrTableCell22, "xrTableCell22");
            this.xrTableCell22.Name = "xrTableCell22";
            this.xrTableCell22.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell22.StylePriority.UseFont = false;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Name = "xrTableCell2";
            resources.ApplyResources(this.xrTableCell2, "xrTableCell2");
            // 
            // xrTableCell11
            // 
            this.xrTableCell11.Borders = DevExpress.XtraReports.UI.BorderSide.None;
            resources.ApplyResources(this.xrTableCell11, "xrTableCell11");
            this.xrTableCell11.Name = "xrTableCell11";
            this.xrTableCell11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell11.StylePriority.UseFont = false;
            // 
            // xrPanel6
            // 
            resources.ApplyResources(this.xrPanel6, "xrPanel6");
            this.xrPanel6.Borders = DevExpress.XtraReports.UI.BorderSide.Top | DevExpress.XtraReports.UI.BorderSide.Bottom;
            this.xrPanel6.BorderWidth = 2;
            this.xrPanel6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable3});
            this.xrPanel6.KeepTogether = false;
            this.xrPanel6.Name = "xrPanel6";
            this.xrPanel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrTable3
            // 
            resources.ApplyResources(this.xrTable3, "xrTable3");
            this.xrTable3.Name = "xrTable3";
            this.xrTable3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow4});
            // 
            // xrTableRow4
            // 
            this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell12,
            this.xrTableCell13});
            resources.ApplyResources(this.xrTableRow4, "xrTableRow4");
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableRow4.StylePriority.UseFont = false;
            // 
            // xrTableCell12
            // 
            resources.ApplyResources(this.xrTableCell12, "xrTableCell12");
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrTableCell13
            // 
            resources.ApplyResources(this.xrTableCell13, "xrTableCell13");
            this.xrTableCell13.Name = "xrTableCell13";
            this.xrTableCell13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell13.StylePriority.UseFont = false;
            // 
            // xrLabel11
            // 
            this.xrLabel11.Bookmark = "4. Summary";
            resources.ApplyResources(this.xrLabel11, "xrLabel11");
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel10
            // 
            this.xrLabel10.Bookmark = "3. Comparison Options";
            resources.ApplyResources(this.xrLabel10, "xrLabel10");
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrTable4
            // 
            resources.ApplyResources(this.xrTable4, "xrTable4");
            this.xrTable4.Name = "xrTable4";
            this.xrTable4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable4.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow5});
            // 
            // xrTableRow5
            // 
            this.xrTableRow5.Borders = DevExpress.XtraReports.UI.BorderSide.Bottom;
            this.xrTableRow5.BorderWidth = 2;
            this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell16,
            this.xrTableCell17,
            this.xrTableCell18,
            this.xrTableCell19,
            this.xrTableCell24,
            this.xrTableCell3,
            this.xrTableCell20});
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            resources.ApplyResources(this.xrTableRow5, "xrTableRow5");
            // 
            // xrTableCell16
            // 
            this.xrTableCell16.Name = "xrTableCell16";
            this.xrTableCell16.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.xrTableCell16, "xrTableCell16");
            // 
            // xrTableCell17
            // 
            this.xrTableCell17.Name = "xrTableCell17";
            this.xrTableCell17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.xrTableCell17, "xrTableCell17");
            // 
            // xrTableCell18
            // 
            this.xrTableCell18.Name = "xrTableCell18";
            this.xrTableCell18.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.xrTableCell18, "xrTableCell18");
            // 
            // xrTableCell19
            // 
            this.xrTableCell19.Name = "xrTableCell19";
            this.xrTableCell19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.xrTableCell19, "xrTableCell19");
            // 
            // xrTableCell24
            // 
            this.xrTableCell24.Name = "xrTableCell24";
            this.xrTableCell24.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.xrTableCell24, "xrTableCell24");
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.xrTableCell3, "xrTableCell3");
            // 
            // xrTableCell20
            // 
            this.xrTableCell20.Name = "xrTableCell20";
            this.xrTableCell20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.xrTableCell20, "xrTableCell20");
            // 
            // xrPanel8
            // 
            this.xrPanel8.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.tblSummary});
            this.xrPanel8.KeepTogether = false;
            resources.ApplyResources(this.xrPanel8, "xrPanel8");
            this.xrPanel8.Name = "xrPanel8";
            this.xrPanel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // tblSummary
            // 
            resources.ApplyResources(this.tblSummary, "tblSummary");
            this.tblSummary.Name = "tblSummary";
            this.tblSummary.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.tblSummary.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.rowSummary});
            // 
            // rowSummary
            // 
            this.rowSummary.Borders = DevExpress.XtraReports.UI.BorderSide.Bottom;
            this.rowSummary.BorderWidth = 2;
            this.rowSummary.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell5,
            this.cellSummaryType,
            this.cellSummaryDif,
            this.cellSummaryEq,
            this.cellSummaryAdd,
            this.cellSummaryDrop,
            this.cellSummaryTypeTotal});
            this.rowSummary.Name = "rowSummary";
            this.rowSummary.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            resources.ApplyResources(this.rowSummary, "rowSummary");
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.xrTableCell5, "xrTableCell5");
            // 
            // cellSummaryType
            // 
            resources.ApplyResources(this.cellSummaryType, "cellSummaryType");
            this.cellSummaryType.Name = "cellSummaryType";
            this.cellSummaryType.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // cellSummaryDif
            // 
            resources.ApplyResources(this.cellSummaryDif, "cellSummaryDif");
            this.cellSummaryDif.Name = "cellSummaryDif";
            this.cellSummaryDif.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // cellSummaryEq
            // 
            resources.ApplyResources(this.cellSummaryEq, "cellSummaryEq");
            this.cellSummaryEq.Name = "cellSummaryEq";
            this.cellSummaryEq.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // cellSummaryAdd
            // 
            resources.ApplyResources(this.cellSummaryAdd, "cellSummaryAdd");
            this.cellSummaryAdd.Name = "cellSummaryAdd";
            this.cellSummaryAdd.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // cellSummaryDrop
            // 
            resources.ApplyResources(this.cellSummaryDrop, "cellSummaryDrop");
            this.cellSummaryDrop.Name = "cellSummaryDrop";
            this.cellSummaryDrop.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // cellSummaryTypeTotal
            // 
            resources.ApplyResources(this.cellSummaryTypeTotal, "cellSummaryTypeTotal");
            this.cellSummaryTypeTotal.Name = "cellSummaryTypeTotal";
            this.cellSummaryTypeTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel12
            // 
            resources.ApplyResources(this.xrLabel12, "xrLabel12");
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel14
            // 
            resources.ApplyResources(this.xrLabel14, "xrLabel14");
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel15
            // 
            resources.ApplyResources(this.xrLabel15, "xrLabel15");
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel16
            // 
            resources.ApplyResources(this.xrLabel16, "xrLabel16");
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // tblSummaryTotal
            // 
            resources.ApplyResources(this.tblSummaryTotal, "tblSummaryTotal");
            this.tblSummaryTotal.Name = "tblSummaryTotal";
            this.tblSummaryTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.tblSummaryTotal.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.rowSummaryTotal});
            // 
            // rowSummaryTotal
            // 
            this.rowSummaryTotal.Borders = DevExpress.XtraReports.UI.BorderSide.Bottom;
            this.rowSummaryTotal.BorderWidth = 2;
            this.rowSummaryTotal.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell27,
            this.xrTableCell28,
            this.cellSummaryTotalDif,
            this.cellSummaryTotalEq,
            this.cellSummaryTotalAdd,
            this.cellSummaryTotalDrop,
            this.cellSummaryTotal});
            this.rowSummaryTotal.Name = "rowSummaryTotal";
            this.rowSummaryTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            resources.ApplyResources(this.rowSummaryTotal, "rowSummaryTotal");
            // 
            // xrTableCell27
            // 
            this.xrTableCell27.Name = "xrTableCell27";
            this.xrTableCell27.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.xrTableCell27, "xrTableCell27");
            // 
            // xrTableCell28
            // 
            resources.ApplyResources(this.xrTableCell28, "xrTableCell28");
            this.xrTableCell28.Name = "xrTableCell28";
            this.xrTableCell28.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // cellSummaryTotalDif
            // 
            resources.ApplyResources(this.cellSummaryTotalDif, "cellSummaryTotalDif");
            this.cellSummaryTotalDif.Name = "cellSummaryTotalDif";
            this.cellSummaryTotalDif.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // cellSummaryTotalEq
            // 
            resources.ApplyResources(this.cellSummaryTotalEq, "cellSummaryTotalEq");
            this.cellSummaryTotalEq.Name = "cellSummaryTotalEq";
            this.cellSummaryTotalEq.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // cellSummaryTotalAdd
            // 
            resources.ApplyResources(this.cellSummaryTotalAdd, "cellSummaryTotalAdd");
            this.cellSummaryTotalAdd.Name = "cellSummaryTotalAdd";
            this.cellSummaryTotalAdd.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // cellSummaryTotalDrop
            // 
            resources.ApplyResources(this.cellSummaryTotalDrop, "cellSummaryTotalDrop");
            this.cellSummaryTotalDrop.Name = "cellSummaryTotalDrop";
            this.cellSummaryTotalDrop.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.cellSummaryTotalDrop.StylePriority.UseTextAlignment = false;
            // 
            // cellSummaryTotal
            // 
            resources.ApplyResources(this.cellSummaryTotal, "cellSummaryTotal");
            this.cellSummaryTotal.Name = "cellSummaryTotal";
            this.cellSummaryTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrPictureBox1
            // 
            resources.ApplyResources(this.xrPictureBox1, "xrPictureBox1");
            this.xrPictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("xrPictureBox1.Image")));
            this.xrPictureBox1.Name = "xrPictureBox1";
            this.xrPictureBox1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrPictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            // 
            // xrlTargetSchema
            // 
            resources.ApplyResources(this.xrlTargetSchema, "xrlTargetSchema");
            this.xrlTargetSchema.Name = "xrlTargetSchema";
            this.xrlTargetSchema.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlTargetSchema.StylePriority.UseFont = false;
            // 
            // xrlSourceSchema
            // 
            resources.ApplyResources(this.xrlSourceSchema, "xrlSourceSchema");
            this.xrlSourceSchema.Name = "xrlSourceSchema";
            this.xrlSourceSchema.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlSourceSchema.StylePriority.UseFont = false;
            // 
            // xrLabel13
            // 
            resources.ApplyResources(this.xrLabel13, "xrLabel13");
            this.xrLabel13.Multiline = true;
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel13.StylePriority.UseFont = false;
            // 
            // xrPanelCompareDetails
            // 
            this.xrPanelCompareDetails.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabelCompareDetails,
            this.xrTableCompDetails});
            this.xrPanelCompareDetails.KeepTogether = false;
            resources.ApplyResources(this.xrPanelCompareDetails, "xrPanelCompareDetails");
            this.xrPanelCompareDetails.Name = "xrPanelCompareDetails";
            this.xrPanelCompareDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabelCompareDetails
            // 
            this.xrLabelCompareDetails.Bookmark = "6. Compare details";
            resources.ApplyResources(this.xrLabelCompareDetails, "xrLabelCompareDetails");
            this.xrLabelCompareDetails.Name = "xrLabelCompareDetails";
            this.xrLabelCompareDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrTableCompDetails
            // 
            this.xrTableCompDetails.Borders = DevExpress.XtraReports.UI.BorderSide.None;
            this.xrTableCompDetails.BorderWidth = 2;
            resources.ApplyResources(this.xrTableCompDetails, "xrTableCompDetails");
            this.xrTableCompDetails.Name = "xrTableCompDetails";
            this.xrTableCompDetails.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRowComparedObjectTitle});
            this.xrTableCompDetails.StylePriority.UseBorders = false;
            // 
            // xrTableRowComparedObjectTitle
            // 
            this.xrTableRowComparedObjectTitle.Borders = DevExpress.XtraReports.UI.BorderSide.None;
            this.xrTableRowComparedObjectTitle.BorderWidth = 1;
            this.xrTableRowComparedObjectTitle.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1});
            this.xrTableRowComparedObjectTitle.Name = "xrTableRowComparedObjectTitle";
            resources.ApplyResources(this.xrTableRowComparedObjectTitle, "xrTableRowComparedObjectTitle");
            this.xrTableRowComparedObjectTitle.StylePriority.UseBorders = false;
            this.xrTableRowComparedObjectTitle.StylePriority.UseFont = false;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.Borders = DevExpress.XtraReports.UI.BorderSide.None;
            this.xrTableCell1.BorderWidth = 2;
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.StylePriority.UseBorders = false;
            resources.ApplyResources(this.xrTableCell1, "xrTableCell1");
            // 
            // pnlEqD
            // 
            this.pnlEqD.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.pnlEq4,
            this.lblEq4});
            this.pnlEqD.KeepTogether = false;
            resources.ApplyResources(this.pnlEqD, "pnlEqD");
            this.pnlEqD.Name = "pnlEqD";
            this.pnlEqD.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // pnlEqC
            // 
            this.pnlEqC.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.pnlEq3,
            this.lblEq3});
            this.pnlEqC.KeepTogether = false;
            resources.ApplyResources(this.pnlEqC, "pnlEqC");
            this.pnlEqC.Name = "pnlEqC";
            this.pnlEqC.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // pnlEqB
            // 
            this.pnlEqB.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblEq2,
            this.pnlEq2});
            this.pnlEqB.KeepTogether = false;
            resources.ApplyResources(this.pnlEqB, "pnlEqB");
            this.pnlEqB.Name = "pnlEqB";
            this.pnlEqB.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // pnlEqA
            // 
            this.pnlEqA.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.pnlEq1,
            this.lblEq1});
            this.pnlEqA.KeepTogether = false;
            resources.ApplyResources(this.pnlEqA, "pnlEqA");
            this.pnlEqA.Name = "pnlEqA";
            this.pnlEqA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel17
            // 
            this.xrLabel17.Bookmark = "5. Object details";
            resources.ApplyResources(this.xrLabel17, "xrLabel17");
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrControlStyle1
            // 
            this.xrControlStyle1.BackColor = System.Drawing.Color.LightCyan;
            this.xrControlStyle1.BorderColor = System.Drawing.SystemColors.ControlText;
            this.xrControlStyle1.Borders = DevExpress.XtraReports.UI.BorderSide.None;
            this.xrControlStyle1.BorderWidth = 1F;
            this.xrControlStyle1.Font = new System.Drawing.Font("Times New Roman", 9.75F);
            this.xrControlStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.xrControlStyle1.Name = "xrControlStyle1";
            // 
            // xrControlStyle2
            // 
            this.xrControlStyle2.BackColor = System.Drawing.Color.Transparent;
            this.xrControlStyle2.BorderColor = System.Drawing.SystemColors.ControlText;
            this.xrControlStyle2.Borders = DevExpress.XtraReports.UI.BorderSide.None;
            this.xrControlStyle2.BorderWidth = 1F;
            this.xrControlStyle2.Font = new System.Drawing.Font("Times New Roman", 9.75F);
            this.xrControlStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.xrControlStyle2.Name = "xrControlStyle2";
            // 
            // topMarginBand1
            // 
            resources.ApplyResources(this.topMarginBand1, "topMarginBand1");
            this.topMarginBand1.Name = "topMarginBand1";
            // 
            // detailBand1
            // 
            this.detailBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanelDetailed,
            this.xrLabel17,
            this.pnlEqA,
            this.pnlEqB,
            this.pnlEqC,
            this.pnlEqD,
            this.xrPanelCompareDetails});
            resources.ApplyResources(this.detailBand1, "detailBand1");
            this.detailBand1.Name = "detailBand1";
            // 
            // xrPanelDetailed
            // 
            this.xrPanelDetailed.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel24,
            this.xrLabel23,
            this.xrLabel18,
            this.xrLabel10Detailed,
            this.xrPanelNotEqualDetailed});
            this.xrPanelDetailed.KeepTogether = false;
            resources.ApplyResources(this.xrPanelDetailed, "xrPanelDetailed");
            this.xrPanelDetailed.Name = "xrPanelDetailed";
            this.xrPanelDetailed.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel10Detailed
            // 
            resources.ApplyResources(this.xrLabel10Detailed, "xrLabel10Detailed");
            this.xrLabel10Detailed.Multiline = true;
            this.xrLabel10Detailed.Name = "xrLabel10Detailed";
            this.xrLabel10Detailed.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrPanelNotEqualDetailed
            // 
            resources.ApplyResources(this.xrPanelNotEqualDetailed, "xrPanelNotEqualDetailed");
            this.xrPanelNotEqualDetailed.Borders = DevExpress.XtraReports.UI.BorderSide.Top | DevExpress.XtraReports.UI.BorderSide.Bottom;
            this.xrPanelNotEqualDetailed.BorderWidth = 2;
            this.xrPanelNotEqualDetailed.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrNotEqualDetailed});
            this.xrPanelNotEqualDetailed.KeepTogether = false;
            this.xrPanelNotEqualDetailed.Name = "xrPanelNotEqualDetailed";
            this.xrPanelNotEqualDetailed.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrNotEqualDetailed
            // 
            resources.ApplyResources(this.xrNotEqualDetailed, "xrNotEqualDetailed");
            this.xrNotEqualDetailed.Name = "xrNotEqualDetailed";
            this.xrNotEqualDetailed.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrNotEqualDetailed.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRowDetailed});
            // 
            // xrTableRowDetailed
            // 
            this.xrTableRowDetailed.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell4,
            this.xrTableCellObjectType,
            this.xrTableCellObjectName,
            this.xrTableCellSourceValue,
            this.xrCellEmpty,
            this.xrTableCellTargetValue});
            this.xrTableRowDetailed.Name = "xrTableRowDetailed";
            this.xrTableRowDetailed.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            resources.ApplyResources(this.xrTableRowDetailed, "xrTableRowDetailed");
            this.xrTableRowDetailed.StylePriority.UseFont = false;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.xrTableCell4, "xrTableCell4");
            // 
            // xrTableCellObjectType
            // 
            resources.ApplyResources(this.xrTableCellObjectType, "xrTableCellObjectType");
            this.xrTableCellObjectType.Name = "xrTableCellObjectType";
            this.xrTableCellObjectType.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellObjectType.StylePriority.UseFont = false;
            // 
            // xrTableCellObjectName
            // 
            resources.ApplyResources(this.xrTableCellObjectName, "xrTableCellObjectName");
            this.xrTableCellObjectName.Name = "xrTableCellObjectName";
            this.xrTableCellObjectName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellObjectName.StylePriority.UseFont = false;
            // 
            // xrTableCellSourceValue
            // 
            this.xrTableCellSourceValue.Name = "xrTableCellSourceValue";
            resources.ApplyResources(this.xrTableCellSourceValue, "xrTableCellSourceValue");
            // 
            // xrCellEmpty
            // 
            this.xrCellEmpty.Name = "xrCellEmpty";
            resources.ApplyResources(this.xrCellEmpty, "xrCellEmpty");
            // 
            // xrTableCellTargetValue
            // 
            this.xrTableCellTargetValue.Name = "xrTableCellTargetValue";
            resources.ApplyResources(this.xrTableCellTargetValue, "xrTableCellTargetValue");
            // 
            // bottomMarginBand1
            // 
            resources.ApplyResources(this.bottomMarginBand1, "bottomMarginBand1");
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // xrLabel18
            // 
            resources.ApplyResources(this.xrLabel18, "xrLabel18");
            this.xrLabel18.Multiline = true;
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel18.StylePriority.UseFont = false;
            this.xrLabel18.StylePriority.UseForeColor = false;
            // 
            // xrLabel23
            // 
            resources.ApplyResources(this.xrLabel23, "xrLabel23");
            this.xrLabel23.Multiline = true;
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.StylePriority.UseForeColor = false;
            // 
            // xrLabel24
            // 
            resources.ApplyResources(this.xrLabel24, "xrLabel24");
            this.xrLabel24.Multiline = true;
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel24.StylePriority.UseFont = false;
            this.xrLabel24.StylePriority.UseForeColor = false;
            // 
            // CNSPrintReportSM
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.ReportHeader,
            this.topMarginBand1,
            this.detailBand1,
            this.bottomMarginBand1});
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.xrControlStyle1,
            this.xrControlStyle2});
            this.Version = "14.1";
            ((System.ComponentModel.ISupportInitialize)(this.tblEq1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblEq2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblEq3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblEq4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblSummaryTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableCompDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrNotEqualDetailed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        #region Designer generated variable
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrlProductVersion;
        private DevExpress.XtraReports.UI.XRLabel xrlDateTime;
        private DevExpress.XtraReports.UI.XRLabel xrlWordReport;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private DevExpress.XtraReports.UI.XRLabel xrlTargetXXXDescr;
        private DevExpress.XtraReports.UI.XRLabel xrlSourceXXXDescr;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrlProductName;
        private DevExpress.XtraReports.UI.XRLine xrLine5;
        private DevExpress.XtraReports.UI.XRLabel xrlTitle;
        private DevExpress.XtraReports.UI.XRLabel xrlDBType;
        private DevExpress.XtraReports.UI.XRLabel xrlDBType2;
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel13;
        private DevExpress.XtraReports.UI.XRLabel xrlTargetSchema;
        private DevExpress.XtraReports.UI.XRLabel xrlSourceSchema;
        private DevExpress.XtraReports.UI.XRPanel xrPanel2;
        private DevExpress.XtraReports.UI.XRPanel xrPanel5;
        private DevExpress.XtraReports.UI.XRPanel xrPanel4;
        private DevExpress.XtraReports.UI.XRPanel xrPanel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrlSourceHost;
        private DevExpress.XtraReports.UI.XRLabel xrlTargetHost;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLabel xrlSourceDatabase;
        private DevExpress.XtraReports.UI.XRLabel xrlTargetDatabase;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel xrlSourceDBSType;
        private DevExpress.XtraReports.UI.XRLabel xrlTargetDBSType;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLabel xrlSourceDBSVersion;
        private DevExpress.XtraReports.UI.XRLabel xrlTargetDBSVersion;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.XRLabel xrlExportedStrHidden;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.XRPanel xrPanel6;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRPanel xrPanel7;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRPanel xrPanel8;
        private DevExpress.XtraReports.UI.XRTable xrTable4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel xrLabel16;
        private DevExpress.XtraReports.UI.XRLabel xrLabel15;
        private DevExpress.XtraReports.UI.XRLabel xrLabel14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private DevExpress.XtraReports.UI.XRTable tblSummary;
        private DevExpress.XtraReports.UI.XRTableRow rowSummary;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell cellSummaryType;
        private DevExpress.XtraReports.UI.XRTableCell cellSummaryDif;
        private DevExpress.XtraReports.UI.XRTableCell cellSummaryEq;
        private DevExpress.XtraReports.UI.XRTableCell cellSummaryAdd;
        private DevExpress.XtraReports.UI.XRTableCell cellSummaryTypeTotal;
        private DevExpress.XtraReports.UI.XRTable tblSummaryTotal;
        private DevExpress.XtraReports.UI.XRTableRow rowSummaryTotal;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        private DevExpress.XtraReports.UI.XRTableCell cellSummaryTotalDif;
        private DevExpress.XtraReports.UI.XRTableCell cellSummaryTotalEq;
        private DevExpress.XtraReports.UI.XRTableCell cellSummaryTotalAdd;
        private DevExpress.XtraReports.UI.XRTableCell cellSummaryTotal;
        private DevExpress.XtraReports.UI.XRLabel lblEq1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        private DevExpress.XtraReports.UI.XRPanel pnlEq1;
        private DevExpress.XtraReports.UI.XRTable tblEq1;
        private DevExpress.XtraReports.UI.XRTableRow rowEq1;
        private DevExpress.XtraReports.UI.XRTableCell cellEq10;
        private DevExpress.XtraReports.UI.XRTableCell cellEq11;
        private DevExpress.XtraReports.UI.XRTableCell cellEq12;
        private DevExpress.XtraReports.UI.XRLabel lblEq2;
        private DevExpress.XtraReports.UI.XRPanel pnlEq2;
        private DevExpress.XtraReports.UI.XRTable tblEq2;
        private DevExpress.XtraReports.UI.XRTableRow rowEq2;
        private DevExpress.XtraReports.UI.XRTableCell cellEq20;
        private DevExpress.XtraReports.UI.XRTableCell cellEq21;
        private DevExpress.XtraReports.UI.XRTableCell cellEq22;
        private DevExpress.XtraReports.UI.XRLabel lblEq4;
        private DevExpress.XtraReports.UI.XRPanel pnlEq4;
        private DevExpress.XtraReports.UI.XRLabel lblEq3;
        private DevExpress.XtraReports.UI.XRPanel pnlEq3;
        private DevExpress.XtraReports.UI.XRTable tblEq3;
        private DevExpress.XtraReports.UI.XRTableRow rowEq3;
        private DevExpress.XtraReports.UI.XRTableCell cellEq30;
        private DevExpress.XtraReports.UI.XRTableCell cellEq31;
        private DevExpress.XtraReports.UI.XRTableCell cellEq32;
        private DevExpress.XtraReports.UI.XRPanel pnlEqD;
        private DevExpress.XtraReports.UI.XRPanel pnlEqC;
        private DevExpress.XtraReports.UI.XRPanel pnlEqB;
        private DevExpress.XtraReports.UI.XRPanel pnlEqA;
        private DevExpress.XtraReports.UI.XRTable tblEq4;
        private DevExpress.XtraReports.UI.XRTableRow rowEq4;
        private DevExpress.XtraReports.UI.XRTableCell cellEq40;
        private DevExpress.XtraReports.UI.XRTableCell cellEq41;
        private DevExpress.XtraReports.UI.XRTableCell cellEq42;
        private DevExpress.XtraReports.UI.XRPanel xrPanel9;
        private DevExpress.XtraReports.UI.XRLabel xrLabel22;
        private DevExpress.XtraReports.UI.XRLabel xrLabel21;
        private DevExpress.XtraReports.UI.XRLabel xrLabel20;
        private DevExpress.XtraReports.UI.XRLabel xrLabel19;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.DetailBand detailBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.XRLabel xrLabelCompareDetails;
        private DevExpress.XtraReports.UI.XRPanel xrPanelCompareDetails;
        private DevExpress.XtraReports.UI.XRTable xrTableCompDetails;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowComparedObjectTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell cellSummaryDrop;
        private DevExpress.XtraReports.UI.XRTableCell cellSummaryTotalDrop;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRPanel xrPanelDetailed;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10Detailed;
        private DevExpress.XtraReports.UI.XRPanel xrPanelNotEqualDetailed;
        private DevExpress.XtraReports.UI.XRTable xrNotEqualDetailed;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowDetailed;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellObjectType;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellObjectName;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellSourceValue;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTargetValue;
        private DevExpress.XtraReports.UI.XRTableCell xrCellEmpty;
        private DevExpress.XtraReports.UI.XRLabel xrLabel24;
        private DevExpress.XtraReports.UI.XRLabel xrLabel23;
        private DevExpress.XtraReports.UI.XRLabel xrLabel18;
        #endregion
    }
}
