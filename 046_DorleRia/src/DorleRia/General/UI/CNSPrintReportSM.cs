/*
 * Fills a printable comparison report from a list of report items for a source and a target
 * database. FillReport writes connection details, mapping rules, option values, per-status object
 * lists, nested property differences, optional side-by-side scripts and per-type counts into the
 * designer controls. Most tables are filled by cloning a template row from the designer, appending
 * the copy and giving it an alternating background with PaintRow. Difference trees are walked
 * depth-first, with the shared printedDetailedNodes list ensuring each ancestor gets one row above
 * its changed descendants. Script pairs pass through two reused RichEditControl instances that
 * colour changed lines before their RTF is copied into report cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DorleRia.General.Sys;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using System.Text;
using System.Globalization;
using DevExpress.XtraRichEdit;
using DorleRia.Schema.DB2.DBModel;
using Quest.Common.Util.Extensions;
using System.Drawing;
using System.Text.RegularExpressions;
using DevExpress.XtraRichEdit.API.Native;
using Quest.Toad.Diff;
using Quest.Toad.Processing;

namespace DorleRia.General.UI
{
    public partial class CNSPrintReportSM : DevExpress.XtraReports.UI.XtraReport, IBackgroundTask
    {
		/// <summary>
		/// Runs the default constructor first, so the designer controls and the two rich edit
		/// controls exist before the flag is stored.
		/// </summary>
		public CNSPrintReportSM(bool includeDiffView) : this()
		{
			_includeDiffView = includeDiffView;
		}

	    /// <summary>
	    /// Nodes that already have a row in the detailed difference table. The list is never
	    /// cleared, so it spans every item of one FillReport call, and AddNewDifferenceRow relies
	    /// on it to stop climbing the tree.
	    /// </summary>
	    private List<DifferenceTreeNode> printedDetailedNodes = new List<DifferenceTreeNode>();
		private bool _includeDiffView;
		/// <summary>
		/// Off-screen editors reused for every script pair. Each RefreshDiffs call overwrites their
		/// text, so their RTF must be copied out before the next pair is loaded.
		/// </summary>
		private RichEditControl _leftProcRichEdit;
		private RichEditControl _rightProcRichEdit;
		#region field
		/// <summary>
		/// Colour state for the parameterless PaintRow. It starts false, so the first row painted
		/// that way is transparent and each later call flips the colour.
		/// </summary>
		bool alternativeColor;
		/// <summary>
		/// Created at the start of FillReport and disposed in its finally block.
		/// </summary>
		BackgroundProcess _process;
		bool simpleRowsEnabled;

		/// <summary>
		/// Collects the detailed difference rows while items are walked, then is added to
		/// xrNotEqualDetailed in one AddRange call.
		/// </summary>
		List<XRTableRow> lstNotEqualDetailed = null;
		/// <summary>
		/// Set by FillReport. GetString reads it, so no row text can be resolved before FillReport
		/// has run.
		/// </summary>
		ICNSRootManager iRootManager = null;
		#endregion

        #region const edit mode
        /// <summary>
        /// Single-bit values returned by GetDiffMask. Each diff gets exactly one of them, and
        /// loadDiffs compares them for equality, not as combined flags.
        /// </summary>
        private const Int32 dmInsert = 0x00000001;
        private const Int32 dmDelete = 0x00000002;
        private const Int32 dmModify = 0x00000004;
        #endregion


		public CNSPrintReportSM()
        {
			// InitializeComponent must come first because MyInitialize reads and moves panels that
			// it creates.
			InitializeComponent();
			MyInitialize();
			_leftProcRichEdit = new RichEditControl();
			_rightProcRichEdit = new RichEditControl();
        }

        /// <summary>
        /// Places the four status panels from pnlEqA's designer Top: B at +2, C at +4 and D at +8,
        /// each with height 2.
        /// </summary>
        private void MyInitialize()
        {
            // fix the borders
            int top = pnlEqA.Top;
            pnlEqA.Height = 2;
            pnlEqB.Top = top + 2;
            pnlEqB.Height = 2;
            pnlEqC.Top = top + 4;
            pnlEqC.Height = 2;
            pnlEqD.Top = top + 8;
            pnlEqD.Height = 2;
        }

        #region static methods
        /// <summary>
        /// Walks backwards so RemoveAt does not shift rows that are still to be checked. Only
        /// visible rows are removed. Callers then clone Rows[0], so at least one invisible row has
        /// to stay in the table to serve as the template.
        /// </summary>
        static void ClearTable(XRTable Table)
        {
            for (int r = Table.Rows.Count - 1; r >= 0; r--)
            {
                XRTableRow row = Table.Rows[r];
                if (row.Visible)
                {
                    Table.Rows.RemoveAt(r);
                }
            }
        }

         /// <summary>
         /// Copies only alignment, borders, back colour, font, size and text. Any other property,
         /// such as padding or weight, keeps the value of a new XRTableCell.
         /// </summary>
         static XRTableCell CloneCell(XRControl cellSource)
         {
             XRTableCell cellClone = new XRTableCell();
             cellClone.TextAlignment = cellSource.TextAlignment;
             cellClone.Borders = cellSource.Borders;
             cellClone.BackColor = cellSource.BackColor;
             cellClone.Font = cellSource.Font;
             cellClone.Size = cellSource.Size;
             cellClone.Text = cellSource.Text;
             cellClone.Font = cellSource.Font;
             cellClone.TextAlignment = cellSource.TextAlignment;
             return cellClone;
         }
         /// <summary>
         /// Builds a new row with one cloned cell per source cell, so column indexes match the
         /// template. The row also takes over the template's even and odd styles.
         /// </summary>
         static XRTableRow CloneRow(XRTableRow rowSource)
         {
             XRTableRow rowClone = new XRTableRow();

             for (int i = 0; i < rowSource.Cells.Count; i++)
                 rowClone.Cells.Add(CloneCell(rowSource.Cells[i]));

             rowClone.Styles.EvenStyle = rowSource.Styles.EvenStyle;
             rowClone.Styles.OddStyle = rowSource.Styles.OddStyle;

             return rowClone;
         }
         /// <summary>
         /// Colour comes from the caller's counter: odd indexes are LightCyan and even ones
         /// transparent. Counters start at 1, so the first added row is LightCyan and the second
         /// transparent.
         /// </summary>
         static void PaintRow(XRTableRow row, int index)
         {
             Color col;
             if ((index % 2) != 0)
                 col = Color.LightCyan;
             else
                 col = Color.Transparent;

             for (int i = 0; i < row.Cells.Count;i++)
                row.Cells [i].BackColor = col;
         }
         
         /// <summary>
         /// Unlike the indexed overload, this one keeps its state in alternativeColor. Rows from
         /// different items in the detailed table therefore continue one sequence instead of
         /// restarting.
         /// </summary>
         void PaintRow(XRTableRow row)
         {
             Color col = alternativeColor ? Color.LightCyan : Color.Transparent;
             
             foreach (XRTableCell t in row.Cells)
             {
                 t.BackColor = col;
             }
             alternativeColor = !alternativeColor;
         }
        #endregion
        /// <summary>
        /// Orders first by the text of ItemType, then by the text of FullID. Both steps are ordinal
        /// string comparisons. The target object is used, or the source object when the pair has no
        /// target.
        /// </summary>
        private int ComparePairs(ICNSPair pair1, ICNSPair pair2)
		{
		    if (pair1.ItemType != pair2.ItemType)
		    {
		        return pair1.ItemType.ToString().CompareTo(pair2.ItemType.ToString());
		    }
        
		    var target1 = pair1.GetTarget(false) ?? pair1.GetSource(false);
		    var target2 = pair2.GetTarget(false) ?? pair2.GetSource(false);
		    return (target1.FullID).ToString().CompareTo((target2.FullID).ToString());
		}

	    public void FillReport(CNSPrintEventArgs args)
        {
			_process = new BackgroundProcess(this);
			iRootManager = args.RootManager;
			// The ReportForOpenWord option is switched off while the report is built. The finally
			// block switches it back on only if it was on before, even when an exception is
			// thrown.
			bool oldOpenByWordOption= iRootManager.PLSettings.GetBoolean(PlOptionIdx.ReportForOpenWord);
        	if (oldOpenByWordOption) iRootManager.PLSettings.SetOption(PlOptionIdx.ReportForOpenWord, false);
			try
			{
			// filter: select not filtered
				var items = args.ReportItems.Where(i => i.Selected).ToList(); // filtered list
				// The timestamp label is the hidden label's text followed by the current local
				// time.
				xrlDateTime.Text = xrlExportedStrHidden.Text + DateTime.Now;
				// set compare object attributes
				var rootPair = iRootManager.GetRootPair();
				{
                    if (iRootManager.ManageMode == ManageModeInd.DB2Only)
						xrlProductName.Text = Properties.Resources.Schema_UI_SchemaWizard_Report_Header;
				}
				xrlDBType.Text = xrlDBType2.Text = "DB2";

				xrlProductVersion.Text = args.Version;

				// Both DB2 kinds get full connection details. Any other database type gets only
				// the trimmed root node names as database names. An empty DataSource is shown as
				// the local-host resource string.
				if (iRootManager.DBType==DBInd.DB2USS || iRootManager.DBType==DBInd.DB2LUW)
				{
					xrlSourceSchema.Text = iRootManager.ServerFirst.Connection.Parameters.CurrentSchema;
					xrlTargetSchema.Text = iRootManager.ServerSecond.Connection.Parameters.CurrentSchema;

					xrlSourceDatabase.Text = iRootManager.ServerFirst.Connection.Parameters.GetFullDef(".");
					xrlTargetDatabase.Text = iRootManager.ServerSecond.Connection.Parameters.GetFullDef(".");

					xrlSourceHost.Text = string.IsNullOrEmpty(iRootManager.ServerFirst.Connection.Parameters.DataSource) ? Properties.Resources.ConnInfo_HostLocal : iRootManager.ServerFirst.Connection.Parameters.DataSource;
					xrlTargetHost.Text = string.IsNullOrEmpty(iRootManager.ServerSecond.Connection.Parameters.DataSource) ? Properties.Resources.ConnInfo_HostLocal : iRootManager.ServerSecond.Connection.Parameters.DataSource;

					xrlSourceDBSVersion.Text = iRootManager.ServerFirst.Connection.ServerVersion.Value;
					xrlTargetDBSVersion.Text = iRootManager.ServerSecond.Connection.ServerVersion.Value;

                    xrlSourceDBSType.Text = iRootManager.ServerFirst.DBType == DBInd.DB2LUW ? "DB2/LUW" : "DB2/zOS";
                    xrlTargetDBSType.Text = iRootManager.ServerSecond.DBType == DBInd.DB2LUW ? "DB2/LUW" : "DB2/zOS";
				}
				else
				{
				    xrlSourceDatabase.Text = rootPair.NodeFirst.Name.TrimEnd();
				    xrlTargetDatabase.Text = rootPair.NodeSecond.Name.TrimEnd();
				}
				// select mappings
				ClearTable(xrTable2);
				// Only Default and Regex mappings produce a row. Other mapping kinds are skipped
				// and do not advance the colour counter.
				var lstMap = iRootManager.Mapper.GetCurrentMapping();
				int count = 1;

				foreach (ICNSMapperItem item in lstMap)
				{
					if (
						(item.MappingItemType == MappingItemTypeInd.Default ||
						 item.MappingItemType == MappingItemTypeInd.Regex))
					{
						XRTableRow row = CloneRow(xrTable2.Rows[0]);
						xrTable2.Rows.Add(row);

						XRTableCell cell = row.Cells[1];
                        // Privilege objects are labelled as Grant, here and wherever an object
                        // type is printed below.
                        cell.Text = GetString(item.SourceID.Type == SQLObject.Privilege ? SQLObject.Grant : item.SourceID.Type);

                        cell = row.Cells[2];
                        // A mapping without an owner is shown as "Any of".
                        cell.Text = item.OwnerId == null ? "Any of" : item.OwnerId.ToString();

                        cell = row.Cells[3];
                        cell.Text = item.SourceID.Name;

                        cell = row.Cells[4];
						switch (item.MappingItemType)
						{
							case MappingItemTypeInd.Default:
								cell.Text = "=";
								break;
							case MappingItemTypeInd.Regex:
								cell.Text = "Regex";
								break;
						}
						cell = row.Cells[5];
						cell.Text = item.TargetID.Name;

						PaintRow(row, count++);
					}
				}

                

				// options from PLSettings
				var lst = iRootManager.PLSettings.GetOptionsIndexes(iRootManager.DBType);
				ClearTable(xrTable3);
				count = 1;

				for (int i = 0; i < lst.Count; i++)
				{
					var idx = lst.Keys[i];
					if (iRootManager.PLSettings.ContainsOption(idx))
					{
						// An option may have several names (aliases of one index): the label is the text of the one that has it.
						var text = Enum.GetNames(typeof(PlOptionIdx)).Where(n => Enum.Parse(typeof(PlOptionIdx), n).Equals(idx))
						    .Select(n => Properties.Resources.ResourceManager.GetString("er" + n)).FirstOrDefault(t => !string.IsNullOrEmpty(t));
						if (string.IsNullOrEmpty(text))
                            text = idx.ToString();

                        // Boolean options print only their label, and false ones produce empty
                        // text, so no row is added for them. The encoding option appends its
                        // EncodingName. Every other option appends " - " followed by its value's
                        // string form.
                        var dataType = iRootManager.PLSettings.TypeOfOption(idx);
					    if (dataType.Name == "Boolean")
					    {
					        if (!(bool) iRootManager.PLSettings.GetOption(idx))
				            {
				                text = "";
				            }
                        }
					    else if (idx == PlOptionIdx.SrcDestEncoding)
					    {
					        text += " - " + ((Encoding) iRootManager.PLSettings.GetOption(PlOptionIdx.SrcDestEncoding)).EncodingName;
					    }
					    else
					    {
					        text += " - " + iRootManager.PLSettings.GetOption(idx);
					    }
					    if (!string.IsNullOrEmpty(text))
						{
							XRTableRow row = CloneRow(xrTable3.Rows[0]);
							xrTable3.Rows.Add(row);
							PaintRow(row, count++);

							XRTableCell cell = row.Cells[1];
							cell.Text = text;
						}
					}
				}
				// select equal objects
				// prepare report data
				int maxTop = 0; // for panels repositioning
				var lst1 = new List<XRTableRow>();
				var lst2 = new List<XRTableRow>();
				var lst4 = new List<XRTableRow>();
				// Items are grouped by their Result, and each group restarts its colour counter at
				// 1. Only Equal, SourceOnly and TargetOnly have cases, so pairs in any other
				// status add no row to these three tables.
				foreach (var g in items.GroupBy(i => i.Result, i => i.PairObject))
				{
					count = 1;
					foreach (ICNSPair cp in g)
					{
						CompareStatus cs = g.Key.ToEnum<CompareStatus>();
						switch (cs)
						{
							case CompareStatus.Equal: // Equal
								// The Equal panel becomes visible even when equal objects are
								// ignored. In that case it gets no rows.
								pnlEqA.Visible = true;
								if (!args.IgnoreEqualObjects)
								{
									if (pnlEqA.Top > maxTop)
										maxTop = pnlEqA.Top;

									var rEq = CloneRow(rowEq1);
									// Cloned rows and their cells are given weight 1, since
									// CloneCell does not copy weight.
									rEq.Weight = 1;
									foreach (XRTableCell t in rEq.Cells)
										t.Weight = 1;
									lst1.Add(rEq);
									PaintRow(rEq, count++);

							        if (cp.ItemType == SQLObject.Privilege)
							        {
							            rEq.Cells[1].Text = GetString(SQLObject.Grant);
							        }
							        else
							        {
							            rEq.Cells[1].Text = GetString(cp.ItemType);
							        }
									// Equal and source-only rows print the target's FullID.
									// Target-only rows print the source's FullID.
									rEq.Cells[2].Text = (cp.GetTarget(false).FullID).ToString();
								}
								break;
							case CompareStatus.SourceOnly: // Source only
								pnlEqC.Visible = true;
								if (pnlEqC.Top > maxTop)
									maxTop = pnlEqC.Top;

								var rEq3 = CloneRow(rowEq3);
								rEq3.Weight = 1;
								foreach (XRTableCell t in rEq3.Cells)
									t.Weight = 1;
								lst2.Add(rEq3);
								PaintRow(rEq3, count++);

						        if (cp.ItemType == SQLObject.Privilege)
						        {
						            rEq3.Cells[1].Text = GetString(SQLObject.Grant);
						        }
						        else
						        {
						            rEq3.Cells[1].Text = GetString(cp.ItemType);
						        }
                                rEq3.Cells[2].Text = (cp.GetTarget(false).FullID).ToString();
								break;
							case CompareStatus.TargetOnly: // Target only
								pnlEqD.Visible = true;
								if (pnlEqD.Top > maxTop)
									maxTop = pnlEqD.Top;

								var rEq4 = CloneRow(rowEq4);
								rEq4.Weight = 1;
								foreach (XRTableCell t in rEq4.Cells)
									t.Weight = 1;
								lst4.Add(rEq4);
								PaintRow(rEq4, count++);

						        if (cp.ItemType == SQLObject.Privilege)
						        {
						            rEq4.Cells[1].Text = GetString(SQLObject.Grant);
						        }
						        else
						        {
						            rEq4.Cells[1].Text = GetString(cp.ItemType);
						        }
                                rEq4.Cells[2].Text = (cp.GetSource(false).FullID).ToString();
								break;
						}
					}
				}
				// Rows are gathered in lists and added with one AddRange per table, after all
				// groups have been walked.
				tblEq1.Rows.AddRange(lst1.ToArray());
				tblEq3.Rows.AddRange(lst2.ToArray());
				tblEq4.Rows.AddRange(lst4.ToArray());
				lstNotEqualDetailed = new List<XRTableRow>();
				
                foreach (ReportItem ri in items)
                {
                    // Only items with a non-empty Differences list get a header row and a walk of
                    // their tree. That keeps FindRootNode from receiving an empty list.
                    if (ri.Differences != null && ri.Differences.Count > 0)
                    {
                        xrPanelDetailed.Visible = true;
                        if (xrPanelDetailed.Top > maxTop)
                            maxTop = xrPanelDetailed.Top;
                        var cp = ri.PairObject;
                        XRTableRow row = CloneRow(xrTableRowDetailed);
                        lstNotEqualDetailed.Add(row);
                        this.PaintRow(row);
                        if (cp.ItemType == SQLObject.Privilege)
                        {
                            row.Cells[1].Text = GetString(SQLObject.Grant);
                        }
                        else
                        {
                            row.Cells[1].Text = GetString(cp.ItemType);
                        }
                        row.Cells[2].Text = (cp.GetTarget(false).FullID).ToString();

                        DifferenceTreeNode firstNode = FindRootNode(ri.Differences);
                        if (firstNode != null)
                        {
                            // The root is marked as printed before the walk. This lets
                            // AddNewDifferenceRow's upward recursion stop at it instead of
                            // climbing further.
                            printedDetailedNodes.Add(firstNode);
                            PrintDifferencesForNode(firstNode, 0, string.Empty, isRootNode: true);
                        }
                    }
                }
                // add compare details
                xrNotEqualDetailed.Rows.AddRange(lstNotEqualDetailed.ToArray());
                if (args.AddCompareDetails == true)
                {
                    xrPanelCompareDetails.Visible = true;
                    if (xrPanelCompareDetails.Top > maxTop)
                        maxTop = xrPanelCompareDetails.Top;

                    count = 1;
                    foreach (var ri in items)
                    {
                        // When equal objects are ignored, they are also left out of the script
                        // comparison. The shown name is TargetParent.TargetName for target-only
                        // pairs and SourceParent.SourceName for all others.
                        if (args.IgnoreEqualObjects == true && ri.PairObject.GetCompareStatus() == CompareStatus.Equal)
                            continue;
                        if (ri.Selected)
                        {
                            AddObjectComparsionDetails(ri.PairObject.ItemType == SQLObject.Privilege ? GetString(SQLObject.Grant) : GetString(ri.PairObject.ItemType), ri.PairObject.GetCompareStatus() == CompareStatus.TargetOnly ? ri.TargetParent + "." + ri.TargetName : ri.SourceParent + "." + ri.SourceName, ri.ScriptFirst, ri.ScriptSecond, ref count);
                        }
                    }

                }
                // Both count arrays are indexed by (int)CompareStatus, so every status value must
                // be below 5. The per-type array is filled by Aggregate, and sums accumulates the
                // same increments across all types.
                int[] sums = new int[5];
				count = 1;
				foreach (var g in items.Select(i => i.PairObject).GroupBy(pair => pair.ItemType))
				{
					int[] summs = g.Aggregate(new int[5], (a, b) => { int ind = (int)b.GetCompareStatus(); a[ind]++; sums[ind]++;  return a; });
					XRTableRow row = CloneRow(rowSummary);
					tblSummary.Rows.Add(row);
					PaintRow(row, count++);
					row.Cells[1].Text = GetString(g.Key);
					row.Cells[2].Text = summs[(int) CompareStatus.DiffObject].ToString(CultureInfo.InvariantCulture);
					row.Cells[3].Text = summs[(int) CompareStatus.Equal].ToString(CultureInfo.InvariantCulture);
					row.Cells[4].Text = summs[(int) CompareStatus.SourceOnly].ToString(CultureInfo.InvariantCulture);
					row.Cells[5].Text = summs[(int) CompareStatus.TargetOnly].ToString(CultureInfo.InvariantCulture);
					// The row total adds all five slots, so it can exceed the sum of the four
					// shown columns. For example, 2 DiffObject and 1 Equal pairs show 2, 1, 0, 0
					// with a total of 3.
					row.Cells[6].Text = summs.Sum().ToString(CultureInfo.InvariantCulture);
				}
				// The total row takes the next counter value after the last type row, so its
				// colour continues the alternation.
				PaintRow(rowSummaryTotal, count);
				cellSummaryTotalDif.Text = sums[(int)CompareStatus.DiffObject].ToString(CultureInfo.InvariantCulture);
				cellSummaryTotalEq.Text = sums[(int)CompareStatus.Equal].ToString(CultureInfo.InvariantCulture);
				cellSummaryTotalAdd.Text = sums[(int)CompareStatus.SourceOnly].ToString(CultureInfo.InvariantCulture);
				cellSummaryTotalDrop.Text = sums[(int)CompareStatus.TargetOnly].ToString(CultureInfo.InvariantCulture);
				cellSummaryTotal.Text = sums.Sum().ToString(CultureInfo.InvariantCulture);
			}
			finally
			{
				_process.Dispose();
				if (oldOpenByWordOption)
					iRootManager.PLSettings.SetOption(PlOptionIdx.ReportForOpenWord, true);
			}
          }

		/// <summary>
		/// Returns the first node without a parent. If no node in the list has one, it retries on
		/// the list of their parents, moving one level up per call. Parents are not de-duplicated,
		/// so a shared parent can appear several times in the next list.
		/// </summary>
		private DifferenceTreeNode FindRootNode(List<DifferenceTreeNode> nodes)
		{
			DifferenceTreeNode node = null;

			node = nodes.FirstOrDefault(node1 => node1.Parent == null);

			if (node == null)
			{
				List<DifferenceTreeNode> nodeParents = nodes.Where(n => n.Parent != null).Select(n => n.Parent).ToList();
				node = FindRootNode(nodeParents);
			}

			return node;
		}

		/// <summary>
		/// Depth-first walk. The root keeps the given depth, and each child level adds one. A row
		/// is added only where the two values differ, so unchanged nodes appear only if a changed
		/// descendant pulls them in.
		/// </summary>
		private void PrintDifferencesForNode(DifferenceTreeNode diffNode, int depth, string parentString, bool isRootNode)
		{
			if (!isRootNode)
					depth++;

				if (diffNode.Value1 != diffNode.Value2)
				{
				if (simpleRowsEnabled)
				{
					AddNewSimpleDifferenceRow(string.Format("{0} \"{1}\"", parentString, diffNode.DisplayText),
						diffNode.Value1, diffNode.Value2);
				}
				else
				{
					AddNewDifferenceRow(diffNode, depth);
				}

				}

				// Builds the path text passed to children as " [DisplayText Value1]" per level.
				// For example, a root "Table" with value "T1" gives children the prefix " [Table
				// T1]".
				parentString += string.Format(" [{0} {1}]", diffNode.DisplayText, diffNode.Value1);

				foreach (DifferenceTreeNode node in diffNode.Children)
				{
				PrintDifferencesForNode(node, depth, parentString, isRootNode: false);
				}
			}

		/// <summary>
		/// Adds missing ancestors first, each one level shallower, so a changed node is printed
		/// below its parents. Recursion ends at a node already in printedDetailedNodes, which is at
		/// latest the root added by FillReport.
		/// </summary>
		private void AddNewDifferenceRow(DifferenceTreeNode diffNode, int depth)
		{
			if (!printedDetailedNodes.Contains(diffNode.Parent))
			{
				AddNewDifferenceRow(diffNode.Parent, depth - 1);
			}

			string indent = string.Empty;

			// Three spaces per depth level, so depth 2 gives a six-space indent in the name
			// column.
			for (int i = 1; i <= depth; i++)
			{
				indent += "   ";
			}

            XRTableRow row = CloneRow(xrTableRowDetailed);
			lstNotEqualDetailed.Add(row);
			this.PaintRow(row);
			// Column 2 holds the name, column 3 the source value and column 5 the target value.
			// Column 4 is the spacer cell from the template.
			row.Cells[2].Text = indent + diffNode.DisplayText;
			row.Cells[3].Text = diffNode.Value1;
			row.Cells[5].Text = diffNode.Value2;

			printedDetailedNodes.Add(diffNode);
			}

        /// <summary>
        /// Flat variant that puts the whole path text in the name column with no indent and no
        /// ancestor rows.
        /// </summary>
        private void AddNewSimpleDifferenceRow(string objectWithParent, string valueSource, string valueTarget)
			{
            XRTableRow row = CloneRow(xrTableRowDetailed);
            lstNotEqualDetailed.Add(row);
            this.PaintRow(row);
            row.Cells[2].Text = objectWithParent;
            row.Cells[3].Text = valueSource;
            row.Cells[5].Text = valueTarget;
        }

        /// <summary>
        /// Adds one outer row per object, holding a nested table. The nested table has a bold
        /// header row with type and name, then a row with the two scripts side by side.
        /// </summary>
        private void AddObjectComparsionDetails(string objectType, string objectName, string sourceScript, string targetScript, ref int paintCounter)
        {
            XRTableRow containerRow = new XRTableRow();
            containerRow.Weight = 1;
            xrTableCompDetails.Rows.Add(containerRow);
            containerRow.KeepTogether = true;
            // Only the first object's container gets a top border. Later ones draw just a bottom
            // border, so adjacent rows do not draw double lines.
            containerRow.Borders = paintCounter == 1 ? BorderSide.Top | BorderSide.Bottom : BorderSide.Bottom;
            containerRow.BorderColor = Color.MediumSlateBlue;
            containerRow.BorderWidth = 2;
            XRTableCell containerRowCell = new XRTableCell();
            containerRowCell.Weight = 1;
            containerRow.Cells.Add(containerRowCell);

            XRTable containerRowTable = new XRTable();
            containerRowTable.CanShrink = false;
            containerRowTable.CanGrow = false;
            containerRowCell.Controls.Add(containerRowTable);
            containerRowTable.Width = containerRowCell.Width;
            containerRowTable.Borders = BorderSide.None;

            XRTableRow objectDescriptionRow = new XRTableRow();
            objectDescriptionRow.Weight = 1;
            containerRowTable.Rows.Add(objectDescriptionRow);
            XRTableCell firstCell = new XRTableCell();
            firstCell.Weight = 1;
            objectDescriptionRow.Cells.Add(firstCell);
            XRTableCell secondCell = new XRTableCell();
            secondCell.Weight = 1;
            objectDescriptionRow.Cells.Add(secondCell);
            XRTableCell thirdCell = new XRTableCell();
            thirdCell.Weight = 1;
            objectDescriptionRow.Cells.Add(thirdCell);
            firstCell.Width = 17;
            secondCell.Width = 191;
            // The counter rises by two per object, so with a start of 1 the header rows always get
            // odd values (LightCyan) and the script rows even values (transparent).
            PaintRow(objectDescriptionRow, paintCounter++);
            objectDescriptionRow.Font = new Font(rowEq1.Font, FontStyle.Bold);
            secondCell.Text = objectType;
            thirdCell.Text = objectName;

            XRTableRow firstRow = new XRTableRow();
            firstRow.Weight = 1;
            containerRowTable.Rows.Add(firstRow);
            firstCell = new XRTableCell();
            firstCell.Weight = 1;
            firstRow.Cells.Add(firstCell);
            XRTableCell secondScriptCell = new XRTableCell();
            secondScriptCell.Weight = 1;
            firstRow.Cells.Add(secondScriptCell);
            XRTableCell thirdScriptCell = new XRTableCell();
            thirdScriptCell.Weight = 1;
            firstRow.Cells.Add(thirdScriptCell);

            firstCell.Width = 12;
            // The source script cell is fixed at width 300. The target script fills the third
            // cell, inset by 5.
            secondScriptCell.Width = 300; // 300 as source script = first one
            PaintRow(firstRow, paintCounter++);
            firstRow.Font = rowEq1.Font;
            secondScriptCell.Borders = BorderSide.Right;
            XRRichText firstScript = new XRRichText();
            secondScriptCell.Controls.Add(firstScript);
            firstScript.Width = secondScriptCell.Width;
            XRRichText secondScript = new XRRichText();
            thirdScriptCell.Controls.Add(secondScript);
            secondScript.Left = 5;
            secondScript.Width = thirdScriptCell.Width - 5;
            RefreshDiffs(sourceScript, targetScript, firstScript, secondScript);
        }

		/// <summary>
		/// Function which is used to get the string from resources
		/// </summary>
        private string GetString(SQLObject type)
		{
			// Resource keys are "SQLObject_" followed by the enum name.
			return iRootManager.GetResString("SQLObject_" + type.ToString());
		}

        #region Privete Methods
        /// <summary>
        /// Clamps each diff's start line to the last paragraph index of its editor. For example,
        /// with 5 paragraphs a StartA of 7 becomes 4. This keeps Paragraphs[...] lookups in range.
        /// </summary>
        private void AdjustDiffLineOffsets(Quest.Toad.Diff.Diff.Item[] diffs, RichEditControl edFileA, RichEditControl edFileB)
        {
            for (int i = 0; i < diffs.Length; i++)
            {
                if (diffs[i].StartA >= edFileA.Document.Paragraphs.Count)
                {
                    diffs[i].StartA = edFileA.Document.Paragraphs.Count - 1;
                }

                if (diffs[i].StartB >= edFileB.Document.Paragraphs.Count)
                {
                    diffs[i].StartB = edFileB.Document.Paragraphs.Count - 1;
                }
            }
        }
		private void RefreshDiffs(string sourceScript, string targetScrtipt, XRRichText sourceXRControl, XRRichText targetXRControl)
		{
			// The shared editors are reloaded for every pair. A null script reaches the diff as an
			// empty string.
			_leftProcRichEdit.Text = sourceScript;
			_rightProcRichEdit.Text = targetScrtipt;
			Quest.Toad.Diff.Diff.Item[] diffs = Quest.Toad.Diff.Diff.DiffText(sourceScript??"", targetScrtipt??"", false, false, false);
			AdjustDiffLineOffsets(diffs, _leftProcRichEdit, _rightProcRichEdit);
		
			// Lines are coloured only when both scripts have text. Otherwise the text is copied
			// over unmarked.
			if (string.IsNullOrEmpty(sourceScript) == false && string.IsNullOrEmpty(targetScrtipt) == false)
			{
				loadDiffs(_leftProcRichEdit, _rightProcRichEdit, diffs);
			}
			
			// The font is applied after highlighting. It changes only name and size, so the
			// background colours set by loadDiffs are kept.
			ApplyRtfFont(_leftProcRichEdit);
			ApplyRtfFont(_rightProcRichEdit);

			//  source
			sourceXRControl.Rtf = _leftProcRichEdit.RtfText;
			// target
			targetXRControl.Rtf = _rightProcRichEdit.RtfText;

		}
        /// <summary>
        /// Applies one font name and size to the whole document range.
        /// </summary>
        private static void ApplyRtfFont(RichEditControl richEditControl)
        {
            DevExpress.XtraRichEdit.API.Native.Document doc = richEditControl.Document;
            DevExpress.XtraRichEdit.API.Native.DocumentRange range = doc.Range;
            CharacterProperties cp = doc.BeginUpdateCharacters(range);
            cp.FontName = "Arial Unicode MS";
            cp.FontSize = 8.25f;
            doc.EndUpdateCharacters(cp);
        }

		/// <summary>
		/// A diff with no inserted lines counts as a delete, one with no deleted lines as an
		/// insert, and one with both as a modify. For example, deletedA 2 and insertedB 0 gives
		/// dmDelete. If both counts are zero, the first test also returns dmDelete.
		/// </summary>
		private int GetDiffMask(Quest.Toad.Diff.Diff.Item diff)
		{
			if (diff.insertedB == 0)
			{
				return dmDelete;
			}
			else if (diff.deletedA == 0)
			{
				return dmInsert;
			}
			else
			{
				return dmModify;
			}
		}

		/// <summary>
		/// Pairs changed lines one by one only up to the smaller count. For example, 3 deleted and
		/// 1 inserted lines give one character diff, for the first pair. Changed characters are
		/// marked yellow over the turquoise line colour.
		/// </summary>
		private void PerformCharDiffs(RichEditControl edFileA, RichEditControl edFileB, Quest.Toad.Diff.Diff.Item parentDiff)
		{
			{
				int cnt = Math.Min(parentDiff.deletedA, parentDiff.insertedB);

				for (int i = 0; i < cnt; i++)
				{
					string lineA = edFileA.Document.GetText(edFileA.Document.Paragraphs[parentDiff.StartA + i].Range);
					string lineB = edFileB.Document.GetText(edFileB.Document.Paragraphs[parentDiff.StartB + i].Range);
					var diffs = Quest.Toad.Diff.Diff.DiffChars(lineA, lineB, false);

					foreach (Quest.Toad.Diff.Diff.Item diff in diffs)
					{
						if (diff.deletedA > 0)
						{
							MarkTextRange(edFileA, parentDiff.StartA + i, diff.StartA, diff.deletedA);
						}

						if (diff.insertedB > 0)
						{
							MarkTextRange(edFileB, parentDiff.StartB + i, diff.StartB, diff.insertedB);
						}
					}
				}

			}
		}

		/// <summary>
		/// Inserted lines are marked YellowGreen in the target editor, deleted lines OrangeRed in
		/// the source editor. Modified blocks get PaleTurquoise on both sides, followed by
		/// character-level marks.
		/// </summary>
		private void loadDiffs(RichEditControl edFileA, RichEditControl edFileB, Quest.Toad.Diff.Diff.Item[] diffs)
		{
			int diffMask;
			int index = 0;

			foreach (Quest.Toad.Diff.Diff.Item diff in diffs)
			{
				diffMask = GetDiffMask(diff);

				if (diffMask == dmInsert)
				{
					for (int i = diff.StartB; i < (diff.StartB + diff.insertedB); i++)
					{
						MarkParagraph(edFileB, i, Color.YellowGreen);
					}
				}
				else if (diffMask == dmDelete)
				{
					for (int i = diff.StartA; i < (diff.StartA + diff.deletedA); i++)
					{
						MarkParagraph(edFileA, i, Color.OrangeRed);
					}
				}
				else
				{
					for (int i = diff.StartA; i < (diff.StartA + diff.deletedA); i++)
					{
						MarkParagraph(edFileA, i, Color.PaleTurquoise);
					}
					for (int i = diff.StartB; i < (diff.StartB + diff.insertedB); i++)
					{
						MarkParagraph(edFileB, i, Color.PaleTurquoise);
					}

					PerformCharDiffs(edFileA, edFileB, diff);
				}
				index++;
			}
		}

		/// <summary>
		/// Sets the background of every character in one paragraph, found by its zero-based index.
		/// </summary>
		private void MarkParagraph(RichEditControl control, int paragraphNum, Color paragraphColor)
		{
			DevExpress.XtraRichEdit.API.Native.Document doc = control.Document;
			DevExpress.XtraRichEdit.API.Native.DocumentRange range = doc.Paragraphs[paragraphNum].Range;
			CharacterProperties cp = doc.BeginUpdateCharacters(range);
			cp.BackColor = paragraphColor;
			doc.EndUpdateCharacters(cp);
		}

		private static void MarkTextRange(RichEditControl edFileA, int parNum, int parOffset, int length)
		{
			DevExpress.XtraRichEdit.API.Native.Document doc = edFileA.Document;
			// The absolute position is the paragraph's start plus the character offset within that
			// line.
			DevExpress.XtraRichEdit.API.Native.DocumentRange range = doc.CreateRange(doc.Paragraphs[parNum].Range.Start.ToInt() + parOffset, length);
			CharacterProperties cp = doc.BeginUpdateCharacters(range);
			cp.BackColor = Color.Yellow;
			doc.EndUpdateCharacters(cp);
		}


		#endregion Privete Methods

		#region IBackgroundTask Members

		public string Description
		{
			// Fixed description text for the background task.
			get { return "Object Compare Report"; }
		}

		public bool CanCancel
		{
			// The task cannot be cancelled, and Cancel does nothing.
			get { return false; }
		}

		public int TotalSteps
		{
			// Constant step values reported for the background task: -1 total steps and 100
			// finished steps.
			get { return -1; }
		}

		public bool Processing
		{
			get { return true; }
		}

		public int FinishedSteps
		{
			get { return 100; }
		}

		public void Cancel()
		{
		}

		#endregion
    }
}
