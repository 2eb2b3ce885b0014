/*
 * Builds the runtime state of a viewer that charts snapshot history for tablespaces, tables and
 * indexes. Outside design mode the constructor creates the three snapshot lists, sets the menu
 * icons, builds a twelve-color palette and fills the chart-style, time-unit and metric combo
 * boxes. It then applies the Space Admin unit setting, builds the three charts, adds date editors
 * for the prediction limits and wires up the range control. The order matters: the metric handlers
 * are detached while their defaults are set, and the chart builders run only after settings and
 * grids are prepared. Three SQL templates, one per object kind, each take a list of tablespace
 * names in their single {0} slot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraCharts;
using System.Resources;
using Quest.Toad.DatabaseConnections;
using Quest.Toad.Notification;
using Quest.Toad.DataHelpers;
using Quest.Toad.Util;
using Quest.Toad;
using Quest.Toad.Controls;
using Quest.Toad.DB2.Settings.LUW;
using Quest.Toad.DB2;

namespace Quest.Toad.DB2.SpaceAdmin.ViewGrowth
{
	/// <summary>
	/// Control to view tablespace info.
	/// </summary>
	public partial class ViewSpaceHistoryControl : BaseUserControl, ISettingsEventSink
	{
		/// <summary>
		/// Rows come sorted by snapshot time first, then tablespace name and member, so all rows of
		/// one snapshot sit together in time order. FOR FETCH ONLY WITH UR makes this a read-only
		/// DB2 cursor at uncommitted-read isolation, so the query does not wait on writers' locks
		/// and may see uncommitted rows.
		/// </summary>
		private readonly string m_TsSnapshotsSQL = "SELECT * FROM QUEST.SH_TABLESPACES WHERE TBSP_NAME IN ({0}) ORDER BY SNAP_TIMESTAMP, TBSP_NAME, MEMBER FOR FETCH ONLY WITH UR";
		/// <summary>
		/// Same pattern as the tablespace query; within one snapshot, rows for the same table stay
		/// adjacent and are further ordered by database partition number and data partition id.
		/// </summary>
		private readonly string m_TbSnapshotsSQL = "SELECT * FROM QUEST.SH_TABLES WHERE TBSP_NAME IN ({0}) ORDER BY SNAP_TIMESTAMP, TBSP_NAME, TABSCHEMA, TABNAME, DBPARTITIONNUM, DATA_PARTITION_ID FOR FETCH ONLY WITH UR";
		/// <summary>
		/// Index rows are ordered by MEMBER rather than by DBPARTITIONNUM, unlike the table query,
		/// before the data partition id.
		/// </summary>
		private readonly string m_IxSnapshotsSQL = "SELECT * FROM QUEST.SH_INDEXES WHERE TBSP_NAME IN ({0}) ORDER BY SNAP_TIMESTAMP, TBSP_NAME, INDSCHEMA, INDNAME, MEMBER, DATA_PARTITION_ID FOR FETCH ONLY WITH UR";
		/// <summary>
		/// Starts as "Custom" and is replaced in the constructor by the palette's name; in design
		/// mode that step is skipped and the value stays "Custom". Being readonly, it can only
		/// change inside a constructor.
		/// </summary>
		private readonly string m_palettename = "Custom";
		/// <summary>
		/// Starts empty; nothing in this constructor adds to it.
		/// </summary>
		private List<SeriesViewBase> m_ViewList = new List<SeriesViewBase>();
		/// <summary>
		/// Together with the next field, the range starts at the widest DateTime span, so any
		/// snapshot timestamp falls inside it until the range is narrowed.
		/// </summary>
		private DateTime m_dateRangeMin = DateTime.MinValue;
		private DateTime m_dateRangeMax = DateTime.MaxValue;
		#region Constructors and other elements of drawing

		/// <summary>
		/// Constructor without parameters.
		/// </summary>
		public ViewSpaceHistoryControl()
		{
			// Must run first: every statement below uses controls that the designer code creates
			// here.
			InitializeComponent();

			// In the designer the whole runtime setup is skipped, so the snapshot lists, palette
			// and formatter stay unassigned there.
			if ( !Global.InDesignMode )
			{
				// One list for each object kind the control shows: tablespaces, tables and
				// indexes.
				m_tablespaces = new List<CaptureSpaceTsObject>();
				m_tables = new List<CaptureSpaceTableObject>();
				m_indexes = new List<CaptureSpaceIndexObject>();

				// Set the icon images.
				mitmAlter.Image = Global.ImageList.Images[CompositeImageManager.CompositeImageIndex( 60, 111 )];
				// Indexes are positions in the shared Global.ImageList; all three Runstats items
				// reuse the same image, while the Alter items use composite images built by
				// CompositeImageManager.
				mitmRunstats.Image = Global.ImageList.Images[491];
				mitmReorg.Image = Global.ImageList.Images[492];
				mitmAlterIndex.Image = Global.ImageList.Images[CompositeImageManager.CompositeImageIndex( 60, 88 )];
				mitmRunstatsIndex.Image = Global.ImageList.Images[491];
				mitmReorgIndex.Image = Global.ImageList.Images[495];
				mitmAlterTS.Image = Global.ImageList.Images[CompositeImageManager.CompositeImageIndex( 60, 112 )];
				mitmRunstatsTS.Image = Global.ImageList.Images[491];
				mitmReorgTS.Image = Global.ImageList.Images[492];
				mitmSpaceCalcTS.Image = Global.ImageList.Images[601];
				btnAbortThread.Image = Global.ImageList.Images[65];

				// Two pie label settings are kept: one labels points by value, the other by
				// argument.
				m_pieValuesPointOptions = new PiePointOptions();
				m_pieValuesPointOptions.PointView = PointView.Values;
				m_pieArgumentPointOptions = new PiePointOptions();
				m_pieArgumentPointOptions.PointView = PointView.Argument;
				// The palette is named "SpaceHistory" and gets twelve colors, stored in the order
				// they are added.
				m_palette = new Palette( "SpaceHistory" );
				m_palette.Add( new PaletteEntry( Color.FromArgb( 0, 0, 255 ) ) ); // blue
				m_palette.Add( new PaletteEntry( Color.FromArgb( 0, 128, 0 ) ) ); // dark green
				m_palette.Add( new PaletteEntry( Color.FromArgb( 128, 0, 0 ) ) ); // dark red
				m_palette.Add( new PaletteEntry( Color.FromArgb( 255, 0, 0 ) ) ); // red
				m_palette.Add( new PaletteEntry( Color.FromArgb( 255, 255, 0 ) ) ); // yellow
				m_palette.Add( new PaletteEntry( Color.FromArgb( 192, 192, 192 ) ) ); // light grey
				m_palette.Add( new PaletteEntry( Color.FromArgb( 0, 0, 128 ) ) ); // dark blue
				m_palette.Add( new PaletteEntry( Color.FromArgb( 0, 64, 0 ) ) ); // dark darkgreen
				m_palette.Add( new PaletteEntry( Color.FromArgb( 64, 0, 0 ) ) ); // dark darkred
				m_palette.Add( new PaletteEntry( Color.FromArgb( 128, 64, 0 ) ) ); // dark orange
				m_palette.Add( new PaletteEntry( Color.FromArgb( 128, 128, 0 ) ) ); // dark yellow
				m_palette.Add( new PaletteEntry( Color.FromArgb( 96, 96, 96 ) ) ); // dark grey
				// Copied only after the palette is built, so the field holds "SpaceHistory" from
				// here on.
				m_palettename = m_palette.Name;

				// ForceInitialize makes each DevExpress grid build its views now, before
				// AdjustAllGrids and the chart setup below touch them.
				gridTablespaces.ForceInitialize();
				gridTables.ForceInitialize();
				gridIndexes.ForceInitialize();

				cmbTsChartStyle.Properties.Items.Clear();
				// Enum.ToObject returns the boxed ViewType value, so the combo's items are enum
				// values; 23 styles are offered, from Area to StepLine3D.
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Area ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Area3D ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Bar ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Bar3D ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Line ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Line3D ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.ManhattanBar ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Point ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.ScatterLine ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.SideBySideStackedBar ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.SideBySideStackedBar3D ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Spline ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Spline3D ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.SplineArea ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.SplineArea3D ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedArea ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedArea3D ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedBar ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedBar3D ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedSplineArea ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedSplineArea3D ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StepLine ) );
				cmbTsChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StepLine3D ) );
				// The default is Line, set through its name string rather than the boxed enum
				// value used for the items.
				cmbTsChartStyle.EditValue = Enum.ToObject( typeof( ViewType ), ViewType.Line ).ToString();
				// New TB Chart Settings
				cmbTbChartStyle.Properties.Items.Clear();
				// Same 23 styles in the same order as the tablespace combo; the three combos are
				// filled separately, so a change to one list has to be repeated in the other two
				// to keep them alike.
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Area ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Area3D ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Bar ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Bar3D ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Line ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Line3D ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.ManhattanBar ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Point ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.ScatterLine ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.SideBySideStackedBar ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.SideBySideStackedBar3D ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Spline ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Spline3D ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.SplineArea ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.SplineArea3D ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedArea ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedArea3D ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedBar ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedBar3D ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedSplineArea ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedSplineArea3D ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StepLine ) );
				cmbTbChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StepLine3D ) );
				// Tables default to the Line style, as tablespaces do.
				cmbTbChartStyle.EditValue = Enum.ToObject( typeof( ViewType ), ViewType.Line ).ToString();
				// New IX Chart Settings
				cmbIndexChartStyle.Properties.Items.Clear();
				// Index chart styles repeat the same 23 entries.
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Area ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Area3D ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Bar ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Bar3D ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Line ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Line3D ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.ManhattanBar ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Point ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.ScatterLine ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.SideBySideStackedBar ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.SideBySideStackedBar3D ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Spline ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.Spline3D ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.SplineArea ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.SplineArea3D ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedArea ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedArea3D ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedBar ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedBar3D ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedSplineArea ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StackedSplineArea3D ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StepLine ) );
				cmbIndexChartStyle.Properties.Items.Add( Enum.ToObject( typeof( ViewType ), ViewType.StepLine3D ) );
				// Indexes default to the Line style as well.
				cmbIndexChartStyle.EditValue = Enum.ToObject( typeof( ViewType ), ViewType.Line ).ToString();
				// TS Time Unit Combobox
				comboBoxTsTimeUnit.Properties.Items.Clear();
				// Seven time units from Minute to Year are offered for the time axis.
				comboBoxTsTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Minute) );
				comboBoxTsTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Hour) );
				comboBoxTsTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Day) );
				comboBoxTsTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Week) );
				comboBoxTsTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Month) );
				comboBoxTsTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Quarter) );
				comboBoxTsTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Year) );
				// The tablespace time unit defaults to Day, set as a name string.
				comboBoxTsTimeUnit.EditValue = (DateTimeMeasureUnit.Day).ToString();
				// TB Time Unit Combobox
				comboBoxTbTimeUnit.Properties.Items.Clear();
				// Same seven units for the table chart, also defaulting to Day.
				comboBoxTbTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Minute) );
				comboBoxTbTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Hour) );
				comboBoxTbTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Day) );
				comboBoxTbTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Week) );
				comboBoxTbTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Month) );
				comboBoxTbTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Quarter) );
				comboBoxTbTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Year) );
				comboBoxTbTimeUnit.EditValue = (DateTimeMeasureUnit.Day).ToString();
				// IX Time Unit Combobox
				comboBoxIxTimeUnit.Properties.Items.Clear();
				// Same seven units for the index chart, also defaulting to Day.
				comboBoxIxTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Minute) );
				comboBoxIxTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Hour) );
				comboBoxIxTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Day) );
				comboBoxIxTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Week) );
				comboBoxIxTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Month) );
				comboBoxIxTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Quarter) );
				comboBoxIxTimeUnit.Properties.Items.Add( (DateTimeMeasureUnit.Year) );
				comboBoxIxTimeUnit.EditValue = (DateTimeMeasureUnit.Day).ToString();

				// The handler is detached while items are filled and the default is set, so
				// setting EditValue does not run it before the charts exist; it is attached again
				// once the default is in place.
				comboBoxTsMetric.SelectedValueChanged -= comboBoxTsMetric_SelectedValueChanged;
				comboBoxTsMetric.Properties.Items.Clear();
				// Metric items are stored as name strings, unlike the chart-style items, which are
				// enum values.
				comboBoxTsMetric.Properties.Items.Add( TsChartableMetric.Free.ToString() );
				comboBoxTsMetric.Properties.Items.Add( TsChartableMetric.PendingFree.ToString() );
				comboBoxTsMetric.Properties.Items.Add( TsChartableMetric.MaxTopPage.ToString() );
				comboBoxTsMetric.Properties.Items.Add( TsChartableMetric.TopPage.ToString() );
				comboBoxTsMetric.Properties.Items.Add( TsChartableMetric.Total.ToString() );
				comboBoxTsMetric.Properties.Items.Add( TsChartableMetric.Usable.ToString() );
				comboBoxTsMetric.Properties.Items.Add( TsChartableMetric.Used.ToString() );
				// Used is the default tablespace metric.
				comboBoxTsMetric.EditValue = TsChartableMetric.Used.ToString();
				comboBoxTsMetric.SelectedValueChanged += comboBoxTsMetric_SelectedValueChanged;

				// Detached for the same reason as the tablespace metric handler; thirteen table
				// metrics follow.
				comboBoxTbMetric.SelectedValueChanged -= comboBoxTbMetric_SelectedValueChanged;
				comboBoxTbMetric.Properties.Items.Add( TbChartableMetric.Logical.ToString() );
				comboBoxTbMetric.Properties.Items.Add( TbChartableMetric.Physical.ToString() );
				comboBoxTbMetric.Properties.Items.Add( TbChartableMetric.IndexLogical.ToString() );
				comboBoxTbMetric.Properties.Items.Add( TbChartableMetric.IndexPhysical.ToString() );
				comboBoxTbMetric.Properties.Items.Add( TbChartableMetric.LongLogical.ToString() );
				comboBoxTbMetric.Properties.Items.Add( TbChartableMetric.LongPhysical.ToString() );
				comboBoxTbMetric.Properties.Items.Add( TbChartableMetric.LobLogical.ToString() );
				comboBoxTbMetric.Properties.Items.Add( TbChartableMetric.LobPhysical.ToString() );
				comboBoxTbMetric.Properties.Items.Add( TbChartableMetric.XmlLogical.ToString() );
				comboBoxTbMetric.Properties.Items.Add( TbChartableMetric.XmlPhysical.ToString() );
				comboBoxTbMetric.Properties.Items.Add( TbChartableMetric.Dictionary.ToString() );
				comboBoxTbMetric.Properties.Items.Add( TbChartableMetric.Reclaimable.ToString() );
				comboBoxTbMetric.Properties.Items.Add( TbChartableMetric.XmlDictionary.ToString() );
				// Logical is the default table metric.
				comboBoxTbMetric.EditValue = TbChartableMetric.Logical.ToString();
				comboBoxTbMetric.SelectedValueChanged += comboBoxTbMetric_SelectedValueChanged;

				// Only three metrics are offered for indexes; the handler is detached while they
				// are added, for the same reason as above.
				comboBoxIxMetric.SelectedValueChanged -= comboBoxIxMetric_SelectedValueChanged;
				comboBoxIxMetric.Properties.Items.Add( IxChartableMetric.Logical.ToString() );
				comboBoxIxMetric.Properties.Items.Add( IxChartableMetric.Physical.ToString() );
				comboBoxIxMetric.Properties.Items.Add( IxChartableMetric.Reclaimable.ToString() );
				// Logical is the default index metric.
				comboBoxIxMetric.EditValue = IxChartableMetric.Logical.ToString();
				comboBoxIxMetric.SelectedValueChanged += comboBoxIxMetric_SelectedValueChanged;

				// The formatter converts sizes for display in the unit chosen in the settings.
				m_formatter = new SpaceAdminUnitFormatter();

				// DB2Settings.Instance is a shared singleton; the LUW Space Admin section supplies
				// the unit.
				SpaceAdminSettingsLUW spaceAdminSettings = DB2Settings.Instance.LUWSettings.SpaceAdminSettings;

				// Set before the charts are created below.
				m_formatter.Unit = spaceAdminSettings.Unit;

				// Settings are applied and the grids adjusted before the three charts are created,
				// so the charts are built with the chosen unit already on the formatter.
				UpdateUIbySettings();
				AdjustAllGrids( this );
				CreateTSGrowthChart();
				CreateTableChart();
				CreateIndexChart();

				// Registers this control, which implements ISettingsEventSink, with the
				// NotificationManager.
				NotificationManager.AddSubscriber( this );
				// Help requests from this control open topic "178" in the TS90.chm help file.
				helpTopicProvider.SetHelpFile( this, "TS90.chm" );
				helpTopicProvider.SetHelpTopic( this, "178" );

				// TableSpaceAdmin Table Viewer Predictor
				this.dateEditorTB = new DevExpress.XtraEditors.DateEdit();
				// The table date editor is created in code, starts at the current local time, is
				// sized 87 by 19 and is placed in the prediction-limit panel.
				this.dateEditorTB.DateTime = DateTime.Now;
				this.dateEditorTB.Size = new Size( 87, 19 );
				// The handler is attached before the editor is disabled, so it is ready once other
				// code enables the editor.
				this.dateEditorTB.DateTimeChanged += this.dateEditorTB_DateTimeChanged;
				// Added to the same panel that holds the megabyte text box.
				this.panelTBPredictionLimit.Controls.Add( this.dateEditorTB );
				this.dateEditorTB.Enabled = false;
				// The megabyte text box and its unit label are hidden, so the date editor is the
				// visible input for the table prediction limit.
				this.txtTBPredictionLimit.Visible = false;
				this.txtTBPredictionLimit.Enabled = false;
				this.lblTBMB.Visible = false;

				// TableSpaceAdmin Index Viewer Predictor
				this.dateEditorIX = new DevExpress.XtraEditors.DateEdit();
				// The index date editor follows the same steps as the table one: current time, 87
				// by 19, placed in the index panel.
				this.dateEditorIX.DateTime = DateTime.Now;
				this.dateEditorIX.Size = new Size( 87, 19 );
				// Attached while the editor is still enabled; the editor is disabled just below.
				this.dateEditorIX.DateTimeChanged += this.dateEditorIX_DateTimeChanged;
				// Shares the index panel with the megabyte text box.
				this.panelIXPredictionLimit.Controls.Add( this.dateEditorIX );
				this.dateEditorIX.Enabled = false;
				// The index megabyte text box and its label are hidden, leaving the date editor as
				// the visible input.
				this.txtIXPredictionLimit.Visible = false;
				this.txtIXPredictionLimit.Enabled = false;
				this.lblIXMB.Visible = false;

				// TableSpaceAdmin Tablespace Viewer Predictor
				this.txtTSPredictionLimit.Enabled = false;
				// Every prediction-limit input starts disabled; nothing in this constructor
				// enables them again.
				this.cmbTSPredictionLimit.Enabled = false;
				// TableSpaceAdmin Table Viewer Predictor
				this.cmbTBPredictionLimit.Enabled = false;
				// TableSpaceAdmin Index Viewer Predictor
				this.cmbIXPredictionLimit.Enabled = false;
				// The table limit text box is disabled here as well, on top of being hidden above.
				this.txtTBPredictionLimit.Enabled = false;
				// TableSpaceAdmin Index Viewer Predictor
				this.txtIXPredictionLimit.Enabled = false;

				// Subscribed last, after the charts exist, so range changes during setup do not
				// reach the handler.
				rangeControlUsedData.RangeChanged += rangeControlUsedData_RangeChanged;
			}

		}
	}
	#endregion

}
