/*
 * Lists the grants on one sequence as a grid-backed Trl. Init registers two variants on one shared
 * query: a non-DBA one over all_tab_privs and a DBA one over dba_tab_privs. Each instance points
 * at that query and supplies the sequence's schema and name as its two bind values. Show hosts the
 * instance in a grid control, reusing a previous one when it can.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Text;


namespace Quest.Toad.Oracle.Trl.Sequences
{
    public sealed class SequenceGrantsTrl : SqlTrl, ITrlShowExtended
    {
        /// <summary>
        /// Every instance shares this object, and it holds no query text until Init adds the
        /// variants. Init therefore has to run before any instance queries.
        /// </summary>
        private static Sql SequenceGrants = new Sql(typeof(SequenceTrl), "SequenceGrants", "Get grants for a Sequence");

        public SequenceGrantsTrl(string uri, Connection conn)
            : base(uri, conn)
        {
            Sql = SequenceGrants;

            TrlParser parser = new TrlParser(uri);

            // Schema comes first and object name second, in the order of the :f1 and :f2
            // placeholders. The DBA variant compares :f1 with owner, the non-DBA variant with
            // table_schema.
            Parameters = new object[] { parser.Schema, parser.DatabaseObject };

            Name = Global.GetString("Grants");
        }

        public static void Init()
        {
            SequenceGrants.Add(GetSequenceGrantsNonDba, "Oracle", "8.1", "NONDBA");
            SequenceGrants.Add(GetSequenceGrantsDba, "Oracle", "8.1", "DBA");
        }
        private static string GetSequenceGrantsNonDba = @"Select GRANTEE ""Granted To"", PRIVILEGE ""Privilege"", 
   GRANTABLE ""Grant Option"", GRANTOR ""Grantor""
 from sys.all_tab_privs
 where table_schema= :f1
 and table_name = :f2
 order by grantee";

        private static string GetSequenceGrantsDba = @"Select GRANTEE ""Granted To"", PRIVILEGE ""Privilege"", 
   GRANTABLE ""Grant Option"", GRANTOR ""Grantor""
 from sys.dba_tab_privs
 where owner= :f1
 and table_name = :f2
 order by grantee";



        protected override object EncapsulateData(object data)
        {
            return new Quest.Toad.Cache.DBObjectLiveCache(this, data);
        }

        #region ITrlShowExtended Members

        /// <summary>
        /// Return a usercontrol that handles this Trl.
        /// </summary>
        /// <param name="previous">A user control of same types as the previous, of this trl already shown. 
        /// If null a new control has to be created</param>
        /// <returns>The usercontrol</returns>
        public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
        {
            // A previous control of another type gives null here, so a new grid control is built.
            // A matching control is rebound to this Trl instead of being rebuilt.
            Quest.Toad.Dov.BaseGridViewControl control = previous as Quest.Toad.Dov.BaseGridViewControl;
            if (control == null) control = new Quest.Toad.Dov.BaseGridViewControl();
            control.Trl = this;
            return control;
        }

        System.Windows.Forms.Control ITrlShow.Show()
        {
            // With no previous control to reuse, this path always builds a new grid control.
            return Show(null);
        }

        #endregion
    }

}
