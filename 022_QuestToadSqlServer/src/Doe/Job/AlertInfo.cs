/*
 * Holds one alert row for display: name, enabled flag, type, the action under way and whether it
 * is not yet bound to a job. Only Enabled and Type can change after construction, and EnabledText
 * returns what Global.GetString gives for the key Yes or No.
 */
using Quest.Toad.SqlServer.Doe.Common;
using Quest.Toad.Util;
using System;

namespace Quest.Toad.SqlServer.Doe.Job
{
	internal sealed class AlertInfo
	{
		private string name;
		private bool enabled;
		private string type;
		private Enums.EnumActionType action;
		private bool notBindToJob;

		/// <summary>
		/// The last argument is stored as notBindToJob and read back through NotBindToJob.
		/// </summary>
		public AlertInfo(Enums.EnumActionType action, string name, bool enabled, string type, bool notBindToJobYet)
		{
			this.name = name;
			this.enabled = enabled;
			this.type = type;

			this.action = action;
			this.notBindToJob = notBindToJobYet;
		}

		public string Name
		{
			get { return name; }
		}
		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public string EnabledText
		{
			get
			{
				if (enabled)
				{
					return Global.GetString("Yes");
				}

				return Global.GetString("No");
			}
		}
		public string Type
		{
			get { return type; }
			set { type = value; }
		}

		public Enums.EnumActionType Action
		{
			get { return action; }
		}

		public bool NotBindToJob
		{
			get { return notBindToJob; }
		}
	}
}
