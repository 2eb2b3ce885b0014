/*
 * Makes a detail grid's column headers line up with the parent grid's columns. The registrator
 * creates AligningGridView and AligningGridViewInfo. After the base layout of each column, the
 * view info stretches or shrinks that column so its right edge matches the parent column at the
 * same visible index. It then moves the running left offset by the same change. This happens only
 * when AutoSynchronizeDetailsLayout is on and neither view uses automatic column width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
 using DevExpress.XtraGrid.Views.Base.ViewInfo;
 using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Controls;
using DevExpress.XtraGrid.Drawing;

namespace DevExpress.XtraGrid
{
	public class AligningGridInfoRegistrator : GridInfoRegistrator
	{
		public override BaseView CreateView(GridControl grid)
		{
			return new AligningGridView(grid);
		}

		public override BaseViewInfo CreateViewInfo(BaseView view)
		{
			return new AligningGridViewInfo((AligningGridView) view);
		}

		public override string ViewName
		{
			get { return "MyGridView"; }
		}
	}

	public class AligningGridViewInfo : GridViewInfo
	{
		public AligningGridViewInfo(AligningGridView gridView) : base(gridView) {}

		public new AligningGridView View
		{
			get { return (AligningGridView) base.View; }
		}

		protected override void CalcColumnInfo(GridColumnInfoArgs ci, ref int lastLeft, bool lastColumn)
		{
			base.CalcColumnInfo(ci, ref lastLeft, lastColumn);
			if (ci.Type == GridColumnInfoType.BehindColumn || ci.Type == GridColumnInfoType.EmptyColumn
				|| View.OptionsView.ColumnAutoWidth || !View.OptionsView.AutoSynchronizeDetailsLayout)
				return;
			// get the parent grid view
			GridView gv = View.ParentView as GridView;
			if (gv == null || gv.OptionsView.ColumnAutoWidth)
				return;
			// it calculate view info, if it have not been calculated yet
			GridColumnsInfo columnsInfo = ((GridViewInfo) gv.GetViewInfo()).ColumnsInfo;
			// Parent has no column at this visible index, so the base layout is kept.
			if (columnsInfo.ColumnsCount <= ci.Column.VisibleIndex)
				return;
			GridColumnInfoArgs columnInfo = columnsInfo[gv.VisibleColumns[ci.Column.VisibleIndex]];
			if (columnInfo == null)
				return;
			// Example: column left 50, width 80; parent column left 40, width 100. New width is
			// 100 - 50 + 40 = 90, so the right edge is 140, as in the parent. lastLeft changes by
			// +10, moving later columns right.
			lastLeft -= ci.Bounds.Width;
			ci.Bounds = new Rectangle(ci.Bounds.Location,
				new Size(columnInfo.Bounds.Width - ci.Bounds.Left + columnInfo.Bounds.Left, ci.Bounds.Height));
			// The header's inner element bounds must be recalculated after the resize.
			Painter.ElementsPainter.Column.CalcObjectBounds(ci);
			lastLeft += ci.Bounds.Width;
		}
	}

	public class AligningGridOptionsView : GridOptionsView
	{
		private bool autoSynchronizeDetailsLayout;

		public AligningGridOptionsView()
		{
			autoSynchronizeDetailsLayout = false;
		}

		[DefaultValue(false), XtraSerializableProperty]
		public virtual bool AutoSynchronizeDetailsLayout
		{
			get { return autoSynchronizeDetailsLayout; }
			set
			{
				// Setting the same value raises no change event.
				if (AutoSynchronizeDetailsLayout == value) return;
				bool prev = AutoSynchronizeDetailsLayout;
				autoSynchronizeDetailsLayout = value;
				OnChanged(new BaseOptionChangedEventArgs("AutoSynchronizeDetailsLayout", prev, AutoSynchronizeDetailsLayout));
			}
		}

		public override void Assign(BaseOptions options)
		{
			base.Assign(options);
			AligningGridOptionsView opt = options as AligningGridOptionsView;
			if (opt == null)
				return;
			// Only this flag is copied beyond the base options; other option types leave it as it
			// is.
			autoSynchronizeDetailsLayout = opt.AutoSynchronizeDetailsLayout;
		}
	}
}
