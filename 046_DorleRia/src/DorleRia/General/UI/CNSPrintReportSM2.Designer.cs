namespace DorleRia.General.UI
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Printing;

	using DevExpress.XtraPrinting;
	using DevExpress.XtraReports.UI;
	using Properties;
	using DorleRia.Schema.Common.PlInterfaces;

	public class CNSPrintReportSM2 : XtraReport
    {
        private ICNSRootManager iRootManager = null;

        public CNSPrintReportSM2()
		{
			this.InitializeComponent();
			MyInitialize();
		}

		private void MyInitialize()
		{
			int Yoffset = pnlEqA.Top;

			pnlEqA.Height = 2;
			pnlEqB.Top = Yoffset + 2;
			pnlEqB.Height = 2;
			pnlEqC.Top = Yoffset + 4;
			pnlEqC.Height = 2;
			pnlEqD.Top = Yoffset + 8;
			pnlEqD.Height = 2;
		}

		static void ClearTable(XRTable Table)
		{
			for (int i = Table.Rows.Count - 1; i >= 0; i--)
			{
				XRTableRow row = Table.Rows[i];
				if (row.Visible)
				{
					Table.Rows.RemoveAt(i);
				}
			}
		}

		static XRTableCell CloneCell(XRControl cellSource)
		{
			var ret = new XRTableCell();
			ret.TextAlignment = cellSource.TextAlignment;
			ret.Borders = cellSource.Borders;
			ret.BackColor = cellSource.BackColor;
			ret.Font = cellSource.Font;

			ret.Size = cellSource.Size;
			ret.Text = cellSource.Text;
			ret.Font = cellSource.Font;
			ret.TextAlignment = cellSource.TextAlignment;
			return ret;
		}

		static XRTableRow CloneRow(XRTableRow rowSource)
		{
			var ret = new XRTableRow();

			for (int i = 0; i < rowSource.Cells.Count; i++)
			{
				ret.Cells.Add(CloneCell(rowSource.Cells[i]));
			}

			ret.Styles.EvenStyle = rowSource.Styles.EvenStyle;
			ret.Styles.OddStyle = rowSource.Styles.OddStyle;
			return ret;
		}

		static void PaintRow(XRTableRow row, int index)
		{
			Color color = (index % 2 != 0) ? Color.LightCyan : Color.Transparent;

			for (int i = 0; i < row.Cells.Count; i++)
			{
				row.Cells[i].BackColor = color;
			}
		}

		int ComparePairs(ICNSPair pair1, ICNSPair pair2)
		{
			//Type
			if (pair1.ItemType != pair2.ItemType)
			{
				return pair1.ItemType.ToString().CompareTo(pair2.ItemType.ToString());
			}

			//Ext Name
			ICNSNode nodea = pair1.GetTarget(false) ?? pair1.GetSource(false);
			ICNSNode nodeb = pair2.GetTarget(false) ?? pair2.GetSource(false);

			return nodea.FullID.ToString().CompareTo(nodeb.FullID.ToString());
		}

		public void FillReport(CNSPrintEventArgs args)
		{
			iRootManager = args.RootManager;

			xrlDateTime.Text = xrlExportedStrHidden.Text + DateTime.Now.ToString();

			ICNSPair rootPair = iRootManager.GetRootPair();

			if (iRootManager.ManageMode==(ManageModeInd.STARTWIZARD))
			{
				xrlProductName.Text = DorleRia.General.UI.Properties.Resources.Schema_UI_SchemaWizard_Report_Header;
			}

			xrlDBType.Text = @"DB2";
		    xrlDBType2.Text = @"DB2";
            xrlProductVersion.Text = args.Version;

			switch(iRootManager.DBType)
			{
                case DBInd.DB2LUW:
                case DBInd.DB2ZOS:
                    xrlSourceSchema.Text = iRootManager.ServerFirst.Connection.Parameters.CurrentSchema;
                    xrlTargetSchema.Text = iRootManager.ServerForExecute.Connection.Parameters.CurrentSchema;
                    xrlSourceDatabase.Text = iRootManager.ServerFirst.Connection.Parameters.GetFullDef(".");
                    xrlTargetDatabase.Text = iRootManager.ServerForExecute.Connection.Parameters.GetFullDef(".");
                    xrlSourceHost.Text = string.IsNullOrEmpty(iRootManager.ServerFirst.Connection.Parameters.DataSource) ? Resources.ConnInfo_HostLocal : iRootManager.ServerFirst.Connection.Parameters.DataSource;
                    xrlTargetHost.Text = string.IsNullOrEmpty(iRootManager.ServerForExecute.Connection.Parameters.DataSource) ? Resources.ConnInfo_HostLocal : iRootManager.ServerForExecute.Connection.Parameters.DataSource;
                    xrlSourceDBSVersion.Text = iRootManager.ServerFirst.Connection.ServerVersion.Value;
                    xrlTargetDBSVersion.Text = iRootManager.ServerForExecute.Connection.ServerVersion.Value;
                    xrlSourceDBSType.Text = iRootManager.ServerFirst.DBType == DBInd.DB2LUW ? "DB2/LUW" : "DB2/zOS";
                    xrlTargetDBSType.Text = iRootManager.ServerForExecute.DBType == DBInd.DB2LUW ? "DB2/LUW" : "DB2/zOS";
				    break;
				default:
                    xrlSourceDatabase.Text = rootPair.NodeFirst.Name.TrimEnd();
                    xrlTargetDatabase.Text = rootPair.NodeSecond.Name.TrimEnd();
                    break;
			}

			ClearTable(xrTable2);

			IList<ICNSMapperItem> mapping = iRootManager.Mapper.GetCurrentMapping();

			int index = 1;
			foreach (ICNSMapperItem item in mapping)
			{
				if (item.MappingItemType == MappingItemTypeInd.SIMPLE ||
					item.MappingItemType == MappingItemTypeInd.REGEX)
				{
					XRTableRow newRow = CloneRow(xrTable2.Rows[0]);
					xrTable2.Rows.Add(newRow);

					XRTableCell newCell = newRow.Cells[1];
					//Object
					newCell.Text = GetString(item.SourceID.Type == SQLObject.DBC_USER ? SQLObject.SCHEMA : item.SourceID.Type);

					newCell = newRow.Cells[2];
					//Owner
                    newCell.Text = item.OwnerId == null ? @"Any of" : item.OwnerId.ToString();

					newCell = newRow.Cells[3];
					//Name
					newCell.Text = item.SourceID.Name;

					newCell = newRow.Cells[4];
					if (item.MappingItemType == MappingItemTypeInd.REGEX)
						newCell.Text = @"Regex";
					else
						newCell.Text = @"=";

					newCell = newRow.Cells[5];
					//Map To
					newCell.Text = item.TargetID.Name;

					PaintRow(newRow, index++);
				}
			}

			List<ICNSPair> pairs = new List<ICNSPair>();

			foreach (NodeId NodeId in iRootManager.FilterComponent.GetCheckedIDsListSource(true))
			{
				if (iRootManager.IsItemSelectedForMigration(NodeId))
				{
					NodeId key = NodeId;
					ICNSPair item = ((DorleRia.Schema.DB2.DBModel.CNS2PairDatabase)rootPair).FindPairByRealId(key);

					if (item != null)
					{
						pairs.Add(item);
					}
				}
			}

			pairs.Sort(ComparePairs);

			Dictionary<CompareStatus, List<ICNSPair>> dict = new Dictionary<CompareStatus, List<ICNSPair>>();

			foreach (ICNSPair pair in pairs)
			{
				var status = pair.GetCompareStatus();

				if (!dict.ContainsKey(status))
				{
					dict.Add(status, new List<ICNSPair>());
				}

				dict[status].Add(pair);
			}

			foreach (KeyValuePair<CompareStatus, List<ICNSPair>> kvpair in dict)
			{
				index = 1;

				foreach (ICNSPair pair in kvpair.Value)
				{
					switch (kvpair.Key)
					{
						case CompareStatus.SOURCE:
							{
								pnlEqA.Visible = true;

								XRTableRow newRow = CloneRow(this.rowEq1);
								tblEq1.Rows.Add(newRow);
								PaintRow(newRow, index++);

								if (pair.ItemType == SQLObject.DBC_USER)
								{
									newRow.Cells[1].Text = GetString(SQLObject.SCHEMA);
								}
								else
								{
									newRow.Cells[1].Text = GetString(pair.ItemType);
								}

								newRow.Cells[2].Text = pair.GetTarget(false).FullID.ToString();
							}
							break;
						case CompareStatus.TARGET:
							{
								pnlEqB.Visible = true;

								XRTableRow newRow = CloneRow(this.rowEq2);
								tblEq2.Rows.Add(newRow);
								PaintRow(newRow, index++);

								if (pair.ItemType == SQLObject.DBC_USER)
								{
									newRow.Cells[1].Text = GetString(SQLObject.SCHEMA);
								}
								else
								{
									newRow.Cells[1].Text = GetString(pair.ItemType);
								}

								newRow.Cells[2].Text = pair.GetTarget(false).FullID.ToString();
							}
							break;

						case CompareStatus.DIFFERENT:
							{
								pnlEqC.Visible = true;

								XRTableRow newRow = CloneRow(rowEq3);
								tblEq3.Rows.Add(newRow);
								PaintRow(newRow, index++);

								if (pair.ItemType == SQLObject.DBC_USER)
								{
									newRow.Cells[1].Text = GetString(SQLObject.SCHEMA);
								}
								else
								{
									newRow.Cells[1].Text = GetString(pair.ItemType);
								}

								newRow.Cells[2].Text = pair.GetTarget(false).FullID.ToString();
							}
							break;

						case CompareStatus.EQUAL:
							{
								pnlEqD.Visible = true;

								XRTableRow newRow = CloneRow(rowEq4);
								tblEq4.Rows.Add(newRow);
								PaintRow(newRow, index++);

								if (pair.ItemType == SQLObject.DBC_USER)
								{
									newRow.Cells[1].Text = GetString(SQLObject.SCHEMA);
								}
								else
								{
									newRow.Cells[1].Text = GetString(pair.ItemType);
								}

								newRow.Cells[2].Text = pair.GetSource(false).FullID.ToString();
							}
							break;
					}
				}
			}

		}

		private string GetString(SQLObject type)
		{
			return iRootManager.GetResString("SQLObject_" + type.ToString());
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer generated code

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CNSPrintReportSM2));
			this.pnlEq1 = new XRPanel();
			this.tblEq1 = new XRTable();
			this.rowEq1 = new XRTableRow();
			this.cellEq10 = new XRTableCell();
			this.cellEq11 = new XRTableCell();
			this.cellEq12 = new XRTableCell();
			this.lblEq1 = new XRLabel();
			this.pnlEq2 = new XRPanel();
			this.tblEq2 = new XRTable();
			this.rowEq2 = new XRTableRow();
			this.cellEq20 = new XRTableCell();
			this.cellEq21 = new XRTableCell();
			this.cellEq22 = new XRTableCell();
			this.lblEq2 = new XRLabel();
			this.pnlEq3 = new XRPanel();
			this.tblEq3 = new XRTable();
			this.rowEq3 = new XRTableRow();
			this.cellEq30 = new XRTableCell();
			this.cellEq31 = new XRTableCell();
			this.cellEq32 = new XRTableCell();
			this.lblEq3 = new XRLabel();
			this.pnlEq4 = new XRPanel();
			this.tblEq4 = new XRTable();
			this.rowEq4 = new XRTableRow();
			this.cellEq40 = new XRTableCell();
			this.cellEq41 = new XRTableCell();
			this.cellEq42 = new XRTableCell();
			this.lblEq4 = new XRLabel();
			this.ReportHeader = new ReportHeaderBand();
			this.xrLine5 = new XRLine();
			this.xrPanel9 = new XRPanel();
			this.xrLabel22 = new XRLabel();
			this.xrLabel19 = new XRLabel();
			this.xrLabel2 = new XRLabel();
			this.pnlEqD = new XRPanel();
			this.pnlEqC = new XRPanel();
			this.pnlEqB = new XRPanel();
			this.pnlEqA = new XRPanel();
			this.xrlProductName = new XRLabel();
			this.xrLabel1 = new XRLabel();
			this.xrlSourceXXXDescr = new XRLabel();
			this.xrlTargetXXXDescr = new XRLabel();
			this.xrlWordReport = new XRLabel();
			this.xrlDateTime = new XRLabel();
			this.xrlProductVersion = new XRLabel();
			this.xrLabel3 = new XRLabel();
			this.xrlTitle = new XRLabel();
			this.xrlDBType = new XRLabel();
			this.xrlDBType2 = new XRLabel();
			this.xrPanel1 = new XRPanel();
			this.xrPanel4 = new XRPanel();
			this.xrLabel5 = new XRLabel();
			this.xrlSourceDBSVersion = new XRLabel();
			this.xrlTargetDBSVersion = new XRLabel();
			this.xrPanel5 = new XRPanel();
			this.xrLabel8 = new XRLabel();
			this.xrlSourceDBSType = new XRLabel();
			this.xrlTargetDBSType = new XRLabel();
			this.xrPanel2 = new XRPanel();
			this.xrLabel4 = new XRLabel();
			this.xrlSourceDatabase = new XRLabel();
			this.xrlTargetDatabase = new XRLabel();
			this.xrPanel3 = new XRPanel();
			this.xrLabel7 = new XRLabel();
			this.xrlSourceHost = new XRLabel();
			this.xrlTargetHost = new XRLabel();
			this.xrLabel9 = new XRLabel();
			this.xrlExportedStrHidden = new XRLabel();
			this.xrLine1 = new XRLine();
			this.xrLine2 = new XRLine();
			this.xrPictureBox1 = new XRPictureBox();
			this.xrlTargetSchema = new XRLabel();
			this.xrlSourceSchema = new XRLabel();
			this.xrLabel13 = new XRLabel();
			this.xrLabel17 = new XRLabel();
			this.xrControlStyle1 = new XRControlStyle();
			this.xrControlStyle2 = new XRControlStyle();
			this.topMarginBand1 = new TopMarginBand();
			this.detailBand1 = new DetailBand();
			this.bottomMarginBand1 = new BottomMarginBand();
			this.xrLabel16 = new XRLabel();
			this.xrLabel15 = new XRLabel();
			this.xrLabel14 = new XRLabel();
			this.xrLabel12 = new XRLabel();
			this.xrPanel7 = new XRPanel();
			this.xrTable2 = new XRTable();
			this.xrTableRow3 = new XRTableRow();
			this.xrTableCell9 = new XRTableCell();
			this.xrTableCell10 = new XRTableCell();
			this.xrTableCell21 = new XRTableCell();
			this.xrTableCell22 = new XRTableCell();
			this.xrTableCell2 = new XRTableCell();
			this.xrTableCell11 = new XRTableCell();
			this.xrLabel6 = new XRLabel();
			((ISupportInitialize)(this.tblEq1)).BeginInit();
			((ISupportInitialize)(this.tblEq2)).BeginInit();
			((ISupportInitialize)(this.tblEq3)).BeginInit();
			((ISupportInitialize)(this.tblEq4)).BeginInit();
			((ISupportInitialize)(this.xrTable2)).BeginInit();
			((ISupportInitialize)(this)).BeginInit();
			// 
			// pnlEq1
			// 
			resources.ApplyResources(this.pnlEq1, "pnlEq1");
			this.pnlEq1.Borders = DevExpress.XtraReports.UI.BorderSide.Top | DevExpress.XtraReports.UI.BorderSide.Bottom;
			this.pnlEq1.BorderWidth = 2F;
			this.pnlEq1.Controls.AddRange(new XRControl[] { this.tblEq1 });
			this.pnlEq1.KeepTogether = false;
			this.pnlEq1.Name = "pnlEq1";
			this.pnlEq1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// tblEq1
			// 
			resources.ApplyResources(this.tblEq1, "tblEq1");
			this.tblEq1.Name = "tblEq1";
			this.tblEq1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			this.tblEq1.Rows.AddRange(new XRTableRow[] { this.rowEq1 });
			// 
			// rowEq1
			// 
			this.rowEq1.Cells.AddRange(new XRTableCell[] { this.cellEq10, this.cellEq11, this.cellEq12 });
			resources.ApplyResources(this.rowEq1, "rowEq1");
			this.rowEq1.Name = "rowEq1";
			this.rowEq1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			this.rowEq1.StylePriority.UseFont = false;
			this.rowEq1.Weight = 1D;
			// 
			// cellEq10
			// 
			this.cellEq10.Name = "cellEq10";
			this.cellEq10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			resources.ApplyResources(this.cellEq10, "cellEq10");
			this.cellEq10.Weight = 0.027552674230145867D;
			// 
			// cellEq11
			// 
			resources.ApplyResources(this.cellEq11, "cellEq11");
			this.cellEq11.Name = "cellEq11";
			this.cellEq11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.cellEq11.StylePriority.UseFont = false;
			this.cellEq11.Weight = 0.3095623987034036D;
			// 
			// cellEq12
			// 
			resources.ApplyResources(this.cellEq12, "cellEq12");
			this.cellEq12.Name = "cellEq12";
			this.cellEq12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.cellEq12.StylePriority.UseFont = false;
			this.cellEq12.Weight = 0.6628849270664505D;
			// 
			// lblEq1
			// 
			this.lblEq1.CanShrink = true;
			resources.ApplyResources(this.lblEq1, "lblEq1");
			this.lblEq1.KeepTogether = true;
			this.lblEq1.Multiline = true;
			this.lblEq1.Name = "lblEq1";
			this.lblEq1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// pnlEq2
			// 
			resources.ApplyResources(this.pnlEq2, "pnlEq2");
			this.pnlEq2.Borders = DevExpress.XtraReports.UI.BorderSide.Top | DevExpress.XtraReports.UI.BorderSide.Bottom;
			this.pnlEq2.BorderWidth = 2F;
			this.pnlEq2.Controls.AddRange(new XRControl[] { this.tblEq2 });
			this.pnlEq2.KeepTogether = false;
			this.pnlEq2.Name = "pnlEq2";
			this.pnlEq2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// tblEq2
			// 
			resources.ApplyResources(this.tblEq2, "tblEq2");
			this.tblEq2.Name = "tblEq2";
			this.tblEq2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			this.tblEq2.Rows.AddRange(new XRTableRow[] { this.rowEq2 });
			// 
			// rowEq2
			// 
			this.rowEq2.Cells.AddRange(new XRTableCell[] { this.cellEq20, this.cellEq21, this.cellEq22 });
			resources.ApplyResources(this.rowEq2, "rowEq2");
			this.rowEq2.Name = "rowEq2";
			this.rowEq2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			this.rowEq2.StylePriority.UseFont = false;
			this.rowEq2.Weight = 1D;
			// 
			// cellEq20
			// 
			this.cellEq20.Name = "cellEq20";
			this.cellEq20.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			resources.ApplyResources(this.cellEq20, "cellEq20");
			this.cellEq20.Weight = 0.027552674230145867D;
			// 
			// cellEq21
			// 
			resources.ApplyResources(this.cellEq21, "cellEq21");
			this.cellEq21.Name = "cellEq21";
			this.cellEq21.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.cellEq21.StylePriority.UseFont = false;
			this.cellEq21.Weight = 0.3095623987034036D;
			// 
			// cellEq22
			// 
			resources.ApplyResources(this.cellEq22, "cellEq22");
			this.cellEq22.Name = "cellEq22";
			this.cellEq22.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.cellEq22.StylePriority.UseFont = false;
			this.cellEq22.Weight = 0.6628849270664505D;
			// 
			// lblEq2
			// 
			resources.ApplyResources(this.lblEq2, "lblEq2");
			this.lblEq2.Multiline = true;
			this.lblEq2.Name = "lblEq2";
			this.lblEq2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// pnlEq3
			// 
			resources.ApplyResources(this.pnlEq3, "pnlEq3");
			this.pnlEq3.Borders = DevExpress.XtraReports.UI.BorderSide.Top | DevExpress.XtraReports.UI.BorderSide.Bottom;
			this.pnlEq3.BorderWidth = 2F;
			this.pnlEq3.Controls.AddRange(new XRControl[] { this.tblEq3 });
			this.pnlEq3.KeepTogether = false;
			this.pnlEq3.Name = "pnlEq3";
			this.pnlEq3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// tblEq3
			// 
			resources.ApplyResources(this.tblEq3, "tblEq3");
			this.tblEq3.Name = "tblEq3";
			this.tblEq3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			this.tblEq3.Rows.AddRange(new XRTableRow[] { this.rowEq3 });
			// 
			// rowEq3
			// 
			this.rowEq3.Cells.AddRange(new XRTableCell[] { this.cellEq30, this.cellEq31, this.cellEq32 });
			resources.ApplyResources(this.rowEq3, "rowEq3");
			this.rowEq3.Name = "rowEq3";
			this.rowEq3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			this.rowEq3.StylePriority.UseFont = false;
			this.rowEq3.Weight = 1D;
			// 
			// cellEq30
			// 
			this.cellEq30.Name = "cellEq30";
			this.cellEq30.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			resources.ApplyResources(this.cellEq30, "cellEq30");
			this.cellEq30.Weight = 0.027552674230145867D;
			// 
			// cellEq31
			// 
			resources.ApplyResources(this.cellEq31, "cellEq31");
			this.cellEq31.Name = "cellEq31";
			this.cellEq31.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.cellEq31.StylePriority.UseFont = false;
			this.cellEq31.Weight = 0.3095623987034036D;
			// 
			// cellEq32
			// 
			resources.ApplyResources(this.cellEq32, "cellEq32");
			this.cellEq32.Name = "cellEq32";
			this.cellEq32.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.cellEq32.StylePriority.UseFont = false;
			this.cellEq32.Weight = 0.6628849270664505D;
			// 
			// lblEq3
			// 
			resources.ApplyResources(this.lblEq3, "lblEq3");
			this.lblEq3.Multiline = true;
			this.lblEq3.Name = "lblEq3";
			this.lblEq3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// pnlEq4
			// 
			resources.ApplyResources(this.pnlEq4, "pnlEq4");
			this.pnlEq4.Borders = DevExpress.XtraReports.UI.BorderSide.Top | DevExpress.XtraReports.UI.BorderSide.Bottom;
			this.pnlEq4.BorderWidth = 2F;
			this.pnlEq4.Controls.AddRange(new XRControl[] { this.tblEq4 });
			this.pnlEq4.KeepTogether = false;
			this.pnlEq4.Name = "pnlEq4";
			this.pnlEq4.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// tblEq4
			// 
			resources.ApplyResources(this.tblEq4, "tblEq4");
			this.tblEq4.Name = "tblEq4";
			this.tblEq4.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			this.tblEq4.Rows.AddRange(new XRTableRow[] { this.rowEq4 });
			// 
			// rowEq4
			// 
			this.rowEq4.Cells.AddRange(new XRTableCell[] { this.cellEq40, this.cellEq41, this.cellEq42 });
			resources.ApplyResources(this.rowEq4, "rowEq4");
			this.rowEq4.Name = "rowEq4";
			this.rowEq4.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			this.rowEq4.StylePriority.UseFont = false;
			this.rowEq4.Weight = 1D;
			// 
			// cellEq40
			// 
			this.cellEq40.Name = "cellEq40";
			this.cellEq40.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			resources.ApplyResources(this.cellEq40, "cellEq40");
			this.cellEq40.Weight = 0.027552674230145867D;
			// 
			// cellEq41
			// 
			resources.ApplyResources(this.cellEq41, "cellEq41");
			this.cellEq41.Name = "cellEq41";
			this.cellEq41.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.cellEq41.StylePriority.UseFont = false;
			this.cellEq41.Weight = 0.3095623987034036D;
			// 
			// cellEq42
			// 
			resources.ApplyResources(this.cellEq42, "cellEq42");
			this.cellEq42.Name = "cellEq42";
			this.cellEq42.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.cellEq42.StylePriority.UseFont = false;
			this.cellEq42.Weight = 0.6628849270664505D;
			// 
			// lblEq4
			// 
			resources.ApplyResources(this.lblEq4, "lblEq4");
			this.lblEq4.Multiline = true;
			this.lblEq4.Name = "lblEq4";
			this.lblEq4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// ReportHeader
			// 
			this.ReportHeader.Controls.AddRange(new XRControl[] {
				this.xrLabel16,
				this.xrLabel15,
				this.xrLabel14,
				this.xrLabel12,
				this.xrPanel7,
				this.xrLabel6,
				this.xrLine5,
				this.xrPanel9,
				this.pnlEqD,
				this.pnlEqC,
				this.pnlEqB,
				this.pnlEqA,
				this.xrlProductName,
				this.xrLabel1,
				this.xrlSourceXXXDescr,
				this.xrlTargetXXXDescr,
				this.xrlWordReport,
				this.xrlDateTime,
				this.xrlProductVersion,
				this.xrLabel3,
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
				this.xrPictureBox1,
				this.xrlTargetSchema,
				this.xrlSourceSchema,
				this.xrLabel13,
				this.xrLabel17});
			resources.ApplyResources(this.ReportHeader, "ReportHeader");
			this.ReportHeader.Name = "ReportHeader";
			this.ReportHeader.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// xrLine5
			// 
			resources.ApplyResources(this.xrLine5, "xrLine5");
			this.xrLine5.Borders = DevExpress.XtraReports.UI.BorderSide.Top | DevExpress.XtraReports.UI.BorderSide.Bottom;
			this.xrLine5.BorderWidth = 1F;
			this.xrLine5.LineWidth = 23;
			this.xrLine5.Name = "xrLine5";
			this.xrLine5.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// xrPanel9
			// 
			resources.ApplyResources(this.xrPanel9, "xrPanel9");
			this.xrPanel9.Controls.AddRange(new XRControl[] { this.xrLabel22, this.xrLabel19, this.xrLabel2 });
			this.xrPanel9.Name = "xrPanel9";
			this.xrPanel9.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// xrLabel22
			// 
			this.xrLabel22.CanShrink = true;
			resources.ApplyResources(this.xrLabel22, "xrLabel22");
			this.xrLabel22.Name = "xrLabel22";
			this.xrLabel22.NavigateUrl = "xrLabel17";
			this.xrLabel22.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrLabel22.Target = "_self";
			this.xrLabel22.WordWrap = false;
			// 
			// xrLabel19
			// 
			this.xrLabel19.CanShrink = true;
			resources.ApplyResources(this.xrLabel19, "xrLabel19");
			this.xrLabel19.Name = "xrLabel19";
			this.xrLabel19.NavigateUrl = "xrLabel3";
			this.xrLabel19.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrLabel19.Target = "_self";
			this.xrLabel19.WordWrap = false;
			// 
			// xrLabel2
			// 
			this.xrLabel2.CanShrink = true;
			resources.ApplyResources(this.xrLabel2, "xrLabel2");
			this.xrLabel2.Name = "xrLabel2";
			this.xrLabel2.NavigateUrl = "xrLabel1";
			this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrLabel2.Target = "_self";
			this.xrLabel2.WordWrap = false;
			// 
			// pnlEqD
			// 
			this.pnlEqD.Controls.AddRange(new XRControl[] { this.pnlEq4, this.lblEq4 });
			this.pnlEqD.KeepTogether = false;
			resources.ApplyResources(this.pnlEqD, "pnlEqD");
			this.pnlEqD.Name = "pnlEqD";
			this.pnlEqD.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// pnlEqC
			// 
			this.pnlEqC.Controls.AddRange(new XRControl[] { this.pnlEq3, this.lblEq3 });
			this.pnlEqC.KeepTogether = false;
			resources.ApplyResources(this.pnlEqC, "pnlEqC");
			this.pnlEqC.Name = "pnlEqC";
			this.pnlEqC.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// pnlEqB
			// 
			this.pnlEqB.Controls.AddRange(new XRControl[] { this.lblEq2, this.pnlEq2 });
			this.pnlEqB.KeepTogether = false;
			resources.ApplyResources(this.pnlEqB, "pnlEqB");
			this.pnlEqB.Name = "pnlEqB";
			this.pnlEqB.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// pnlEqA
			// 
			this.pnlEqA.Controls.AddRange(new XRControl[] { this.pnlEq1, this.lblEq1 });
			this.pnlEqA.KeepTogether = false;
			resources.ApplyResources(this.pnlEqA, "pnlEqA");
			this.pnlEqA.Name = "pnlEqA";
			this.pnlEqA.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// xrlProductName
			// 
			resources.ApplyResources(this.xrlProductName, "xrlProductName");
			this.xrlProductName.Name = "xrlProductName";
			this.xrlProductName.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrLabel1
			// 
			this.xrLabel1.Bookmark = "1. Connect Information";
			resources.ApplyResources(this.xrLabel1, "xrLabel1");
			this.xrLabel1.Multiline = true;
			this.xrLabel1.Name = "xrLabel1";
			this.xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrlSourceXXXDescr
			// 
			resources.ApplyResources(this.xrlSourceXXXDescr, "xrlSourceXXXDescr");
			this.xrlSourceXXXDescr.Name = "xrlSourceXXXDescr";
			this.xrlSourceXXXDescr.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrlTargetXXXDescr
			// 
			resources.ApplyResources(this.xrlTargetXXXDescr, "xrlTargetXXXDescr");
			this.xrlTargetXXXDescr.Name = "xrlTargetXXXDescr";
			this.xrlTargetXXXDescr.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrlWordReport
			// 
			resources.ApplyResources(this.xrlWordReport, "xrlWordReport");
			this.xrlWordReport.Name = "xrlWordReport";
			this.xrlWordReport.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrlDateTime
			// 
			resources.ApplyResources(this.xrlDateTime, "xrlDateTime");
			this.xrlDateTime.Name = "xrlDateTime";
			this.xrlDateTime.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrlProductVersion
			// 
			resources.ApplyResources(this.xrlProductVersion, "xrlProductVersion");
			this.xrlProductVersion.Name = "xrlProductVersion";
			this.xrlProductVersion.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrLabel3
			// 
			this.xrLabel3.Bookmark = "2. Transformation Rules";
			resources.ApplyResources(this.xrLabel3, "xrLabel3");
			this.xrLabel3.Name = "xrLabel3";
			this.xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrlTitle
			// 
			resources.ApplyResources(this.xrlTitle, "xrlTitle");
			this.xrlTitle.Name = "xrlTitle";
			this.xrlTitle.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrlDBType
			// 
			resources.ApplyResources(this.xrlDBType, "xrlDBType");
			this.xrlDBType.Name = "xrlDBType";
			this.xrlDBType.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrlDBType2
			// 
			resources.ApplyResources(this.xrlDBType2, "xrlDBType2");
			this.xrlDBType2.Name = "xrlDBType2";
			this.xrlDBType2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrPanel1
			// 
			resources.ApplyResources(this.xrPanel1, "xrPanel1");
			this.xrPanel1.Name = "xrPanel1";
			this.xrPanel1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// xrPanel4
			// 
			resources.ApplyResources(this.xrPanel4, "xrPanel4");
			this.xrPanel4.Controls.AddRange(new XRControl[] { this.xrLabel5, this.xrlSourceDBSVersion, this.xrlTargetDBSVersion });
			this.xrPanel4.Name = "xrPanel4";
			this.xrPanel4.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// xrLabel5
			// 
			resources.ApplyResources(this.xrLabel5, "xrLabel5");
			this.xrLabel5.Name = "xrLabel5";
			this.xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrlSourceDBSVersion
			// 
			resources.ApplyResources(this.xrlSourceDBSVersion, "xrlSourceDBSVersion");
			this.xrlSourceDBSVersion.Name = "xrlSourceDBSVersion";
			this.xrlSourceDBSVersion.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrlSourceDBSVersion.StylePriority.UseFont = false;
			// 
			// xrlTargetDBSVersion
			// 
			resources.ApplyResources(this.xrlTargetDBSVersion, "xrlTargetDBSVersion");
			this.xrlTargetDBSVersion.Name = "xrlTargetDBSVersion";
			this.xrlTargetDBSVersion.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrlTargetDBSVersion.StylePriority.UseFont = false;
			// 
			// xrPanel5
			// 
			resources.ApplyResources(this.xrPanel5, "xrPanel5");
			this.xrPanel5.Controls.AddRange(new XRControl[] { this.xrLabel8, this.xrlSourceDBSType, this.xrlTargetDBSType });
			this.xrPanel5.Name = "xrPanel5";
			this.xrPanel5.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// xrLabel8
			// 
			resources.ApplyResources(this.xrLabel8, "xrLabel8");
			this.xrLabel8.Name = "xrLabel8";
			this.xrLabel8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrlSourceDBSType
			// 
			resources.ApplyResources(this.xrlSourceDBSType, "xrlSourceDBSType");
			this.xrlSourceDBSType.Name = "xrlSourceDBSType";
			this.xrlSourceDBSType.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrlSourceDBSType.StylePriority.UseFont = false;
			// 
			// xrlTargetDBSType
			// 
			resources.ApplyResources(this.xrlTargetDBSType, "xrlTargetDBSType");
			this.xrlTargetDBSType.Name = "xrlTargetDBSType";
			this.xrlTargetDBSType.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrlTargetDBSType.StylePriority.UseFont = false;
			// 
			// xrPanel2
			// 
			resources.ApplyResources(this.xrPanel2, "xrPanel2");
			this.xrPanel2.Controls.AddRange(new XRControl[] { this.xrLabel4, this.xrlSourceDatabase, this.xrlTargetDatabase });
			this.xrPanel2.Name = "xrPanel2";
			this.xrPanel2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// xrLabel4
			// 
			resources.ApplyResources(this.xrLabel4, "xrLabel4");
			this.xrLabel4.Name = "xrLabel4";
			this.xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrlSourceDatabase
			// 
			resources.ApplyResources(this.xrlSourceDatabase, "xrlSourceDatabase");
			this.xrlSourceDatabase.Name = "xrlSourceDatabase";
			this.xrlSourceDatabase.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrlSourceDatabase.StylePriority.UseFont = false;
			// 
			// xrlTargetDatabase
			// 
			resources.ApplyResources(this.xrlTargetDatabase, "xrlTargetDatabase");
			this.xrlTargetDatabase.Name = "xrlTargetDatabase";
			this.xrlTargetDatabase.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrlTargetDatabase.StylePriority.UseFont = false;
			// 
			// xrPanel3
			// 
			resources.ApplyResources(this.xrPanel3, "xrPanel3");
			this.xrPanel3.Controls.AddRange(new XRControl[] { this.xrLabel7, this.xrlSourceHost, this.xrlTargetHost });
			this.xrPanel3.Name = "xrPanel3";
			this.xrPanel3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// xrLabel7
			// 
			resources.ApplyResources(this.xrLabel7, "xrLabel7");
			this.xrLabel7.Name = "xrLabel7";
			this.xrLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrlSourceHost
			// 
			resources.ApplyResources(this.xrlSourceHost, "xrlSourceHost");
			this.xrlSourceHost.Name = "xrlSourceHost";
			this.xrlSourceHost.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrlSourceHost.StylePriority.UseFont = false;
			// 
			// xrlTargetHost
			// 
			resources.ApplyResources(this.xrlTargetHost, "xrlTargetHost");
			this.xrlTargetHost.Name = "xrlTargetHost";
			this.xrlTargetHost.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrlTargetHost.StylePriority.UseFont = false;
			// 
			// xrLabel9
			// 
			resources.ApplyResources(this.xrLabel9, "xrLabel9");
			this.xrLabel9.Name = "xrLabel9";
			this.xrLabel9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrlExportedStrHidden
			// 
			resources.ApplyResources(this.xrlExportedStrHidden, "xrlExportedStrHidden");
			this.xrlExportedStrHidden.Name = "xrlExportedStrHidden";
			this.xrlExportedStrHidden.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrLine1
			// 
			resources.ApplyResources(this.xrLine1, "xrLine1");
			this.xrLine1.LineWidth = 2;
			this.xrLine1.Name = "xrLine1";
			this.xrLine1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// xrLine2
			// 
			resources.ApplyResources(this.xrLine2, "xrLine2");
			this.xrLine2.LineWidth = 2;
			this.xrLine2.Name = "xrLine2";
			this.xrLine2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// xrPictureBox1
			// 
			resources.ApplyResources(this.xrPictureBox1, "xrPictureBox1");
			this.xrPictureBox1.Image = ((Image)(resources.GetObject("xrPictureBox1.Image")));
			this.xrPictureBox1.Name = "xrPictureBox1";
			this.xrPictureBox1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			this.xrPictureBox1.Sizing = ImageSizeMode.StretchImage;
			// 
			// xrlTargetSchema
			// 
			resources.ApplyResources(this.xrlTargetSchema, "xrlTargetSchema");
			this.xrlTargetSchema.Name = "xrlTargetSchema";
			this.xrlTargetSchema.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrlTargetSchema.StylePriority.UseFont = false;
			// 
			// xrlSourceSchema
			// 
			resources.ApplyResources(this.xrlSourceSchema, "xrlSourceSchema");
			this.xrlSourceSchema.Name = "xrlSourceSchema";
			this.xrlSourceSchema.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrlSourceSchema.StylePriority.UseFont = false;
			// 
			// xrLabel13
			// 
			resources.ApplyResources(this.xrLabel13, "xrLabel13");
			this.xrLabel13.Multiline = true;
			this.xrLabel13.Name = "xrLabel13";
			this.xrLabel13.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrLabel13.StylePriority.UseFont = false;
			// 
			// xrLabel17
			// 
			this.xrLabel17.Bookmark = "3. Object details";
			resources.ApplyResources(this.xrLabel17, "xrLabel17");
			this.xrLabel17.Name = "xrLabel17";
			this.xrLabel17.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrControlStyle1
			// 
			this.xrControlStyle1.BackColor = Color.LightCyan;
			this.xrControlStyle1.BorderColor = SystemColors.ControlText;
			this.xrControlStyle1.Borders = DevExpress.XtraReports.UI.BorderSide.None;
			this.xrControlStyle1.BorderWidth = 1F;
			this.xrControlStyle1.Font = new Font("Times New Roman", 9.75F);
			this.xrControlStyle1.ForeColor = SystemColors.ControlText;
			this.xrControlStyle1.Name = "xrControlStyle1";
			// 
			// xrControlStyle2
			// 
			this.xrControlStyle2.BackColor = Color.Transparent;
			this.xrControlStyle2.BorderColor = SystemColors.ControlText;
			this.xrControlStyle2.Borders = DevExpress.XtraReports.UI.BorderSide.None;
			this.xrControlStyle2.BorderWidth = 1F;
			this.xrControlStyle2.Font = new Font("Times New Roman", 9.75F);
			this.xrControlStyle2.ForeColor = SystemColors.ControlText;
			this.xrControlStyle2.Name = "xrControlStyle2";
			// 
			// topMarginBand1
			// 
			this.topMarginBand1.Name = "topMarginBand1";
			// 
			// detailBand1
			// 
			this.detailBand1.Name = "detailBand1";
			// 
			// bottomMarginBand1
			// 
			this.bottomMarginBand1.Name = "bottomMarginBand1";
			// 
			// xrLabel16
			// 
			resources.ApplyResources(this.xrLabel16, "xrLabel16");
			this.xrLabel16.Name = "xrLabel16";
			this.xrLabel16.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrLabel15
			// 
			resources.ApplyResources(this.xrLabel15, "xrLabel15");
			this.xrLabel15.Name = "xrLabel15";
			this.xrLabel15.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrLabel14
			// 
			resources.ApplyResources(this.xrLabel14, "xrLabel14");
			this.xrLabel14.Name = "xrLabel14";
			this.xrLabel14.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrLabel12
			// 
			resources.ApplyResources(this.xrLabel12, "xrLabel12");
			this.xrLabel12.Name = "xrLabel12";
			this.xrLabel12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// xrPanel7
			// 
			resources.ApplyResources(this.xrPanel7, "xrPanel7");
			this.xrPanel7.Borders = DevExpress.XtraReports.UI.BorderSide.Top | DevExpress.XtraReports.UI.BorderSide.Bottom;
			this.xrPanel7.BorderWidth = 2F;
			this.xrPanel7.Controls.AddRange(new XRControl[] { this.xrTable2 });
			this.xrPanel7.KeepTogether = false;
			this.xrPanel7.Name = "xrPanel7";
			this.xrPanel7.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// xrTable2
			// 
			this.xrTable2.EvenStyleName = "xrControlStyle2";
			resources.ApplyResources(this.xrTable2, "xrTable2");
			this.xrTable2.Name = "xrTable2";
			this.xrTable2.OddStyleName = "xrControlStyle1";
			this.xrTable2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			this.xrTable2.Rows.AddRange(new XRTableRow[] { this.xrTableRow3 });
			// 
			// xrTableRow3
			// 
			resources.ApplyResources(this.xrTableRow3, "xrTableRow3");
			this.xrTableRow3.Cells.AddRange(new XRTableCell[] {
				this.xrTableCell9,
				this.xrTableCell10,
				this.xrTableCell21,
				this.xrTableCell22,
				this.xrTableCell2,
				this.xrTableCell11});
			this.xrTableRow3.EvenStyleName = "xrControlStyle2";
			this.xrTableRow3.Name = "xrTableRow3";
			this.xrTableRow3.OddStyleName = "xrControlStyle1";
			this.xrTableRow3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			this.xrTableRow3.StylePriority.UseFont = false;
			this.xrTableRow3.Weight = 1D;
			// 
			// xrTableCell9
			// 
			resources.ApplyResources(this.xrTableCell9, "xrTableCell9");
			this.xrTableCell9.Multiline = true;
			this.xrTableCell9.Name = "xrTableCell9";
			this.xrTableCell9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrTableCell9.Weight = 0.027552674230145867D;
			// 
			// xrTableCell10
			// 
			resources.ApplyResources(this.xrTableCell10, "xrTableCell10");
			this.xrTableCell10.Name = "xrTableCell10";
			this.xrTableCell10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrTableCell10.StylePriority.UseFont = false;
			this.xrTableCell10.Weight = 0.17504051863857376D;
			// 
			// xrTableCell21
			// 
			this.xrTableCell21.Borders = DevExpress.XtraReports.UI.BorderSide.None;
			resources.ApplyResources(this.xrTableCell21, "xrTableCell21");
			this.xrTableCell21.Name = "xrTableCell21";
			this.xrTableCell21.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrTableCell21.StylePriority.UseFont = false;
			this.xrTableCell21.Weight = 0.25682245449100843D;
			// 
			// xrTableCell22
			// 
			resources.ApplyResources(this.xrTableCell22, "xrTableCell22");
			this.xrTableCell22.Name = "xrTableCell22";
			this.xrTableCell22.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrTableCell22.StylePriority.UseFont = false;
			this.xrTableCell22.Weight = 0.20461301107578292D;
			// 
			// xrTableCell2
			// 
			this.xrTableCell2.Name = "xrTableCell2";
			resources.ApplyResources(this.xrTableCell2, "xrTableCell2");
			this.xrTableCell2.Weight = 0.13629602378247452D;
			// 
			// xrTableCell11
			// 
			this.xrTableCell11.Borders = DevExpress.XtraReports.UI.BorderSide.None;
			resources.ApplyResources(this.xrTableCell11, "xrTableCell11");
			this.xrTableCell11.Name = "xrTableCell11";
			this.xrTableCell11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrTableCell11.StylePriority.UseFont = false;
			this.xrTableCell11.Weight = 0.19967531778201456D;
			// 
			// xrLabel6
			// 
			resources.ApplyResources(this.xrLabel6, "xrLabel6");
			this.xrLabel6.Name = "xrLabel6";
			this.xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// CNSPrintReportSM2
			// 
			this.Bands.AddRange(new Band[] {
				this.ReportHeader,
				this.topMarginBand1,
				this.detailBand1,
				this.bottomMarginBand1});
			this.StyleSheet.AddRange(new XRControlStyle[] { this.xrControlStyle1, this.xrControlStyle2 });
			this.Version = "12.1";
			((ISupportInitialize)(this.tblEq1)).EndInit();
			((ISupportInitialize)(this.tblEq2)).EndInit();
			((ISupportInitialize)(this.tblEq3)).EndInit();
			((ISupportInitialize)(this.tblEq4)).EndInit();
			((ISupportInitialize)(this.xrTable2)).EndInit();
			((ISupportInitialize)(this)).EndInit();
		}

		#endregion

		private IContainer components = null;
		private ReportHeaderBand ReportHeader;
		private XRLabel xrLabel3;
		private XRLabel xrlProductVersion;
		private XRLabel xrlDateTime;
		private XRLabel xrlWordReport;
		private XRPictureBox xrPictureBox1;
		private XRLine xrLine2;
		private XRLabel xrlTargetXXXDescr;
		private XRLabel xrlSourceXXXDescr;
		private XRLabel xrLabel1;
		private XRLabel xrlProductName;
		private XRLine xrLine5;
		private XRLabel xrlTitle;
		private XRLabel xrlDBType;
		private XRLabel xrlDBType2;
		private XRPanel xrPanel1;
		private XRLabel xrLabel13;
		private XRLabel xrlTargetSchema;
		private XRLabel xrlSourceSchema;
		private XRPanel xrPanel2;
		private XRPanel xrPanel5;
		private XRPanel xrPanel4;
		private XRPanel xrPanel3;
		private XRLabel xrLabel7;
		private XRLabel xrlSourceHost;
		private XRLabel xrlTargetHost;
		private XRLabel xrLabel4;
		private XRLabel xrlSourceDatabase;
		private XRLabel xrlTargetDatabase;
		private XRLabel xrLabel8;
		private XRLabel xrlSourceDBSType;
		private XRLabel xrlTargetDBSType;
		private XRLabel xrLabel5;
		private XRLabel xrlSourceDBSVersion;
		private XRLabel xrlTargetDBSVersion;
		private XRLabel xrLabel9;
		private XRLabel xrlExportedStrHidden;
		private XRLine xrLine1;
		private XRControlStyle xrControlStyle1;
		private XRControlStyle xrControlStyle2;
		private XRLabel lblEq1;
		private XRLabel xrLabel17;
		private XRPanel pnlEq1;
		private XRTable tblEq1;
		private XRTableRow rowEq1;
		private XRTableCell cellEq10;
		private XRTableCell cellEq11;
		private XRTableCell cellEq12;
		private XRLabel lblEq2;
		private XRPanel pnlEq2;
		private XRTable tblEq2;
		private XRTableRow rowEq2;
		private XRTableCell cellEq20;
		private XRTableCell cellEq21;
		private XRTableCell cellEq22;
		private XRLabel lblEq4;
		private XRPanel pnlEq4;
		private XRLabel lblEq3;
		private XRPanel pnlEq3;
		private XRTable tblEq3;
		private XRTableRow rowEq3;
		private XRTableCell cellEq30;
		private XRTableCell cellEq31;
		private XRTableCell cellEq32;
		private XRPanel pnlEqD;
		private XRPanel pnlEqC;
		private XRPanel pnlEqB;
		private XRPanel pnlEqA;
		private XRTable tblEq4;
		private XRTableRow rowEq4;
		private XRTableCell cellEq40;
		private XRTableCell cellEq41;
		private XRTableCell cellEq42;
		private XRPanel xrPanel9;
		private XRLabel xrLabel22;
		private XRLabel xrLabel19;
		private XRLabel xrLabel2;
		private TopMarginBand topMarginBand1;
		private DetailBand detailBand1;
		private BottomMarginBand bottomMarginBand1;
		private XRLabel xrLabel16;
		private XRLabel xrLabel15;
		private XRLabel xrLabel14;
		private XRLabel xrLabel12;
		private XRPanel xrPanel7;
		private XRTable xrTable2;
		private XRTableRow xrTableRow3;
		private XRTableCell xrTableCell9;
		private XRTableCell xrTableCell10;
		private XRTableCell xrTableCell21;
		private XRTableCell xrTableCell22;
		private XRTableCell xrTableCell2;
		private XRTableCell xrTableCell11;
		private XRLabel xrLabel6;
    }
}
