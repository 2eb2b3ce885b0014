/*
 * Represents one time range as a node whose name is fixed at construction and whose only child tab
 * is the source tab.
 */
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.ASE.TimeRange;
namespace Quest.Toad.SAP.Trl.ASE.TimeRange
{
	public sealed class TimeRangeTrl : ObjectTrl
	{
		private readonly string _timeRangeName;

		/// <summary>
		/// The range name and loginData are both passed to TrlStrings.CreateNewStringTrl to build
		/// the base trl.
		/// </summary>
		public TimeRangeTrl(IConnection conn, string timeRangeName, object loginData)
            : base(TrlStrings.CreateNewStringTrl(typeof(TimeRangeTrl), timeRangeName, null, null, loginData, conn), conn)
		{
			_timeRangeName = timeRangeName;
		}

		public string TimeRangeName
		{
			get { return _timeRangeName; }
		}

		public override string Description
		{
			get { return this.Name; }
		}

		public override string Name
		{
			get { return TimeRangeName; }
			// Assignments are ignored, so Name always returns the name given to the constructor.
			set {/*Cannot change*/}
		}

		public override bool InSchema
		{
			get { return false; }
		}

		public override string ParentDescription
		{
			get { return null; }
		}

		public override string SubFolder
		{
			get { return null; }
		}

		public override TrlCollection GetTrls()
		{
			TrlCollection ret = new TrlCollection();
			// Only the source tab is offered; a time range has no properties or dependency tab
			// here.
			ret.Add(Toad.SAP.Trl.ASE.Tabs.SourceTab.CreateTrl(this, this.Connection));
			return ret;
		}

		public override int ImageIndex
		{
			get { return 759; }
		}

		public override int SelectedImageIndex
		{
			get { return this.ImageIndex; }
		}

		public override int StateImageIndex
		{
			get { return -1; }
		}
	}
}
