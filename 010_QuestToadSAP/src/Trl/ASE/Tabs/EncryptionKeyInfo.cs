/*
 * Shows an encryption key's properties. CreateTrl queries EncryptionKeyInformation with the
 * owner-qualified key name, and CreateControl lays out the key's fields under one General
 * category. Once the query finishes, trl_QueryDone trims the text of every returned cell.
 */
using System;
using System.Text;
using Quest.Toad.Trl;
using Sybase.Data.AseClient;
using Quest.Toad.Db;
using Quest.Toad.Util;
using System.Data;
using Quest.FastData;
using Quest.Toad.Grid;
using Quest.Toad.Grid.Vertical;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Util;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class EncryptionKeyInfo
    {
        public static System.Windows.Forms.Control CreateControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            BasePropertyViewControl ctl = BasePropertyViewControl.CheckControl(trl, oldControl);
            // Clearing first stops a reused control from keeping its previous layout; the field
            // names must match the query's column names.
            ctl.Categories.Clear();
            ctl.Fields.Clear();
            VerticalGridCategory generalCategory = ctl.Categories.Add(Global.GetString("General"));
            ctl.DefaultCategory = generalCategory;
            ctl.Fields.Add("Name", generalCategory);
            ctl.Fields.Add("Owner", generalCategory);
            ctl.Fields.Add("Length", generalCategory);
            ctl.Fields.Add("Algorithm", generalCategory);

            ctl.Fields.Add("Type", generalCategory);
            ctl.Fields.Add("Pad", generalCategory);
            ctl.Fields.Add("Initialization vector", generalCategory);
            ctl.Fields.Add("Protected by", generalCategory);
            ctl.Fields.Add("Recovery", generalCategory);
            ctl.Fields.Add("Number of copies", generalCategory);
            
            ctl.Trl = trl;


            return ctl;
        }
        public static ITrl CreateTrl(SAP.Trl.ASE.EncryptionKey.EncryptionKeyTrl encKeyTrl, IConnection conn)
        {
            ShowTrl trl = new ShowTrl(string.Format("{0}/{1}", encKeyTrl.Location, "ENCRYPTIONKEYINFO"), conn, new ShowTrlCallback(CreateControl));
            trl.QueryDone += new EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Properties");
            trl.Sql = Quest.Toad.SAP.Trl.ASE.EncryptionKey.EncryptionKeyListTrl.EncryptionKeyInformation;
            // The single parameter is Extra[0] and the key name joined by a dot, e.g. dbo.k1.
            trl.Parameters = new object[] { string.Format("{0}.{1}", encKeyTrl.Parser.Extra[0] ,encKeyTrl.Name) };
            return trl;
        }

        static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;
            // Every cell that is neither null nor DBNull is replaced by its trimmed string, so a
            // non-string value also becomes text, e.g. the number 5 becomes "5".
            foreach (FastRow row in trl.FastTable.Rows)
            {
                for (int i = 0; i < row.ItemArray.Length; i++)
                {
                    if (row[i] != null && row[i] != DBNull.Value)
                    {
                        row[i] = row[i].ToString().Trim();
                    }
                }
            }
        }
    }
}
