/*
 * Subclasses CallExternalMethodActivity without adding behaviour, so that workflow validation of
 * this activity runs through CallExternalMethodActivityValidatorAdv, named in its
 * ActivityValidator attribute.
 */
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Security.Permissions;
using System.ComponentModel.Design.Serialization;
using System.Workflow.Runtime;
using System.Workflow.ComponentModel.Design;

using DorleRia.General.Sys;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Common.Validators;
using Quest.Toad.Common.Workflows;

namespace Quest.Toad.Common.Activities
{
	[ActivityValidator(typeof(CallExternalMethodActivityValidatorAdv))]
	public class CallExternalMethodAdvActivity : CallExternalMethodActivity
	{
		public CallExternalMethodAdvActivity()
		{
		}
	}
}
