/*
 * Provides a DevExpress text editor for Devart OracleTimeStamp values. It turns typed text into an
 * OracleTimeStamp. Whenever a timestamp is assigned, it switches the regex input mask between a
 * plain layout and a time-zone layout. Registration happens through
 * RepositoryItemOracleTimeStampEdit, which both classes trigger from their static constructors.
 */
using System.Windows.Forms;
using System.ComponentModel;

using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Mask;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Editors
{
    [ToolboxItem(false)]
    public class OracleTimeStampEdit : TextEdit
    {
        /// <summary>
        /// Runs before the type is first used, so the editor name is registered even if the
        /// repository item class has not been touched yet.
        /// </summary>
        static OracleTimeStampEdit()
        {
            RepositoryItemOracleTimeStampEdit.Register();
        }
        protected override object ExtractParsedValue(ConvertEditValueEventArgs e) 
        {
            // The checks run in order. A value already handled upstream is returned unchanged, and
            // an existing OracleTimeStamp passes through. Text is parsed. Anything else, null
            // included, becomes OracleTimeStamp.Null.
            if (e.Handled) return e.Value;
            if (e.Value is OracleTimeStamp) return e.Value;
            if (e.Value is string)
            {
                try
                {
                    return OracleTimeStamp.Parse((string)e.Value);
                }
                catch
                {
                    // Text that Parse rejects also yields OracleTimeStamp.Null instead of an
                    // exception.
                    return OracleTimeStamp.Null;
                }
            }
            return OracleTimeStamp.Null;
        }
		public override object EditValue			
		{
			get
			{
				return base.EditValue;
			}
			set
			{
				base.EditValue = value;
                // Values that are not timestamps leave the current mask in place. The TimeStampTZ
                // mask adds a signed offset such as +05:45 or -14:00, with minutes limited to 00,
                // 30 or 45.
                if (EditValue is OracleTimeStamp)
                {
                    if (((OracleTimeStamp)EditValue).TimeStampType == OracleDbType.TimeStampTZ)
                        base.MaskBox.Mask.EditMask = @"(0?[1-9]|1[012])/([012]?[1-9]|[123]0|31)/([123][0-9])?[0-9][0-9]\s(0?[1-9]|1[012]):[0-5]\d:[0-5]\d\s(AM|PM|am|pm)\s([-+]((0[0-9]|1[0-3]):([03]0|45)|14:00))";
                    else
                        base.MaskBox.Mask.EditMask = @"(0?[1-9]|1[012])/([012]?[1-9]|[123]0|31)/([123][0-9])?[0-9][0-9]\s(0?[1-9]|1[012]):[0-5]\d:[0-5]\d\s(AM|PM|am|pm)";
                    // Overrides the repository default of false, so once a timestamp is set the
                    // text displays in the mask layout.
                    base.MaskBox.Mask.UseMaskAsDisplayFormat = true;
                }
			}
		}

        public OracleTimeStampEdit()
            : base()
        {
            this.Cursor = Cursors.IBeam;
        }

        public override string EditorTypeName { get { return "OracleTimeStampEdit"; } }
    }
}
