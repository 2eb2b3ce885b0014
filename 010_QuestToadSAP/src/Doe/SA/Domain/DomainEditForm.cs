/*
 * Edits the definition of a domain and turns it into a DDL script. The form has three pages: the
 * general page holds the name, base type, size, precision, scale and nullability; the default page
 * holds the default value; the check page holds a check expression. GetScript checks the input
 * first. It then packs the nullability, default and check clauses into one text block and passes
 * it with the other fields to SASqlBuilder.CreateDomain. The event handlers keep editor
 * visibility, enabled state and the system-default choices in step with the current selections.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Quest.Common.Util.Extensions;
using Quest.Toad.Controls;
using Quest.Toad.Doe;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Domain
{
    public partial class DomainEditForm : SybaseBaseDoeForm
    {
        public DomainEditForm()
        {
            InitializeComponent();
            // DatabaseType is the localized "Domain" label for this editor.
            DatabaseType = Global.GetString("Domain");
        }

        protected override void Initialize()
        {
            base.Initialize();
            // The type list is built from Connection and its default schema, so it is filled here,
            // after base.Initialize, and not in the constructor.
            typeCombo.Trl = new DataTypeListTrl(Connection.DefaultSchema, Connection, DataTypeListTrl.ListDomainBaseDateTypes);
            typeCombo.SelectItemByName("int");
        }

        /// <summary>
        /// The only rule is a non-empty name. The error carries the general page and teName, so
        /// picking it in the error list can lead the user to that field.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            if (string.IsNullOrEmpty(teName.Text))
            {
                ScriptError se = new ScriptError(Global.GetString("Missing data type name"), Global.GetString("You need to enter a type name"), doePageControlGeneral, teName, null);
                script.Errors.Add(se);
            }
        }

        public override ScriptInfo GetScript()
        {
            ScriptInfo retVal = new ScriptInfo();
            CheckForErrors(retVal);
            NotificationInfo ni = new NotificationInfo(0, Trl);
            // When there are errors, the script holds only the two comment lines and no DDL.
            if (retVal.Errors.Count > 0)
            {
                ni.Append(Global.GetString("-- Errors encountered generating script"));
                ni.Append("\n");
                ni.Append(Global.GetString("-- Select items in the error list to the left"));
                retVal.NotificationInfo.Add(ni);
                return retVal;
            }

            SASqlBuilder mb = new SASqlBuilder(Connection)
            {
                Batch = true
            };
            StringBuilder extraInfo = new StringBuilder();
            // The nullability clause comes first. The cast is a plain reference cast, so a null
            // EditValue makes AppendLine write just a newline.
            extraInfo.AppendLine((string)rgNullable.EditValue);
            if (ceUseDefault.Checked)
            {
                // ceUserDefined and ceSysDefined share RadioGroupIndex 1, so at most one of them
                // is checked. If the user-defined choice is checked but its text is empty, the
                // else branch also fails and no DEFAULT is written.
                if (ceUserDefined.Checked && !string.IsNullOrEmpty(teUserDefault.Text))
                {
                    // A literal is quoted with its single quotes doubled, so it's becomes DEFAULT
                    // 'it''s'. Otherwise the text is written as a raw expression.
                    if (ceLiteral.Checked)
                        extraInfo.AppendFormat("DEFAULT '{0}'\n", teUserDefault.Text.Replace("'", "''"));
                    else
                        extraInfo.AppendFormat("DEFAULT {0}\n", teUserDefault.Text);
                }
                else if (ceSysDefined.Checked)
                    extraInfo.AppendFormat("DEFAULT {0}\n", cbeSystemDefault.EditValue);
            }
            if (!string.IsNullOrEmpty(editorControlCheck.Editor.Text))
            {
                // The editor text is wrapped in parentheses, so x > 0 becomes CHECK (x > 0).
                extraInfo.AppendFormat("CHECK ({0})\n", editorControlCheck.Editor.Text);
            }
            // Size, precision and scale are passed whatever their visibility, so hidden spin
            // editors still send their last values.
            mb.CreateDomain(teName.Text, typeCombo.Text, seSize.Value, sePrecision.Value, seScale.Value, extraInfo.ToString());
            ni.Append(mb.ToString());
            retVal.NotificationInfo.Add(ni);
            return retVal;
        }

        /// <summary>
        /// Two separate choices follow from the type name: which length editors are shown, and
        /// which system defaults are offered. For example, "varchar" shows only the size editor and
        /// reaches the char branch, which lists ten defaults. "smallint" hides all three editors
        /// and offers only autoincrement, because it contains "int".
        /// </summary>
        private void typeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (typeCombo.Text.In(new string[] { "binary", "char", "nchar", "nvarchar", "univarchar", "unichar", "varbinary", "varchar" }, StringComparison.InvariantCultureIgnoreCase))
            {
                lSize.Visible = seSize.Visible = true;
                lPrecision.Visible = sePrecision.Visible = lScale.Visible = seScale.Visible = false;
            }
            else if (typeCombo.Text.In(new string[] { "decimal", "numeric" }, StringComparison.InvariantCultureIgnoreCase))
            {
                lSize.Visible = seSize.Visible = false;
                lPrecision.Visible = sePrecision.Visible = lScale.Visible = seScale.Visible = true;
            }
            else
            {
                lSize.Visible = seSize.Visible = false;
                lPrecision.Visible = sePrecision.Visible = lScale.Visible = seScale.Visible = false;
            }
            // The list is cleared every time, so a type that matches no branch, such as "bit", is
            // left with no system defaults.
            cbeSystemDefault.Properties.Items.Clear();
            // The order of branches matters. "varbinary" and "binary" are caught here before the
            // later "char" test, so they get four entries.
            if (typeCombo.Text.ToLower().Contains("binary"))
            {
                cbeSystemDefault.Properties.Items.Add("current database");
                cbeSystemDefault.Properties.Items.Add("current publisher");
                cbeSystemDefault.Properties.Items.Add("current user");
                cbeSystemDefault.Properties.Items.Add("last user");
            }
            else if (typeCombo.Text.In(new string[] { "double", "float", "numeric", "real", "decimal" }, StringComparison.InvariantCultureIgnoreCase) || typeCombo.Text.ToLower().Contains("int"))
            {
                cbeSystemDefault.Properties.Items.Add("autoincrement");
            }
            else if (typeCombo.Text.Equals("time", StringComparison.InvariantCultureIgnoreCase))
            {
                cbeSystemDefault.Properties.Items.Add("current time");
            }
            else if (typeCombo.Text.Equals("date", StringComparison.InvariantCultureIgnoreCase))
            {
                cbeSystemDefault.Properties.Items.Add("current date");
            }
            else if (typeCombo.Text.Equals("datetime", StringComparison.InvariantCultureIgnoreCase))
            {
                cbeSystemDefault.Properties.Items.Add("current timestamp");
                cbeSystemDefault.Properties.Items.Add("current utc timestamp");
                cbeSystemDefault.Properties.Items.Add("timestamp");
                cbeSystemDefault.Properties.Items.Add("utc timestamp");
            }
            else if (typeCombo.Text.Equals("timestamp", StringComparison.InvariantCultureIgnoreCase))
            {
                cbeSystemDefault.Properties.Items.Add("current timestamp");
                cbeSystemDefault.Properties.Items.Add("current utc timestamp");
                cbeSystemDefault.Properties.Items.Add("timestamp");
                cbeSystemDefault.Properties.Items.Add("utc timestamp");
            }
            else if (typeCombo.Text.ToLower().Contains("char") || typeCombo.Text.Equals("xml", StringComparison.InvariantCultureIgnoreCase))
            {
                cbeSystemDefault.Properties.Items.Add("current database");
                cbeSystemDefault.Properties.Items.Add("current publisher");
                cbeSystemDefault.Properties.Items.Add("current user");
                cbeSystemDefault.Properties.Items.Add("last user");
                cbeSystemDefault.Properties.Items.Add("current date");
                cbeSystemDefault.Properties.Items.Add("current time");
                cbeSystemDefault.Properties.Items.Add("current timestamp");
                cbeSystemDefault.Properties.Items.Add("current utc timestamp");
                cbeSystemDefault.Properties.Items.Add("timestamp");
                cbeSystemDefault.Properties.Items.Add("utc timestamp");
            }
            // Clears the selection so a value picked for the previous type does not carry over.
            cbeSystemDefault.SelectedIndex = -1;
        }

        private void ceUseDefault_CheckedChanged(object sender, EventArgs e)
        {
            // Only enables or disables the two choices and does not uncheck them. GetScript
            // ignores them anyway while ceUseDefault is unchecked.
            ceSysDefined.Enabled = ceUserDefined.Enabled = ceUseDefault.Checked;
        }

        private void ceUserDefined_CheckedChanged(object sender, EventArgs e)
        {
            // The literal flag only matters for a user-defined default, so it is enabled together
            // with the text box.
            teUserDefault.Enabled = ceLiteral.Enabled = ceUserDefined.Checked;
        }

        private void ceSysDefined_CheckedChanged(object sender, EventArgs e)
        {
            cbeSystemDefault.Enabled = ceSysDefined.Checked;
        }
    }
}
