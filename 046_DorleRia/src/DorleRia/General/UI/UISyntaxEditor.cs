/*
 * A syntax editor for showing scripts, kept out of the toolbox, that applies its display settings
 * when designer initialization ends.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using System.Xml.Serialization;
using System.Resources;

using DorleRia.General.SysInterfaces;

using System.ComponentModel.Design;

using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using Quest.Windows.UI;
using Quest.Windows.UI.Wizard;
using DevExpress.Utils;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design.Serialization;
using ActiproSoftware.SyntaxEditor;
using System.CodeDom;
using VT = System.Type;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for UISyntaxEditor.
	/// </summary>
	[ToolboxItem(false)]
	public class UISyntaxEditor : SyntaxEditorAdv, ISupportInitialize
  {
		private void InitializeComponent()
		{
			this.Name = "UISyntaxEditor";
		}

		public UISyntaxEditor()
    {
			InitializeComponent();
    }

		public override void BeginInit()
		{
			base.BeginInit();
		}

		/// <summary>
		/// The settings are applied after base.EndInit, so they come after any values set during
		/// initialization: a line-number margin of width 30, the window background colour,
		/// read-only mode and no indicator margin.
		/// </summary>
		public override void EndInit()
		{
			base.EndInit();
			this.AddParameter(SyntaxEditorAdv.Parameters.LineNumberMargin, true, 30, null);
			this.BackColor = SystemColors.Window;
			SetSettings(SyntaxEditorAdv.Settings.ReadOnly|SyntaxEditorAdv.Settings.IndicatorMarginOff);
		}




	}
}
