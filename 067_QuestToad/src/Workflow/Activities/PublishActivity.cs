/*
 * Keeps the publish settings in a property that starts as a new ActivityPublishSettings and is
 * serialized by content, so its inner values are saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>Publishes a file to the hub.</summary>
	public class PublishActivity : BaseActivity
	{
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]

		public ActivityPublishSettings Settings { get; set; } = new ActivityPublishSettings();

	}
}
