/*
 * Reads the properties of one dropped table, trigger or index from the recycle bin and shows them
 * in a property view. The constructor turns the TRL location into the two bind values: the
 * original name and the recycled object name. Init registers a DBA variant and a NONDBA variant of
 * the query on the shared Sql object; it must run before any instance queries. Show binds the TRL
 * to the property control that BasePropertyViewControl.CheckControl returns for the previous
 * control.
 */
using System;
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Oracle.Doe.Utils;

namespace Quest.Toad.Oracle.Trl.RecycleBin
{
    public sealed class RecycleBinInfoTrl : SqlTrl, ITrlShowExtended, ITrlShow

    {
        #region SQL
        private static Sql OneObjectInRecycleBinSql=
            new Sql(typeof(RecycleBinInfoTrl),"OneDeletedObject","Get info on one object in Recycle bin");

        #endregion

        #region SQL Text
        /// <summary>
        /// The DBA variant reads all owners from DBA_RECYCLEBIN and reports each row's owner. Both
        /// variants return only TABLE, TRIGGER and INDEX rows that match both names.
        /// </summary>
        private static String GetOneObjectRecycleBinDba =
            "Select owner \"Object Owner\", original_name \"Original Name\" ,object_name \"Recycled Name\"," +
            "\n type \"Object Type\", operation \"Operation\", ts_name \"Tablespace\", CreateTime \"Create Time\", " +
            "\n DropTime \"Drop Time\", dropscn \"Drop SCN\", can_undrop \"Can Undrop\", can_purge \"Can Purge\", space \"Size in blocks\"" +
            "\n   FROM   sys.DBA_RECYCLEBIN" + 
            "\n   WHERE  original_name = :f1" +
            "\n and object_name = :f2"+
            "\n and type in ('TABLE','TRIGGER', 'INDEX')";

        /// <summary>
        /// The non-DBA variant reads USER_RECYCLEBIN, which has no owner column, so it reports the
        /// session user as the owner.
        /// </summary>
        private static String GetOneObjectRecycleBinNonDba =
            "Select user \"Object Owner\", original_name \"Original Name\" ,object_name \"Recycled Name\"," +
            "\n type \"Object Type\", operation \"Operation\", ts_name \"Tablespace\", CreateTime \"Create Time\", " +
            "\n DropTime \"Drop Time\", dropscn \"Drop SCN\", can_undrop \"Can Undrop\", can_purge \"Can Purge\", space \"Size in blocks\"" +
            "\n   FROM   sys.USER_RECYCLEBIN" +
            "\n   WHERE  original_name = :f1" +
            "\n and object_name = :f2"+
            "\n and type in ('TABLE','TRIGGER', 'INDEX')";

        #endregion

        public RecycleBinInfoTrl(string location,IConnection conn) : base(location,conn)
        {
            Sql = OneObjectInRecycleBinSql;
            TrlParser trlp = new TrlParser(location);
            // The database object part is expected as "owner.name", and parts[1] becomes :f1
            // (original_name). The third extra segment becomes :f2 (object_name). Both are decoded
            // from their TRL encoding. A part without a dot makes parts[1] throw
            // IndexOutOfRangeException.
            string[] parts=trlp.DatabaseObject.Split(new char[]{'.'});
            Parameters = new object[] {TrlParser.Decode(parts[1]), TrlParser.Decode(trlp.Extra[2]) };
            Name = Global.GetString("Properties");
        }
        public static void Init()
        {
            OneObjectInRecycleBinSql.Add(GetOneObjectRecycleBinNonDba, "Oracle", "10.0", "NONDBA");
            OneObjectInRecycleBinSql.Add(GetOneObjectRecycleBinDba, "Oracle", "10.0", "DBA");

        }
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
        {
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(this, previous);
            control.Trl = this;
            return control;
        }

        /// <summary>
        /// The plain ITrlShow entry has no previous control to reuse, so it passes null.
        /// </summary>
        System.Windows.Forms.Control ITrlShow.Show()
        {
            return Show(null);
        }
    }
}
