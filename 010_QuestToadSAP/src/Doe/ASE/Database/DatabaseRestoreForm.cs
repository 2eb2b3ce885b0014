/*
 * Builds an SAP ASE script that restores a database from a dump file, using a single-page form.
 * Initialize points the two list combos at the current connection, preselects the database being
 * edited, and shows the CRC verify options only on servers of major version 16 or later. GetScript
 * runs CheckForErrors first and returns only an error notice if any input is missing; otherwise it
 * returns the load statement, plus an optional online step. The title and the enabled state of the
 * check boxes are updated by event handlers as the user edits.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Doe;
using Quest.Toad.Notification;
using Quest.Toad.SAP.Trl;
using Quest.Toad.Util;
namespace Quest.Toad.SAP.Doe.ASE.Database
{
    public sealed partial class DatabaseRestoreForm : SybaseBaseDoeForm
    {
        /// <summary>
        /// Title format string: {0} takes the selected database name and {1} the connection name.
        /// </summary>
        private readonly string _restoreString = Global.GetString( "Restore database, {0} - [{1}]" );

        public DatabaseRestoreForm( )
        {
            InitializeComponent( );
            DatabaseType = Global.GetString( "Database" );

            TextChanged += DatabaseRestoreForm_TextChanged;
        }

        /// <summary>
        /// Setting Text raises TextChanged again, so the handler unsubscribes around the assignment
        /// to avoid re-entering itself endlessly.
        /// </summary>
        private void DatabaseRestoreForm_TextChanged( object sender, EventArgs e )
        {
            TextChanged -= DatabaseRestoreForm_TextChanged;
            Text = string.Format( _restoreString, databaseListCombo.Text, Connection.Name );
            TextChanged += DatabaseRestoreForm_TextChanged;
        }

        protected override void Initialize( )
        {
            trlListCombo.Trl = new Quest.Toad.SAP.Trl.ASE.RemoteServer.RemoteServerListTrl( Connection );
            databaseListCombo.Trl = new Quest.Toad.SAP.Trl.ASE.Database.DatabaseListTrl( Connection );
            // Preselects the database whose Trl this form was opened for.
            databaseListCombo.SelectItemByName( this.Trl.Name );

            // The verify boxes stay hidden on older servers; GetScript repeats this version test,
            // so the clause is never emitted there.
            if( Connection.Version.Major >= 16 )
            {
                ceVerify.Visible = true;
                ceOnlyVerify.Visible = true;
            }
         }

        protected override bool HandleType( Quest.Toad.Trl.ITrl trl )
        {
            return trl is Quest.Toad.SAP.Trl.ASE.Database.DatabaseTrl;
        }

        public override ScriptInfo GetScript( )
        {
            ScriptInfo script = new ScriptInfo( );
            // Validation must run before building the script; on any error the SQL text is omitted
            // entirely.
            CheckForErrors( script );
            NotificationInfo notificationInfo = new NotificationInfo(ObjectActivity.Alter, this.Trl);
            if (script.Errors.Count > 0)
            {
                notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
                notificationInfo.Append("\n");
                notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(notificationInfo);
                return script;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Switches to master before the load, and a batch terminator separates the two
            // statements.
            sb.AppendLine( "use master" ).AppendLine( Connection.BatchTerminator );

            // For database sales and path /d/s.dmp this emits: load database sales from
            // "/d/s.dmp".
            sb.AppendFormat( "load database {0} from \"{1}\"\n", databaseListCombo.Text, tePath.Text );
            if( ceRemote.Checked )
            {
                sb.AppendFormat( "at {0}\n", trlListCombo.Text );
            }
            if( Connection.Version.Major >= 16 && ceVerify.Checked)
            {
                // The pieces join without spaces, giving "with verify = crc" or, with verify-only
                // checked, "with verifyonly = crc".
                sb.Append("with verify");
                if (ceOnlyVerify.Checked)
                {
                    sb.Append("only");
                }
                sb.AppendLine(" = crc");
            }
            sb.AppendLine( Connection.BatchTerminator );
            // ceOnline is disabled while both verify boxes are checked, so a verify-only run never
            // adds the online step.
            if( ceOnline.Enabled && ceOnline.Checked )
            {
                sb.AppendFormat( "online database {0}\n", databaseListCombo.Text ).AppendLine( Connection.BatchTerminator );
            }

            notificationInfo.Append( sb.ToString( ) );
            script.NotificationInfo.Add( notificationInfo );
            return script;
        }

        /// <summary>
        /// Both checks always run, so both missing fields can be reported at once; each error names
        /// the restore page and the control to focus.
        /// </summary>
        private void CheckForErrors( ScriptInfo script )
        {
            if( string.IsNullOrEmpty( tePath.Text ) )
            {
                ScriptError se = new ScriptError( Global.GetString( "Missing File Path" ), Global.GetString( "You must enter a file name and path." ), doeRestore, tePath, null );
                script.Errors.Add( se );
            }

            if( string.IsNullOrEmpty( databaseListCombo.Text ) )
            {
                ScriptError se = new ScriptError( Global.GetString( "Missing Database Name" ), Global.GetString( "You must enter a database name." ), doeRestore, databaseListCombo, null );
                script.Errors.Add( se );
            }
        }

        private void ceRemote_CheckedChanged( object sender, EventArgs e )
        {
            trlListCombo.Enabled = ceRemote.Checked;
        }

        private void databaseListCombo_TextChanged( object sender, EventArgs e )
        {
            Text = string.Format( _restoreString, databaseListCombo.Text, Connection.Name );
        }

        private void simpleButtonPath_Click( object sender, EventArgs e )
        {
            if( openFileDialog1.ShowDialog( ) == DialogResult.OK )
            {
                string path = openFileDialog1.FileName;

                tePath.Text = path;
            }
        }

        private void ceVerify_CheckedChanged( object sender, EventArgs e )
        {
            ceOnlyVerify.Enabled = ceVerify.Checked;
            // Online stays enabled unless verify and verify-only are both checked.
            ceOnline.Enabled = !ceOnlyVerify.Checked || !ceVerify.Checked;
        }

        private void ceOnlyVerify_CheckedChanged( object sender, EventArgs e )
        {
            ceOnline.Enabled = !ceOnlyVerify.Checked || !ceVerify.Checked;
        }
    }
}
