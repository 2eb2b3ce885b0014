/*
 * Validates a DataVisualizationActivity that has a parent, starting from the base validator's
 * errors. Which checks run depends on the EmbedSql flag of the default description activity. With
 * the flag set, the document XML must be present. Without it, the path is checked, and when the
 * file exists it is parsed so that its query can be checked against the connection type for
 * undefined bind variables. The output file name, its extension and the suffix are then checked,
 * and the collection is stored on the activity as well as returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using System.Workflow.ComponentModel.Compiler;
using System.Xml;

using Quest.Toad.Automation;
using Quest.Toad.Util;

namespace Quest.Toad.Workflow.Activities
{
    /// <summary>
    /// Validation for Data Visualization Activity child activity.
    /// </summary>
    public sealed class DataVisualizationActivityValidator : ActivityValidator
    {
        /// <summary>
        /// Validate Data Visualization activity
        /// </summary>
        /// <param name="manager">Validation manager</param>
        /// <param name="obj">Activity to be validated</param>
        /// <returns>Validation error collection</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection errors = base.Validate(manager, obj);
            DataVisualizationActivity activity = obj as DataVisualizationActivity;
            if (activity == null || activity.Parent == null)
            {
                // A non-matching object or an activity with no parent gets only the base errors,
                // and activity.Errors is not set.
                return errors;
            }

            // pi holds the VisualizationDocument property, and its Name becomes the PropertyName
            // of the document errors. It is reassigned to ResultFileName further down.
            PropertyInfo pi = activity.GetType().GetProperty("VisualizationDocument");
            string errString, suffix;

            if (BindVariableCheck.GetDefaultDescriptionActivity(activity).EmbedSql)
            {
                if (string.IsNullOrEmpty(activity.VisualizationDocumentXml))
                {
                    // Every ValidationError here passes false for isWarning, so each entry counts
                    // as an error, not a warning.
                    errors.Add(new ValidationError(Global.GetString("Visualization document is not embedded"), 100, false, "VisualizationDocument"));
                }

                if (!string.IsNullOrEmpty(activity.VisualizationDocument))
                {
                    List<string> result;
                    // A non-empty result produces the expression-binding error instead of the
                    // path-character check. The character check therefore only ever runs on the
                    // substituted string.
                    string vars = BindVariableCheck.SubstituteVars(activity, activity.VisualizationDocument, out result);
                    if (result.Count > 0)
                    {
                        errors.Add(new ValidationError(BindVariableCheck.ExprBindWarningString(result), 250, false, pi.Name));
                    }
                    else if (!BindVariableCheck.ContainsInvalidPathChars(pi, vars, out errString))
                    {
                        // An error is added when ContainsInvalidPathChars returns false, using the
                        // message it wrote to errString.
                        errors.Add(new ValidationError(errString, 270, false, pi.Name));
                    }
                }
            }
            else
            {
                if (string.IsNullOrEmpty(activity.VisualizationDocument))
                {
                    errors.Add(new ValidationError(Global.GetString("You have not selected visualization document"), 100, false, "VisualizationDocument"));
                }
                else
                {
                    // A non-empty string means the relative path could not be calculated. The
                    // checks below still run after it.
                    errString = BindVariableCheck.CannotCalculateRelativePath(activity, pi);
                    if (!string.IsNullOrEmpty(errString))
                    {
                        errors.Add(new ValidationError(errString, 150, false, pi.Name));
                    }
                    List<string> result;
                    string vars = BindVariableCheck.SubstituteVars(activity, activity.VisualizationDocument, out result);
                    if (result.Count > 0)
                    {
                        errors.Add(new ValidationError(BindVariableCheck.ExprBindWarningString(result), 250, false, pi.Name));
                    }
                    else if (!BindVariableCheck.ContainsInvalidPathChars(pi, vars, out errString))
                    {
                        errors.Add(new ValidationError(errString, 270, false, pi.Name));
                    }

                    // The document is only parsed when the resolved path exists. A missing file
                    // gets no error of its own here.
                    string path = Path.GetFullPath(activity.VisualizationDocument);
                    if (File.Exists(path))
                    {
                        string query, ct;
                        XmlDocument doc = new XmlDocument();
                        // A null XmlResolver stops the load from fetching external DTDs or
                        // entities that the document references.
                        doc.XmlResolver = null;
                        try
                        {
                            doc.Load(activity.VisualizationDocument);
                        }
                        catch (XmlException ex)
                        {
                            errors.Add(new ValidationError(ex.Message, 200, false, pi.Name));
                            // An empty document replaces the failed one so the lookups below find
                            // nothing. Because its DocumentElement is null, the "contains no
                            // query" error is not added on top of the parse error.
                            doc = new XmlDocument();
                        }
                        XmlNode queryNode = doc.SelectSingleNode("//query");
                        if (queryNode == null && doc.DocumentElement != null)
                        {
                            errors.Add(new ValidationError(Global.GetString("Visualization document contains no query"), 200, false, pi.Name));
                        }
                        query = queryNode == null ? null : queryNode.InnerText;
                        // An empty query element points to its text elsewhere. For example, href
                        // "#q1" loses the '#' to become "q1", and the text is read from the
                        // element whose id attribute is "q1".
                        if (string.IsNullOrEmpty(query) && queryNode != null) // get inner resource
                        {
                            string value = queryNode.Attributes.GetNamedItem("href").Value;
                            if (value.StartsWith("#"))
                            {
                                value = value.Substring(1);
                            }
                            query = doc.SelectSingleNode("//*[@id = '" + value + "']").InnerText;
                        }

                        // connectionType is resolved the same way as the query. When the element
                        // is absent, ct stays null and the undefined-variable check below is
                        // skipped.
                        if (doc.SelectSingleNode("//connectionType") != null)
                        {
                            ct = doc.SelectSingleNode("//connectionType").InnerText;
                            if (string.IsNullOrEmpty(ct))
                            { // get inner resource
                                string value = doc.SelectSingleNode("//connectionType").Attributes.GetNamedItem("href").Value;
                                if (value.StartsWith("#"))
                                {
                                    value = value.Substring(1);
                                }
                                ct = doc.SelectSingleNode("//*[@id = '" + value + "']").InnerText;
                            }
                        }
                        else
                        {
                            ct = null;
                        }

                        // The check needs both a non-empty query and a connection type; the
                        // connection type itself may be empty.
                        if (!string.IsNullOrEmpty(query) && ct != null)
                        {
                            string sql = BindVariableCheck.GetSql(query, query);
                            // result is reused here for the variables that
                            // CheckForTotalUndefinedVars reports, and each one goes into a single
                            // error message.
                            result = BindVariableCheck.CheckForTotalUndefinedVars(activity, sql, ct);
                            if (result.Count > 0)
                            {
                                errors.Add(new ValidationError(BindVariableCheck.BindWarningString(result), 300, false, pi.Name));
                            }
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(activity.ResultFileName))
            {
                errors.Add(new ValidationError(Global.GetString("You have not entered an output file name"), 400, false, "ResultFileName"));
            }
            else
            {
                pi = activity.GetType().GetProperty("ResultFileName");
                errString = BindVariableCheck.CannotCalculateRelativePath(activity, pi);
                if (!string.IsNullOrEmpty(errString))
                {
                    errors.Add(new ValidationError(errString, 450, false, pi.Name));
                }
                // GetExtension keeps the leading dot and returns "" when there is no extension.
                // For example, "out.PDF" gives ".PDF" and "out" gives "".
                string resultExtension = Path.GetExtension(activity.ResultFileName);
                // Each Compare ignores case, so ".PDF" matches ".pdf". Any extension not in the
                // list, including "", adds the unsupported-format error.
                if (string.Compare(resultExtension, ".pdf", true) != 0
                && string.Compare(resultExtension, ".html", true) != 0 && string.Compare(resultExtension, ".htm", true) != 0
                && string.Compare(resultExtension, ".bmp", true) != 0 && string.Compare(resultExtension, ".emf", true) != 0 && string.Compare(resultExtension, ".exif", true) != 0 && string.Compare(resultExtension, ".gif", true) != 0 && string.Compare(resultExtension, ".jpeg", true) != 0 && string.Compare(resultExtension, ".jpg", true) != 0 && string.Compare(resultExtension, ".png", true) != 0 && string.Compare(resultExtension, ".tiff", true) != 0 && string.Compare(resultExtension, ".tif", true) != 0 && string.Compare(resultExtension, ".wmf", true) != 0
                && string.Compare(resultExtension, ".rtf", true) != 0
                && string.Compare(resultExtension, ".xls", true) != 0 && string.Compare(resultExtension, ".xlsx", true) != 0
                && string.Compare(resultExtension, ".mht", true) != 0)
                {
                    errors.Add(new ValidationError(Global.GetString("Unsupported output format. Supported formats: .pdf, .html, .htm, .bmp, .emf, .exif, .gif, .jpeg, .jpg, .png, .tiff, .tif, .wmf, .xls, .xlsx, .rtf, .mht"), 500, false, pi.Name));
                }

                List<string> result;
                // The same substitution check as for the document runs here, with its own error
                // numbers.
                string vars = BindVariableCheck.SubstituteVars(activity, activity.ResultFileName, out result);
                if (result.Count > 0)
                {
                    errors.Add(new ValidationError(BindVariableCheck.ExprBindWarningString(result), 550, false, pi.Name));
                }
                else if (!BindVariableCheck.ContainsInvalidPathChars(pi, vars, out errString))
                {
                    errors.Add(new ValidationError(errString, 570, false, pi.Name));
                }
            }

            // The suffix is copied into a local because it is passed by ref. Whatever
            // SubstituteVarsAndValidate writes back goes to the local, not to activity.Suffix.
            suffix = activity.Suffix;
            if (!string.IsNullOrEmpty(activity.Suffix) && !BindVariableCheck.SubstituteVarsAndValidate(activity, ref suffix, out errString))
            {
                errors.Add(new ValidationError(errString, 600, false, "Suffix"));
            }

            // The collection is stored on the activity in addition to being returned.
            activity.Errors = errors;
            return errors;
        }
    } // class
} // namespace
