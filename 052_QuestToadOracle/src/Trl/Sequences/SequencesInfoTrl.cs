/*
 * Loads a sequence's settings (increment, last number, limits, cache size, cycle and order flags)
 * as text and shows them in a property view. It also resets the sequence. The sequence is first
 * altered to cycle just past its last number plus cache, NEXTVAL is drawn until it wraps, and then
 * the limits, increment, cycle and cache settings are restored from the loaded row. All three
 * reset steps read FastTable row 0, so the properties query must have loaded before ResetValue
 * runs.
 */
using System;
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

using Quest.Toad.Db;
using Quest.Toad.Cache;
using System.Drawing;
using Quest.Toad.Notification;
using Quest.Toad.Gui.Confirmations;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Sequences
{
    public sealed class SequencesInfoTrl : SqlTrl, ITrlShowExtended, ITrlShow
	{
        #region SQL
        /// <summary>
        /// Registered under SequenceTrl's type rather than this class.
        /// </summary>
        private static Sql SequenceInfo = new Sql(typeof(SequenceTrl), "SequenceInfo",
            "Get information for a Sequence");
        #endregion

        #region SQL Text
        /// <summary>
        /// Every value is converted to text. The reset code parses the numbers back by column
        /// position (0 increment, 1 last number, 4 cache size) and restores the original limits
        /// from the text by column name.
        /// </summary>
        private static String GetSequenceInfo =
            "select to_char(increment_by) \"Increment By\", to_char(Last_number) \"Last Number\", to_char(min_value) \"Min Value\", \n" +
            " to_char(max_value) \"Max Value\",\n" +
            " to_char(cache_size) \"Cache Size\",  to_char(cycle_flag) \"Cycled\", order_flag \"Ordered\" \n" +
            "  from {0}\n" +
            "  where sequence_owner = :f1\n" +
            "  and sequence_name= :f2";

        private static String AlterForReset =
            "ALTER SEQUENCE {0}.{1} MAXVALUE {2} INCREMENT BY {3} CYCLE NOCACHE";

        private static String GetNextVal=
            "Select {0}.{1}.NEXTVAL from dual";

        private static String AlterToOriginal =
            "ALTER SEQUENCE {0}.{1} MINVALUE {2} MAXVALUE {3} INCREMENT BY {4} {5} {6}";
        #endregion
        
        public SequencesInfoTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = SequenceInfo;
            TrlParser trlp = new TrlParser(uri);
            Parameters = new object[] { trlp.Schema, trlp.DatabaseObject };
            this.Name = Global.GetString("Properties");
        }
        public static void Init()
        {
            SequenceInfo.Add(string.Format(GetSequenceInfo, "SYS.ALL_SEQUENCES"), "Oracle", "8.1", "NONDBA");
            SequenceInfo.Add(string.Format(GetSequenceInfo, "SYS.DBA_SEQUENCES"), "Oracle", "8.1", "DBA");
        }

        #region Methods

        /// <summary>
        /// Builds a properties TRL at "/PROPERTIES" under each selected sequence and resets each
        /// one in turn.
        /// </summary>
        public static void Reset(object sender,ITrl[] trls)
        {
            foreach (ITrl trl in trls)
            {
                SequencesInfoTrl sTrl = new SequencesInfoTrl(trl.Location + "/PROPERTIES", trl.Connection);
                sTrl.ResetValue();
            }
        }

        /// <summary>
        /// The order matters: the temporary cycling limits must be in place before the draws, and
        /// the original settings are restored only after the wrap. The change notification and the
        /// success dialog follow.
        /// </summary>
        public void ResetValue()
        {
            AlterSequenceForReset();
            CreateNextVal();
            AlterSequenceBackToOriginal();
            NotificationManager.DBObjectAlert(this, this, ObjectActivity.Modified, null);
            ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Exclamation, Global.GetString("Reset Sequence value"),
               Global.GetString("Reseting sequnce value for {0}.{1} was successful.",Parameters[0] , Parameters[1]),
               null, null, "","");
        }

        /// <summary>
        /// Should be executed before other methods
        /// Alters the sequence so that it cycles after its next values.
        /// </summary>
        private void AlterSequenceForReset()
        {
            
            // Example: Last Number 100 and Cache Size 20 give MAXVALUE 120, with the original
            // increment, CYCLE and NOCACHE. Convert.ToInt32 throws OverflowException for a value
            // outside the Int32 range, before any ALTER runs.
            int max =Convert.ToInt32(FastTable.Rows[0][1]);
            int cache = Convert.ToInt32(FastTable.Rows[0][4]);
            String viewText = String.Format(AlterForReset, Parameters[0], Parameters[1], max + cache, FastTable.Rows[0][0]);
            Connection.Execute(viewText, null);
        }

        private void CreateNextVal()
        {
            // Draws NEXTVAL until it reaches last number plus cache, or until the next draw would
            // pass it, then draws once more. With CYCLE set, that extra draw wraps the sequence
            // back to its minimum.
            int max = Convert.ToInt32(FastTable.Rows[0][1]) + Convert.ToInt32(FastTable.Rows[0][4]);
            int increment = Convert.ToInt32(FastTable.Rows[0][0]);
            int value=-1;

            // An increment that does not divide the cache size never fetches the maximum itself, so
            // the draw before the one that would pass it counts as reaching it.
            while (value < max)
            {
                // The same command is reused for the extra draw below.
                var command = Connection.CreateCommand(string.Format(GetNextVal, Parameters[0],Parameters[1]), null);
                value = Convert.ToInt32(command.ExecuteScalar());
                if (value == max || value + increment > max)
                {
                    // With MAXVALUE 120 and increment 3, a draw of 118 triggers this extra draw.
                    // Since 121 would pass MAXVALUE, the CYCLE setting wraps it to the minimum.
                    value = Convert.ToInt32(command.ExecuteScalar());
                    break;
                }
            }


        }
        private void AlterSequenceBackToOriginal()
        {
            String cycled;
            String cached;
            // Only the flag "N" maps to NOCYCLE; any other value restores CYCLE.
            if (FastTable.Rows[0]["Cycled"].ToString() == "N")
            {
                cycled = "NOCYCLE";
            }
            else
            {
                cycled = "CYCLE";
            }
            String cache = FastTable.Rows[0]["Cache Size"].ToString();
            int cacheInt = Convert.ToInt32(cache);
            // A cache size of zero or less becomes NOCACHE, which also undoes the NOCACHE set for
            // the reset. A positive size restores CACHE with its original text.
            if (cacheInt > 0)
            {
                cached = "CACHE " + cache;
            }
            else
            {
                cached = "NOCACHE";
            }
            // The original min, max and increment are put back from the loaded text values. The
            // schema and name are placed unquoted, as "schema.name".
            String viewText = String.Format(AlterToOriginal, Parameters[0], Parameters[1], FastTable.Rows[0]["Min Value"].ToString(), FastTable.Rows[0]["Max Value"].ToString(), FastTable.Rows[0]["Increment By"].ToString(), cycled,cached);
            Connection.Execute(viewText, null);
        }
        #endregion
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
        System.Windows.Forms.Control ITrlShow.Show()
        {
            return Show(null);
        }
    }
}
