/*
 * Groups an activity's publishing settings into one object that the property grid shows as an
 * expandable entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>Where an activity publishes to.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ActivityPublishSettings
	{
		/// <summary>
		/// Every instance creates its own settings object, so the value is non-null unless
		/// something assigns null to it.
		/// </summary>
		public Quest.Toad.Publishing.PublishingSettings PublishingSettings { get; set; } = new Quest.Toad.Publishing.PublishingSettings();

	}
}
