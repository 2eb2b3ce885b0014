/*
 * Represents one object in the Oracle recycle bin, parsed from a TRL location of the form
 * ".../owner.name/type/USER-or-DBA/...". The constructor reads the object type and bin kind from
 * the extra segments; these drive the icon, the description, and the PURGE and FLASHBACK
 * statements. Show binds a RecycleBinControl to this TRL, and GetTrls returns a single properties
 * child. GetFlashBackTrl gives the TRL of the restored table or view, and the cache lives in
 * memory only.
 */
using System;
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

using Quest.Toad.Db;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.Views;
using Quest.Toad.Cache;

using Quest.Toad.Notification;



namespace Quest.Toad.Oracle.Trl.RecycleBin
{
    public sealed class RecycleBinTrl : ObjectTrl, ITrlDrop, ITrlFlashBack, ITrlCache
    {

        private string RecycleType = String.Empty;
        private string objectType = String.Empty;



        public RecycleBinTrl(string location, IConnection conn)
            : base(location, conn)
        {
           TrlParser trlp = new TrlParser(this);
           Name = trlp.DatabaseObject;
           // Both segments are set only when at least two extra segments exist and the second is
           // non-empty. Otherwise objectType stays empty, giving the generic icon, and RecycleType
           // stays empty, which takes the Dba description branch.
           if (trlp.Extra.Length > 1 && trlp.Extra[1].Length > 0)
           {
               objectType = trlp.Extra[0];
               RecycleType = trlp.Extra[1];
           }
            if (RecycleType == "USER")
            {
                Description = Global.GetString("User Recycle Bin {0} for {1}", trlp.Schema, trlp.DatabaseObject);
            }
            else
            {
                Description = Global.GetString("Dba Recycle Bin {0} for {1}", trlp.Schema, trlp.Schema);
            }
        }


        public override TrlCollection GetTrls()
        {
            return new TrlCollection(new ITrl[] {
                    new RecycleBinInfoTrl(Location + "/PROPERTIES", this.Connection)
            });
        }

        public override int ImageIndex
        {
            get
            {
                // Only TABLE, INDEX and VIEW get their own icons. Any other type, such as TRIGGER,
                // falls back to the recycle bin icon.
                switch (objectType)
                {
                    case "TABLE":
                        {
                            return (int)ImageIndexes.Table;
                        }
                    case "INDEX":
                        {
                            return (int)ImageIndexes.Index;
                        }
                    case "VIEW":
                        {
                            return (int)ImageIndexes.View;
                        }
                }
                return (int)ImageIndexes.RecycleBin;
            }
        }

        #region ITrlShow
        public System.Windows.Forms.Control Show()
        {
            return Show(null);
        }

        public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
        {
            // Reuses the previous control when it is already a RecycleBinControl, so switching
            // between bin objects keeps one control and only replaces its inner view.
            RecycleBinControl control = previous as RecycleBinControl;
            if (control == null)
            {
                control = new RecycleBinControl();
            }
            control.Trl = this;

            return control;
        }
        #endregion

        #region ITrlDrop Members

        /// <summary>
        /// Builds "PURGE &lt;type&gt; &lt;object&gt;" from the first extra segment and the database
        /// object. For example, type TABLE and object "S.N" give "PURGE TABLE S.N".
        /// </summary>
        public string GetDropSql(object options)
        {
            TrlParser trlp = new TrlParser(this);
           return "PURGE "+trlp.Extra[0]+" "+trlp.DatabaseObject;
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        #region ITrlFlashBack Members

        public string GetFlashBackSQL(string newName)
        {

            TrlParser trlp = new TrlParser(this.Location);
            // For example, type TABLE, object "S.N" and newName "M" give "FLASHBACK TABLE S.N TO
            // BEFORE DROP  RENAME TO M;". With newName "N" the RENAME clause is left out. The
            // database object needs a dot, or parts[1] throws.
            string sql = "FLASHBACK " + trlp.Extra[0] + " " + trlp.DatabaseObject + " TO BEFORE DROP ";
            String []parts = trlp.DatabaseObject.Split(new char[]{'.'});
            if (parts[1] != newName)
            {
                sql += " RENAME TO " + newName;
            }

            return sql + ";";
        }

        public ITrl GetFlashBackTrl(string newName)
        {

            TrlParser trlp = new TrlParser(this);
            string[] parts = trlp.DatabaseObject.Split(new char[] { '.' });
            // The restored object lives under the owner part of "owner.name" but is reached by
            // newName, so the child TRL points at the name the flashback produced.
            trlp.Schema = parts[0];
            trlp.DatabaseObject = newName;
            switch (trlp.Extra[0])
            {
                case "TABLE":
                    {
                        return new TableTrl(trlp.BaseTrl + "/TABLE/" +
                            trlp.Schema + "/" + trlp.DatabaseObject, this.Connection, String.Empty);
                    }
                case "VIEW":
                    {
                        return new ViewTrl(trlp.BaseTrl+"/VIEW/"+
                            trlp.Schema + "/" + trlp.DatabaseObject,this.Connection);
                    }
	        }
            // Only tables and views get a TRL; a restored trigger or index returns null.
            return null;
        }


        #endregion


        #region ITrlCache Members

        /// <summary>
        /// Always true, so this TRL's data is cached in memory only.
        /// </summary>
        bool ITrlCache.OnlyMemory
        {
            get { return true; }
        }

        void ITrlCache.InvalidateCache()
        {
            ITrlCache trlcache = this;
            if (trlcache != null)
            {
                base.InvalidateCache();
            }
        }
        #endregion
    }
}
