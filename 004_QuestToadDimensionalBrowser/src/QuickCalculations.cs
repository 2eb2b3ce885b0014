/*
 * Runs a modal dialog that builds a quick calculation (difference, percent difference or sum) from
 * one source column against one or more target columns, and returns it in QuikCalcData or, through
 * Custom, in CustomCol. Load fills both target pickers from targetColumns and selects the first
 * type and target. Each picker change writes into QuikCalcData and calls UpdateFields, which
 * regenerates the expression and name text. When joinSettings holds joins, UpdateFields first
 * rewrites names into dataset-qualified form. OK validates the expression by evaluating it in the
 * ANALYTICS context, or otherwise through ValidateExpression, whose Join checks need
 * CurrentWorkBook to be set.
 */
#region using directives

using DevExpress.XtraEditors;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using Quest.Talsaro.IMDDB;
using Quest.Talsaro.IMDDB.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

#endregion

namespace Quest.Toad.DimensionalBrowser
{
    using Parser = Quest.Talsaro.IMDDB.Expressions.Parser;
	public class QuickCalculations : XtraForm
	{
		#region ActionType enum

		/// <summary>
		/// Records how the dialog ended: btnCustom sets Custom after the editor returns OK, and
		/// btnOk sets QuickCalculation even when validation fails.
		/// </summary>
		public enum ActionType
		{
			Custom,
			QuickCalculation,
			CreateCustomFilterColumn
		}

		#endregion

		/// <summary>
		/// Gathers the user's choices: the source name from the constructor, Type from the type
		/// combo, and targets from either picker. Its generated expression and name fill the text
		/// boxes.
		/// </summary>
		public QuickCalculation QuikCalcData = new QuickCalculation();
		public ExpressionContext context;
		public DataSetFact dataset;
		public FactColumn sourceFactColumn = new FactColumn();
		public List<FactColumn> targetColumns = new List<FactColumn>();
		public ViewJoinCollection joinSettings = new ViewJoinCollection();
		/// <summary>
		/// Error detail appended to the invalid-expression message box, then cleared so it does not
		/// carry over to the next attempt.
		/// </summary>
		public string msg = string.Empty;
		/// <summary>
		/// Dataset friendly names from the left side of the last Join, filled by
		/// ValidateSubexpression; ValidateExpression reads them in the same loop pass to look up
		/// shared join columns.
		/// </summary>
		private readonly List<string> requiredds = new List<string>();

		private System.ComponentModel.IContainer components = null;
		private SimpleButton btnCancel;
		private SimpleButton btnOk;
		private Label label1;
		private ComboBoxEdit cmbCalculationType;
		private Label label2;
		private ComboBoxEdit cmbTargetColumn;
		private Label label3;
		private TextEdit txtCalcName;
		private TextEdit txtExpression;
		private Label lblExpression;
		private CheckedComboBoxEdit cmbMultipleTargets;
		private SimpleButton btnCustom;
		private Panel btnPanel;

		public QuickCalculations(string SourceColumnName)
		{
			InitializeComponent();
			QuikCalcData.SourceColumnName = SourceColumnName;
		}

		public Workbook CurrentWorkBook { get; set; }

		public ActionType m_ActionType { get; set; }

		/// <summary>
		/// Also wired to cmbTargetColumn.Properties.SelectedIndexChanged, so changing the target
		/// re-reads the type as well. MDCALC swaps the single-target combo for the checked
		/// multi-target combo at the same position.
		/// </summary>
		private void cmbCalculationType_Properties_SelectedIndexChanged(object sender, EventArgs e)
		{
			QuikCalcData.Type = QuickCalculation.GetEnum(cmbCalculationType.Text);
			if (QuikCalcData.Type == QuikCalculationType.MDCALC) //multiple calculation selected
			{
				cmbMultipleTargets.Visible = true;
				cmbTargetColumn.Visible = false;
			}
			else
			{
				cmbTargetColumn.Visible = true;
				cmbMultipleTargets.Visible = false;
			}
			UpdateFields();
		}

		/// <summary>
		/// Friendly names are added once each, and only the first unique name starts checked; for
		/// targets A, A, B the combo gets A and B, and the checked list gets A (checked) and B.
		/// </summary>
		private void QuickCalculations_Load(object sender, EventArgs e)
		{
			int checkcount = 0;
			foreach (FactColumn col in targetColumns)
			{
				if (cmbTargetColumn.Properties.Items.Contains(col.FriendlyName) == false)
					cmbTargetColumn.Properties.Items.Add(col.FriendlyName);

				if (cmbMultipleTargets.Properties.Items.Contains(col.FriendlyName) == false)
				{
					if (checkcount == 0) //only check the first item by default, user can check as many as they like in UI
						cmbMultipleTargets.Properties.Items.Add(col.FriendlyName, true);
					else
						cmbMultipleTargets.Properties.Items.Add(col.FriendlyName);

					checkcount++;
				}
			}
			cmbCalculationType.SelectedIndex = 0;
			cmbTargetColumn.SelectedIndex = 0;
			UpdateFields();
		}

		/// <summary>
		/// The OK button's preset DialogResult would close the form, so the failure branch sets
		/// None to keep it open for correction.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			bool valid = true;
			if (context == ExpressionContext.ANALYTICS)
			{
				try
				{
					// In the ANALYTICS context, any exception from evaluating against the
					// dataset's table marks the expression invalid. A blank expression is rejected
					// even when evaluation succeeds.
					var evaluator = new ExpressionEvaluator(context);
					var glos = CurrentWorkBook.GlobalVariables;
					var moreds = CurrentWorkBook.DataSheet.DataSets.Keys;
					var t = evaluator.GetCalculatedData(dataset, txtExpression.Text,
														dataset.FactColumns.GetDataTable(), CurrentWorkBook.IMDDB);

					if (string.IsNullOrEmpty(txtExpression.Text.Trim()))
						valid = false;
					else
						valid = true;
				}
				catch (Exception ex)
				{
					valid = false;
					msg = ex.Message;
				}
			}
			else
			{
				// UpdateFields paints the text red when no join path exists, so that message text
				// can never be accepted as an expression.
				valid = ValidateExpression(txtExpression.Text) && (txtExpression.ForeColor != System.Drawing.Color.Red);
			}

			if (valid)
			{
				QuikCalcData.CalculationName = txtCalcName.Text;
				QuikCalcData.Expression = txtExpression.Text;
				DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				MessageBox.Show(Res.QuickCalculations_InvalidExpression + "\n" + msg, Res.AppName, MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				msg = string.Empty;
				DialogResult = DialogResult.None;
			}
			m_ActionType = ActionType.QuickCalculation;
		}

		/// <summary>
		/// Works on each "(left)Join(right)" segment after removing whitespace and normalising the
		/// case of "Join(". Without a Join segment the result is true. The left part must parse and
		/// evaluate. The right part is "[Dataset],[c1];[c2]" or just "[c1];[c2]". For
		/// "([D1].[S]-[D2].[S])Join([D2],[Id])", the left part is "([D1].[S]-[D2].[S])" and the
		/// right part is "[D2],[Id]".
		/// </summary>
		public bool ValidateExpression(string p)
		{
			p = p.CustomRemoveWhiteSpaces();
			p = Regex.Replace(p, "Join" + Regex.Escape("("), "Join(", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
			const string patternJoin = @"\(.*?\)Join\(.*?\)";
			System.Text.RegularExpressions.MatchCollection matches = Regex.Matches(p, patternJoin);
			string leftexpr = string.Empty;
			string srcExpressionValue = string.Empty;
			foreach (System.Text.RegularExpressions.Match match in matches)
			{
				var matchgrp = match.Groups[0].Value;

				var jindex = matchgrp.IndexOf("Join(");
				if (jindex != -1)
				{
					string leftSubExpr = matchgrp.Substring(0, jindex).Trim();
					try
					{
						var b = ValidateSubexpression(leftSubExpr);
					}
					catch (Exception ex)
					{
						msg = ex.Message;
						return false;
					}
					// "Join" has four characters, so this substring starts at the "(" that opens
					// the join arguments.
					var rightSubExpr = matchgrp.Substring(jindex + 4).Trim().CustomTrimBothEnds('(', ')');
					var rightStrArr = rightSubExpr.Split(',');

					string[] Cols = null;
					if (rightStrArr.Count() == 2)
					{
						var currTargetDataSetName =
							DataSheetExtensions.getDatasetNameByFriendlyName(CurrentWorkBook.DataSheet, rightStrArr[0].CustomTrimBothEnds('[', ']'));

						if (string.IsNullOrEmpty(currTargetDataSetName))
						{
							// target dataset not found
							return false;
						}

						// The first Join fixes the target dataset. A later Join must name the same
						// dataset and, when the source's parent is known, that dataset must also
						// be the source dataset.
						if (leftexpr == string.Empty)
							leftexpr = currTargetDataSetName;
						else
						{
							if (currTargetDataSetName != leftexpr) //join accross multiple target DS not supported
								return false;

							if (sourceFactColumn != null && sourceFactColumn.ParentFactName != null && currTargetDataSetName != sourceFactColumn.ParentFactName) //join accross multiple source and target DS not supported
								return false;
						}
						Cols = rightStrArr[1].Split(';');
					}
					else if (rightStrArr.Count() == 1)
						Cols = rightStrArr[0].Split(';');
					else return false;

					// Shared columns are looked up only when the left side referenced exactly two
					// dataset-qualified columns; any other count yields an empty list and "Invalid
					// join clause". A column missing from the shared set fails at once. Otherwise
					// it must match a dataset column by friendly or domain name.
					foreach (var col in Cols)
					{
						bool found = false;
						foreach (var targetDS in CurrentWorkBook.DataSheet.DataSets.Keys)
						{
							var sharedColumns = new List<FactColumn>();
							if (requiredds.Count == 2)
								sharedColumns = CurrentWorkBook.DataSheet.GetSharedColumns( //for svg calc in universe
									CurrentWorkBook.GetDatasetNameByFriendlyName(requiredds[0]),
									CurrentWorkBook.GetDatasetNameByFriendlyName(requiredds[1]));

							if (sharedColumns.Count != 0)
							{
								if (sharedColumns.Find(f => f.FriendlyName == col.CustomTrimBothEnds('[', ']')) == null) //col exists in both tagerDS, but is not flagged as a join col in either, so fail calc
								{
									found = false;
									break;
								}
								if (targetDS.FactColumns.FindByFriendlyName(col.CustomTrimBothEnds('[', ']')) != null) //col exists in both datasets in source
								{
									found = true;
									break;
								}
								if (targetDS.FactColumns.FindByDomainName(col.CustomTrimBothEnds('[', ']')) != null) //col exists in  both datasets in source (with a naming conflict)
								{
									found = true;
									break;
								}
							}
							else
							{
								msg = "Invalid join clause";
								return false;
							}
						}
						if (found == false)
						{
							msg = "Column " + col + " not found";
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Either returns true or throws; the message is reported by the caller. It rewrites each
		/// "[Dataset].[Column]" as "[Column]" and evaluates the result against a throwaway dataset
		/// built from clones of the referenced columns. For "[D1].[S]-[D2].[S]" it evaluates
		/// "[S]-[S]" and leaves requiredds as D1, D2.
		/// </summary>
		private bool ValidateSubexpression(string subexpression)
		{
			if (Parser.ParseSyntax(subexpression))
			{
				subexpression = subexpression.CustomTrimBothEnds('(', ')');
				var numOfRowCols = 0;
				const string pattern2Cols = @"(\[.*?\].\[.*?\])";
				// Because the pattern has a capture group, the split keeps the qualified
				// references as separate entries. The filter keeps only those, since they start
				// with "[".
				var parametersArr = Regex.Split(subexpression, pattern2Cols);
				parametersArr = parametersArr.Where(s => s.StartsWith("[", StringComparison.CurrentCultureIgnoreCase) || s.StartsWith("[", StringComparison.CurrentCultureIgnoreCase))
											.ToArray();
				// Each friendly name is cloned once from the first dataset that has it. A single
				// Count of rows column is added from a dataset lacking the name, so such
				// references can still evaluate.
				var dummydsCols = new MirandaList<FactColumn>();
				requiredds.Clear();
				foreach (var parameterS in parametersArr)
				{
					var subsections = parameterS.Split('.');
					//format as [FactDatasetName].[fact column friendlyname]
					var factDataset = subsections[0].CustomTrimBothEnds('[', ']'); //getting datasetname
					if (CurrentWorkBook.DataSheet.GetDataSetFactByFriendlyName(factDataset) == null)
					{
						throw new Exception(string.Format("Dataset {0} not found", factDataset));
					}
					requiredds.Add(factDataset);
					//format as [FactColumnName]
					var factColumnName = subsections[1].CustomTrimBothEnds('[', ']');

					if (factColumnName == "Count of rows")
					{
						numOfRowCols++;
					}

					foreach (var dataset in CurrentWorkBook.DataSheet.DataSets.Keys) //check all datasets for col
					{
						var dscol = dataset.FactColumns.FindByFriendlyName(factColumnName);
						if (dscol != null)
						{
							if (dummydsCols.FindByFriendlyName(factColumnName) != null)
								break;

							dummydsCols.Add(dscol.Clone() as FactColumn);
							break;
						}
						if (dummydsCols.FindByFriendlyName("Count of rows") == null)
							dummydsCols.Add(dataset.CountOfRows);
					}

					subexpression = subexpression.Replace(parameterS, "[" + factColumnName + "]");
				}

				var evaluator1 = new ExpressionEvaluator(ExpressionContext.ANALYTICS);
				var dummydsorig = new DataSetFact { Name = sourceFactColumn.ParentFactName };
				dummydsorig.FactColumns.AddRange(dummydsCols);
				evaluator1.GetCalculatedData(dummydsorig, subexpression, dummydsCols.GetDataTable(),
											 CurrentWorkBook.IMDDB);

				// References to Count of rows are counted per occurrence, so using it twice is
				// rejected, and only after evaluation succeeds.
				if (numOfRowCols > 1)
				{
					throw new Exception("Invalid columns in expression");
				}
				return true;
			}
			throw new Exception("Invalid expression");
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void cmbTargetColumn_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Looks up the target by the selected friendly name, since the combo holds each name once.
			var selFv = targetColumns.Find(f => f.FriendlyName == (string)cmbTargetColumn.SelectedItem);
			QuikCalcData.TargetColumnName = selFv.FriendlyName;
			UpdateFields();
		}

		/// <summary>
		/// Resets the colour, then, when joins are configured, qualifies each target outside the
		/// source dataset as "Dataset].[Column" and collects its join columns. A missing join pair
		/// puts a red message in the expression box and returns before any text is regenerated.
		/// </summary>
		private void UpdateFields()
		{
			txtExpression.ForeColor = System.Drawing.Color.Black;

			if (joinSettings.ViewJoinList.Count > 0)
			{
				bool joinFail = false;
				var joinColsUniverse = new List<string>();
				// Replacements are keyed by list position and written back after the loop, so the
				// list being enumerated is not changed mid-loop.
				var dummyTargets = new Dictionary<int, string>(); //keep the originals, incase we fail

				var i = 0;
				bool didmultiDSExpComp = false;
				foreach (var targetCol in QuikCalcData.TargetColumns)
				{
					var index = i++;
					var fv = targetColumns.Find(f => f.FriendlyName == targetCol);

					// An unknown target name skips the source-name and multi-dataset update below,
					// but the text is still regenerated.
					if (fv == null)
					{
						joinFail = true;
						continue;
					}
					//on no of targetColumns,
					var targetDSname = fv.ParentFactName; //ds of text in targetcol
					if (targetDSname == sourceFactColumn.ParentFactName) continue; //targetcols already has sourcecol's ds

					//no of joins in target,
					var dsRelation =
						joinSettings.GetJoinPairByDatasets(targetDSname,
															sourceFactColumn.ParentFactName);
					if (dsRelation != null)
					{
						foreach (var col in dsRelation.JoinColumns)
						{
							joinColsUniverse.Add("[" + col + "]");
						}
						didmultiDSExpComp = true;
						dummyTargets.Add(index, CurrentWorkBook.GetDatasetFriendlyNameByName(targetDSname) + "].[" + fv.FriendlyName);
					}
					else //there is no join pair
					{
						txtExpression.Text = "Unable to calculate expression as there is no direct join path between the cols";
						txtExpression.ForeColor = System.Drawing.Color.Red;
						return;
					}
				}

				if (joinColsUniverse.Count != 0) //do joins univ
				{
					//finally for universe check is there are no calc in source, but target are multiple ds, or combination of source one target different to target
					//in that case append the ds name in the source column even if its similar id-id
					//create new target list with proper ds names
					foreach (var item in dummyTargets)
					{
						QuikCalcData.TargetColumns[item.Key] = item.Value;
					}
				}

				if (joinFail == false)
				{
					// The source is qualified the same way only when at least one target needed a
					// join, so both sides use one naming form.
					if (didmultiDSExpComp)
					{
						QuikCalcData.SourceColumnName = CurrentWorkBook.GetDatasetFriendlyNameByName(sourceFactColumn.ParentFactName) + "].[" + sourceFactColumn.FriendlyName;
					}
					else
						QuikCalcData.SourceColumnName = sourceFactColumn.FriendlyName;

					QuikCalcData.SetMultiDsProperties(didmultiDSExpComp, joinColsUniverse);
				}
			}
			// Regenerating here overwrites any manual edits in both text boxes whenever a
			// selection changes. The tooltip repeats the full expression.
			txtExpression.Text = QuikCalcData.GetCalculationExpression();
			txtCalcName.Text = QuikCalcData.GetCalculationName();
			var setup = new DevExpress.Utils.SuperToolTipSetupArgs();
			setup.Contents.Text = txtExpression.Text;
			txtExpression.SuperTip.Setup(setup);
		}

		/// <summary>
		/// The checked combo reports checked items as one comma-separated string; "A, B" becomes
		/// the list A, B.
		/// </summary>
		private void cmbMultipleTargets_EditValueChanged(object sender, EventArgs e)
		{
			QuikCalcData.TargetColumns =
				new List<string>(cmbMultipleTargets.EditValue.ToString().Split(',').Select(v => v.Trim()));
			UpdateFields();
		}

		/// <summary>
		/// Opens the expression editor in the USER_JOIN context, seeded with the bracketed source
		/// column. Setting DialogResult on OK closes this dialog too.
		/// </summary>
		private void btnCustom_Click(object sender, EventArgs e)
		{
			var expEditor = new ExpressionEditor(CurrentWorkBook.DataSheet.GetDataSetFactByName(sourceFactColumn.ParentFactName), CurrentWorkBook, CalculatedCols, OtherCalculatedCols, null, true)
			{
				ExpContext = ExpressionContext.USER_JOIN,
				Expression = "[" + sourceFactColumn.FriendlyName + "]"
			};
			expEditor.calculation_Done += expEditor_calculation_Done;
			expEditor.EnableNameTextBox();
			if (expEditor.ShowDialog() == DialogResult.OK)
			{
				CustomActionType = expEditor.EditType;
				m_ActionType = ActionType.Custom;
				OldCustomCol = expEditor.OldFactColumn;
				//check if it is cleaned, if not return that, else send xpeditor.calcaulted column
				if (CustomCol == null)
					CustomCol = expEditor.CalculatedColumn;
				DialogResult = DialogResult.OK;
			}
		}

		public FactColumn CustomCol { get; set; }

		/// <summary>
		/// Marks the finished column as an expression calculation not yet recalculated, and adds it
		/// to its own dataset's configured view columns before exposing it through CustomCol.
		/// </summary>
		private void expEditor_calculation_Done(FactColumn fc)
		{
			fc.CalcType = CalculationTypes.Expression;
			fc.IsCalcualtionUpdated = false;
			CurrentWorkBook.DataSheet.GetDataSetFactByName(fc.ParentFactName).FactColumnsViewConfigured.Add(fc);
			CustomCol = fc;
		}

		//count of rows Sum cols
		public List<FactColumn> CalculatedCols { get; set; }

		public EditType CustomActionType { get; set; }

		public FactColumn OldCustomCol { get; set; }

		public List<FactColumn> OtherCalculatedCols { get; set; }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// cmbTargetColumn and cmbMultipleTargets share one location, and the type handler shows
		/// only one of them. The preset DialogResult values on OK and Cancel, together with
		/// AcceptButton and CancelButton, let Enter and Esc act like the buttons.
		/// </summary>
		private void InitializeComponent()
		{
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			this.btnCancel = new SimpleButton();
			this.btnOk = new SimpleButton();
			this.label1 = new Label();
			this.cmbCalculationType = new ComboBoxEdit();
			this.label2 = new Label();
			this.cmbTargetColumn = new ComboBoxEdit();
			this.label3 = new Label();
			this.txtCalcName = new TextEdit();
			this.txtExpression = new TextEdit();
			this.lblExpression = new Label();
			this.cmbMultipleTargets = new CheckedComboBoxEdit();
			this.btnCustom = new SimpleButton();
			this.btnPanel = new Panel();
			((System.ComponentModel.ISupportInitialize)(this.cmbCalculationType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbTargetColumn.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCalcName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtExpression.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbMultipleTargets.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(391, 172);
			this.btnCancel.Margin = new Padding(3, 4, 3, 4);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(87, 28);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(297, 172);
			this.btnOk.Margin = new Padding(3, 4, 3, 4);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(87, 28);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(20, 27);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(110, 17);
			this.label1.TabIndex = 7;
			this.label1.Text = "Calculation type:";
			// 
			// cmbCalculationType
			// 
			this.cmbCalculationType.Location = new System.Drawing.Point(219, 22);
			this.cmbCalculationType.Margin = new Padding(3, 4, 3, 4);
			this.cmbCalculationType.Name = "cmbCalculationType";
			this.cmbCalculationType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbCalculationType.Properties.Items.AddRange(new object[] {
				"Difference",
				"Pct difference",
				"Sum"});
			this.cmbCalculationType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbCalculationType.Properties.SelectedIndexChanged += new EventHandler(this.cmbCalculationType_Properties_SelectedIndexChanged);
			this.cmbCalculationType.Size = new System.Drawing.Size(252, 22);
			this.cmbCalculationType.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(20, 57);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(118, 17);
			this.label2.TabIndex = 9;
			this.label2.Text = "Target column(s):";
			// 
			// cmbTargetColumn
			// 
			this.cmbTargetColumn.Location = new System.Drawing.Point(219, 52);
			this.cmbTargetColumn.Margin = new Padding(3, 4, 3, 4);
			this.cmbTargetColumn.Name = "cmbTargetColumn";
			this.cmbTargetColumn.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbTargetColumn.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbTargetColumn.Properties.SelectedIndexChanged += new EventHandler(this.cmbCalculationType_Properties_SelectedIndexChanged);
			this.cmbTargetColumn.Size = new System.Drawing.Size(252, 22);
			this.cmbTargetColumn.TabIndex = 2;
			this.cmbTargetColumn.SelectedIndexChanged += new EventHandler(this.cmbTargetColumn_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(20, 87);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(162, 17);
			this.label3.TabIndex = 11;
			this.label3.Text = "Calculated column name:";
			// 
			// txtCalcName
			// 
			this.txtCalcName.Location = new System.Drawing.Point(219, 82);
			this.txtCalcName.Margin = new Padding(3, 4, 3, 4);
			this.txtCalcName.Name = "txtCalcName";
			this.txtCalcName.Size = new System.Drawing.Size(252, 22);
			this.txtCalcName.TabIndex = 3;
			// 
			// txtExpression
			// 
			this.txtExpression.Location = new System.Drawing.Point(219, 112);
			this.txtExpression.Margin = new Padding(3, 4, 3, 4);
			this.txtExpression.Name = "txtExpression";
			this.txtExpression.Size = new System.Drawing.Size(252, 22);
			toolTipTitleItem1.Text = "Expression";
			superToolTip1.Items.Add(toolTipTitleItem1);
			this.txtExpression.SuperTip = superToolTip1;
			this.txtExpression.TabIndex = 12;
			// 
			// lblExpression
			// 
			this.lblExpression.AutoSize = true;
			this.lblExpression.Location = new System.Drawing.Point(20, 117);
			this.lblExpression.Name = "lblExpression";
			this.lblExpression.Size = new System.Drawing.Size(193, 17);
			this.lblExpression.TabIndex = 13;
			this.lblExpression.Text = "Calculated column expression:";
			// 
			// cmbMultipleTargets
			// 
			this.cmbMultipleTargets.Location = new System.Drawing.Point(219, 52);
			this.cmbMultipleTargets.Margin = new Padding(3, 4, 3, 4);
			this.cmbMultipleTargets.Name = "cmbMultipleTargets";
			this.cmbMultipleTargets.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbMultipleTargets.Properties.SelectAllItemVisible = false;
			this.cmbMultipleTargets.Size = new System.Drawing.Size(252, 22);
			this.cmbMultipleTargets.TabIndex = 14;
			this.cmbMultipleTargets.Visible = false;
			this.cmbMultipleTargets.EditValueChanged += new EventHandler(this.cmbMultipleTargets_EditValueChanged);
			// 
			// btnCustom
			// 
			this.btnCustom.DialogResult = DialogResult.None;
			this.btnCustom.Location = new System.Drawing.Point(205, 172);
			this.btnCustom.Margin = new Padding(3, 4, 3, 4);
			this.btnCustom.Name = "btnCustom";
			this.btnCustom.Size = new System.Drawing.Size(87, 28);
			this.btnCustom.TabIndex = 15;
			this.btnCustom.Text = "&Custom";
			this.btnCustom.Click += new EventHandler(this.btnCustom_Click);
			// 
			// btnPanel
			// 
			this.btnPanel.BackColor = System.Drawing.Color.FromArgb(215, 232, 248);
			this.btnPanel.BorderStyle = BorderStyle.None;
			this.btnPanel.Location = new System.Drawing.Point(-2, 164);
			this.btnPanel.Margin = new Padding(3, 4, 3, 4);
			this.btnPanel.Name = "btnPanel";
			this.btnPanel.Size = new System.Drawing.Size(490, 49);
			this.btnPanel.TabIndex = 16;
			// 
			// QuickCalculations
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(483, 210);
			this.Controls.Add(this.btnCustom);
			this.Controls.Add(this.cmbMultipleTargets);
			this.Controls.Add(this.txtExpression);
			this.Controls.Add(this.lblExpression);
			this.Controls.Add(this.txtCalcName);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cmbTargetColumn);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmbCalculationType);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnPanel);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Margin = new Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QuickCalculations";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Add quick calculations";
			this.Load += new EventHandler(this.QuickCalculations_Load);
			((System.ComponentModel.ISupportInitialize)(this.cmbCalculationType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbTargetColumn.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCalcName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtExpression.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbMultipleTargets.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
