/*
 * Holds the static data shared by every database wizard instance: help targets for create and
 * drop, the permissions column set, localized validation and menu texts, image combo items for
 * grant state and grantee kind, and the kinds of action the wizard can take. The readonly members
 * are built once, when the type is initialized.
 */
using ActiproSoftware.SyntaxEditor.WinForms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.FastData;
using Quest.Toad.Data;
using Quest.Toad.Editor;
using Quest.Toad.Grid;
using Quest.Toad.Gui;
using Quest.Toad.Model;
using Quest.Toad.Properties;
using Quest.Toad.Util;
using System.Data;
using System.Text;
using System.Windows.Forms;

using db2DB = Quest.Toad.DB2.DB;
using ToadGlobalString = Quest.Toad.DB2.Common.GlobalString;

namespace Quest.Toad.DB2.Wizards.DatabaseLUW
{
    public sealed partial class DatabaseWizard : BaseDialogForm
    {
        static string CreateDBHelp = "13";
        /// <summary>
        /// The drop help is a relative page path with escaped backslashes, while the create help is
        /// a short identifier string.
        /// </summary>
        static string DropDBHelp = "Databases\\Drop_DB2_LUW_Database.htm";

        /// <summary>
        /// Twelve columns, kept in the listed order: the grantee and its kind first, then one per
        /// database authority.
        /// </summary>
        static readonly FastColumn[] permissionsColumns = new FastColumn[]
	        {
		        new FastColumn("GRANTEE"),
		        new FastColumn("TYPE"),
		        new FastColumn("DBADM"),
		        new FastColumn("SECADM"),
		        new FastColumn("BINDADD"),
		        new FastColumn("CONNECT"),
		        new FastColumn("CREATETAB"),
		        new FastColumn("CREATE_EXTERNAL_ROUTINE"),
		        new FastColumn("CREATE_NOT_FENCED_ROUTINE"),
		        new FastColumn("IMPLICIT_SCHEMA"),
		        new FastColumn("LOAD"),
		        new FastColumn("QUIESCE_CONNECT"),
		    };

        /// <summary>
        /// Each text is looked up through Global.GetString once, at type initialization, and the
        /// field keeps that result afterwards.
        /// </summary>
        static readonly string extentMsg = Global.GetString("Invalid extent size specified. Valid range is 2-256");
        static readonly string prefetchMsg = Global.GetString("Invalid prefetch size specified.");
        static readonly string containerMsg = Global.GetString("Please specify at least one container.");
        static readonly string locMsg = Global.GetString("Required container location missing.");
        static readonly string locLengthMsg = Global.GetString("Container location exceeds the maximum length of 240 characters.");
        static readonly string sizeMsg = Global.GetString("Required container size missing.");
        static readonly string grantSelected = Global.GetString("Grant for selected rows");
        static readonly string revokeSelected = Global.GetString("Revoke for selected rows");

        /// <summary>
        /// Pairs the yes and no grant constants with image indexes, so an image combo box can show
        /// a picture for each value.
        /// </summary>
        static readonly ImageComboBoxItem[] grantItems = new ImageComboBoxItem[]
        {
            new ImageComboBoxItem(db2DB.DbConstant.GrantYes, 384),
            new ImageComboBoxItem(db2DB.DbConstant.GrantNo, 385),
        };

        /// <summary>
        /// Same pattern for the grantee kind: a user or a group value, each with its own image
        /// index.
        /// </summary>
        static readonly ImageComboBoxItem[] userGroupItems = new ImageComboBoxItem[]
        {
            new ImageComboBoxItem(ToadGlobalString.User, 114),
            new ImageComboBoxItem(ToadGlobalString.Group, 103),
        };

        /// <summary>
        /// Separates creating and dropping a database from creating and dropping a partition.
        /// </summary>
        enum ActionType
        {
            Create,
            CreatePartition,
            Drop,
            DropPartition
        }
    }
}
