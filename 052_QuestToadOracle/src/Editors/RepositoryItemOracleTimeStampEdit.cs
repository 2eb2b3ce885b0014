/*
 * Defines the repository item behind OracleTimeStampEdit. It registers the editor name with
 * DevExpress once. By default it sets a regex mask for month/day/year hour:minute:second AM/PM
 * input, with a two- or four-digit year. When values are parsed, it turns strings into
 * OracleTimeStamp.
 */
using System;
using System.Windows.Forms;

using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Drawing;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Editors
{
    public class RepositoryItemOracleTimeStampEdit : RepositoryItemTextEdit
    {
        protected const string OracleTimeStampDefaultEditMask = @"(0?[1-9]|1[012])/([012]?[1-9]|[123]0|31)/([123][0-9])?[0-9][0-9]\s(0?[1-9]|1[012]):[0-5]\d:[0-5]\d\s(AM|PM|am|pm)";
        protected internal const string EditorName = "OracleTimeStampEdit";
        /// <summary>
        /// The Contains check makes repeated calls harmless. This class and OracleTimeStampEdit
        /// both call Register from their static constructors.
        /// </summary>
        protected internal static void Register()
        {
            if (!EditorRegistrationInfo.Default.Editors.Contains(EditorName))
                EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EditorName, typeof(OracleTimeStampEdit),
                    typeof(RepositoryItemOracleTimeStampEdit), typeof(TextEditViewInfo), new TextEditPainter(), true, EditImageIndexes.TextEdit, typeof(DevExpress.Accessibility.TextEditAccessible)));
        }
        static RepositoryItemOracleTimeStampEdit()
        {
            Register();
        }
        public RepositoryItemOracleTimeStampEdit()
        {
            Init(OracleTimeStampDefaultEditMask, MaskType.RegEx);
        }
        /// <summary>
        /// A null or empty editMask leaves the mask untouched. With RegEx the mask is not used as
        /// the display format. Any other maskType, DateTime for example, is stored as Simple.
        /// </summary>
        public void Init(string editMask, DevExpress.XtraEditors.Mask.MaskType maskType)
        {
            if (!string.IsNullOrEmpty(editMask))
            {
                Mask.EditMask = editMask;
                if (maskType == DevExpress.XtraEditors.Mask.MaskType.RegEx)
                {
                    Mask.UseMaskAsDisplayFormat = false;
                    Mask.MaskType = MaskType.RegEx;
                }
                else
                    Mask.MaskType = MaskType.Simple;
            }
        }
        public override string EditorTypeName { get { return EditorName; } }
        protected override ConvertEditValueEventArgs DoParseEditValue(object val)
        {
            try
            {
                // Strings are parsed. If Parse throws, the exception is swallowed and the original
                // string is kept, unlike ExtractParsedValue in OracleTimeStampEdit, which falls
                // back to OracleTimeStamp.Null. Values that are not strings pass through
                // unchanged.
                if (val is string)
                {
                    val = OracleTimeStamp.Parse((string)val);
                }
            }
            catch
            {
            }
            return new ConvertEditValueEventArgs(val);
        }
    }
}
