/*
 * Checks a CopyFileActivity's source, destination name, destination folder and suffix. Each
 * problem is added as a non-warning error, tagged with its own code and the name of the property
 * it concerns. The collection is also stored on the activity's Errors property.
 */
using Quest.Toad.Automation;
using Quest.Toad.Util;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

namespace Quest.Toad.Workflow.Activities
{
	public sealed class CopyFileActivityValidator : ActivityValidator
	{
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			ValidationErrorCollection errors = base.Validate(manager, obj);
			CopyFileActivity copyFileActivity = obj as CopyFileActivity;
			// An activity with no parent gets only the base validation, and its Errors property is
			// not updated.
			if (copyFileActivity != null && copyFileActivity.Parent != null)
			{
				if (string.IsNullOrEmpty(copyFileActivity.SourceFileName))
				{
					errors.Add(new ValidationError(Global.GetString("Source file is not specified"), 100, false, "SourceFileName"));
				}
				else
				{
					// A non-empty result here is the message to report, meaning the relative
					// source path could not be worked out.
					string propertyValueIfCantFixErrors = BindVariableCheck.CannotCalculateRelativePath(copyFileActivity,
								copyFileActivity.GetType().GetProperty("SourceFileName"));

					if (!string.IsNullOrEmpty(propertyValueIfCantFixErrors))
					{
						errors.Add(new ValidationError(propertyValueIfCantFixErrors, 150, false, "SourceFileName"));
					}

					List<string> exprbind;
					string filePath = BindVariableCheck.SubstituteVars(copyFileActivity, copyFileActivity.SourceFileName, out exprbind);

					// When the source still holds bind expressions, their message is added and the
					// invalid-character check is skipped.
					if (exprbind.Count != 0)
					{
						errors.Add(new ValidationError(BindVariableCheck.ExprBindWarningString(exprbind), 200, false, "SourceFileName"));
					}
					else if (!BindVariableCheck.ContainsInvalidPathChars(copyFileActivity.GetType().GetProperty("SourceFileName"), filePath, out propertyValueIfCantFixErrors))
					{
						errors.Add(new ValidationError(propertyValueIfCantFixErrors, 250, false, "SourceFileName"));
					}
				}
				// The destination name is optional. When set, it is checked only for bind
				// expressions.
				if (!string.IsNullOrEmpty(copyFileActivity.DestinationFileName))
				{
					List<string> exprbind;
					BindVariableCheck.SubstituteVars(copyFileActivity, copyFileActivity.DestinationFileName, out exprbind);
					if (exprbind.Count != 0)
					{
						errors.Add(new ValidationError(BindVariableCheck.ExprBindWarningString(exprbind), 300, false, "DestinationFileName"));
					}
				}
				if (string.IsNullOrEmpty(copyFileActivity.DestinationFolder))
				{
					errors.Add(new ValidationError(Global.GetString("Destination folder is not specified"), 400, false, "DestinationFolder"));
				}
				else
				{
					string propertyValueIfCantFixErrors = BindVariableCheck.CannotCalculateRelativePath(copyFileActivity,
					copyFileActivity.GetType().GetProperty("DestinationFolder"));

					if (!string.IsNullOrEmpty(propertyValueIfCantFixErrors))
					{
						errors.Add(new ValidationError(propertyValueIfCantFixErrors, 450, false, "DestinationFolder"));
					}

					List<string> exprbind;
					BindVariableCheck.SubstituteVars(copyFileActivity, copyFileActivity.DestinationFolder, out exprbind);
					if (exprbind.Count != 0)
					{
						errors.Add(new ValidationError(BindVariableCheck.ExprBindWarningString(exprbind), 500, false, "DestinationFolder"));
					}
				}
				string tmpSuffix = copyFileActivity.Suffix;
				string invalidVarName;
				// The suffix is validated on a local copy, so substitution never changes the
				// property itself. An empty suffix is not checked.
				if (!string.IsNullOrEmpty(copyFileActivity.Suffix) && !BindVariableCheck.SubstituteVarsAndValidate(copyFileActivity, ref tmpSuffix, out invalidVarName))
				{
					errors.Add(new ValidationError(invalidVarName, 600, false, "Suffix"));
				}
				// The collection is stored even when it is empty, which replaces any earlier
				// errors.
				copyFileActivity.Errors = errors;
			}
			return errors;
		}
	}
}
