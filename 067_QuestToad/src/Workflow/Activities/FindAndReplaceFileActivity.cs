/*
 * Keeps find-and-replace jobs in a collection created on first use. SetDescriptions exposes the
 * same jobs as an array, which can be read and written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>Finds and replaces text in files.</summary>
	public class FindAndReplaceFileActivity : BaseActivity
	{
		/// <summary>
		/// Created on first access with this activity as its owner.
		/// </summary>
		private FindAndReplaceDescriptionCollection descriptions;

		[Browsable(false)]

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

		public FindAndReplaceDescriptionCollection Descriptions { get { return descriptions ?? (descriptions = new FindAndReplaceDescriptionCollection(this)); } }

		/// <summary>The jobs as an array (for the property grid and the markup).</summary>

		public FindAndReplaceDescription[] SetDescriptions

		{

		// Returns a new array each time, so changing the array does not change the collection,
		// though its elements are the same objects.
		get { FindAndReplaceDescription[] a = new FindAndReplaceDescription[Descriptions.Count]; Descriptions.CopyTo(a, 0); return a; }

		// Replaces all jobs. Null leaves the collection empty.
		set { Descriptions.Clear(); if (value != null) foreach (FindAndReplaceDescription d in value) Descriptions.Add(d); }

		}

	}
}
