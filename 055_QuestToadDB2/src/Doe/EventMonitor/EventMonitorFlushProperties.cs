using System;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Common.PropGrid;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.EventMonitor
{
	/// <summary>
	/// Properties for flushing an event monitor.
	/// </summary>
	public sealed class EventMonitorFlushProperties : BaseObjectProperties
	{
		#region Fields (2) 

		private const string general = " General";
		/// <summary>
		/// Defaults to No, so the generated statement flushes the whole monitor unless the user
		/// opts in to the buffer-only form.
		/// </summary>
		private YesNoEnum buffer = YesNoEnum.No;

		#endregion Fields 

		#region Constructors (2) 

		/// <summary>
		/// Initializes a new instance of the <see cref="EventMonitorFlushProperties"/> class.
		/// </summary>
		/// <param name="connection">The connection.</param>
		public EventMonitorFlushProperties(IConnection connection)
		{
			Connection = connection;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EventMonitorFlushProperties"/> class.
		/// </summary>
		public EventMonitorFlushProperties()
		{
		}

		#endregion Constructors 

		#region Properties (1) 

		/// <summary>
		/// The category string starts with a space, and the grid's categorized sort will therefore
		/// tend to place this group ahead of categories that begin with a letter.
		/// </summary>
		[GlobalizedName("Buffer only"), GlobalizedCategory(general), PropertyOrder(1)]
		public YesNoEnum Buffer
		{
			get { return buffer; }
			set { buffer = value; }
		}
		#endregion Properties 
	}
}
