/*
 * Cancel options for a thread, edited in a property grid. The two-flag constructor records whether
 * a token and an LUW ID are available, and PropertyFilter uses them to decide whether CancelDDF is
 * shown.
 */
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Trl.DropObjects
{
	public sealed class ThreadCancelOption : GlobalizedObject
	{
		/// <summary>
		/// Both flags stay false, so PropertyFilter hides CancelDDF without changing its value.
		/// </summary>
		public ThreadCancelOption()
		{}
		private readonly bool tokenAvailable;
		private readonly bool luwidAvailable;

		public ThreadCancelOption(bool tokenAvailable, bool luwidAvailable)
		{
			this.luwidAvailable = luwidAvailable;
			this.tokenAvailable = tokenAvailable;
		}

		[GlobalizedCategory("Cancel Options"), GlobalizedName("Dump"),
		 GlobalizedDescription("Provide a diagnostic dump")]
		public bool Dump { get; set; }

		[GlobalizedCategory("Cancel Options"), GlobalizedName("No Backout"),
		 GlobalizedDescription("Do not back out data during transaction rollback")]
		public bool NoBackout { get; set; }

		private bool cancelDDF;
		[GlobalizedCategory("Cancel Options"), GlobalizedName("Cancel All DDF LUW Threads"), GlobalizedDescription("Do not back out data during transaction rollback")]
		public bool CancelDDF
		{
			get
			{
				return cancelDDF;
			}
			set
			{
				cancelDDF = value;
			}
		}

		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			if (property.Name == "CancelDDF")
			{
				if (!luwidAvailable)
				{
					return false;// Toad will not show the option
				}
				else if (!tokenAvailable)
				{
					// With an LUW ID but no token, the option is forced on and hidden. For
					// example, (token false, luwid true) yields CancelDDF true. It is shown only
					// when both are available, and the value changes only when the filter runs.
					cancelDDF = true;
					return false;// Toad will not show the option
				}
			}
			return true;
		}

	}
}
