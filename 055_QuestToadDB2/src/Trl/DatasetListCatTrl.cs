/*
 * Builds the volume list for one data set without a generated query. It first inserts a request
 * row into a utility table, keyed by a timestamp, the user id and literal codes. It then reads
 * volume statistics from a table function called with the same timestamp and user. Each returned
 * row is converted, with paired high and low integers combined into 64-bit sizes, and added to
 * FastTable; the columns are created when the first row arrives. A DB2 error shows an upgrade
 * message instead of propagating. Either way, the connection is released and changes are accepted.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Cache;
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using System.Windows.Forms;
using Quest.Toad.Gui.Confirmations;

namespace Quest.Toad.DB2.Trl
{
	public sealed class DatasetListCatTrl : DB2BaseSqlTrl, ITrlHelpTopic
	{
		#region Class ColumnNames

		/// <summary>
		/// Positions of the columns in FastTable. They match the order of the val array and the
		/// column list, not the reader ordinals.
		/// </summary>
		public struct ColumnNames
		{
			public const int VOLNO = 0;
			public const int VOL = 1;
			public const int VOLFLAG = 2;
			public const int TYPE = 3;
			public const int ALLOC = 4;
			public const int USED = 5;
			public const int FREE = 6;
			public const int PHYBLKSZ = 7;
			public const int NOBLKTRK = 8;
			public const int TRACKUNT = 9;
			public const int DSN = 10;
			public const int TOTEXT = 11;
			public const int TOTVOL = 12;
			public const int ERASE = 13;
			public const int ALLOCDS = 14;
			public const int USEDDS = 15;
			public const int CREATED = 16;
			public const int CISZ = 17;
			public const int MAXRECSZ = 18;
			public const int PASSWORDS = 19;
		}

		#endregion Class ColumnNames

		private readonly ITrlParser parser;

		private readonly IConnection m_conn;

		/// <summary>
		/// Set at the start of each ExecuteQuery call and inlined into both the insert and the
		/// table-function call.
		/// </summary>
		private DB2TimeStamp utilityTStamp;
		private string utilityUserid;
		private int utilityInt;

		public DatasetListCatTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			m_conn = conn;
			parser = new TrlParser(trl);
			Name = Quest.Toad.DB2.DB.DB2Captions.Volumes;
		}

		protected override void ExecuteQuery()
		{
			DateTime now = DateTime.Now;
			utilityTStamp = new DB2TimeStamp(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond);
			// The connection's default schema, upper-cased, serves as the user id.
			utilityUserid = m_conn.DefaultSchema.ToUpper();
			utilityInt = 1;

			// The data set name comes from the parsed schema and is split on dots. Parts 0, 2 and
			// 3, plus the first character of part 4, become hlq, database, page set and instance:
			// A.B.C.D.E5 gives A, C, D and E. Fewer than five parts, or an empty fifth part,
			// throws.
			string dsnName = parser.Schema;
			string[] dsnParts = dsnName.Split(new char[] { '.' });
			string hlq = dsnParts[0];
			string database = dsnParts[2];
			string pageSet = dsnParts[3];
			string instance = dsnParts[4].Substring(0, 1);

			// Values are inlined through SingleQuote; part is fixed at 0, and s, t and b are
			// literal codes.
			string q01 = @" INSERT INTO QUEST.QC_UTILOBJ ";
			q01 += @" ( timest, userid, utiltype, hlq, db, ps, i, part, dsn, objtype, status ) ";
			q01 += @" values ";
			q01 += @"( ";
			q01 += DB2TrlParser.SingleQuote(utilityTStamp.ToString()) + @", ";
			q01 += DB2TrlParser.SingleQuote(utilityUserid) + @", ";
			q01 += DB2TrlParser.SingleQuote("s") + @", ";
			q01 += DB2TrlParser.SingleQuote(hlq.TrimEnd()) + @", ";
			q01 += DB2TrlParser.SingleQuote(database.TrimEnd()) + @", ";
			q01 += DB2TrlParser.SingleQuote(pageSet.TrimEnd()) + @", ";
			q01 += DB2TrlParser.SingleQuote(instance.TrimEnd()) + @", ";
			q01 += @"0, ";
			q01 += DB2TrlParser.SingleQuote(dsnName) + @", ";
			q01 += DB2TrlParser.SingleQuote("t") + @", ";
			q01 += DB2TrlParser.SingleQuote("b");
			q01 += @")";

			// The CASE expressions turn codes into text: volflag P gives Primary, C gives
			// Candidate and anything else Overflow; erase Y gives Yes, else No; type D gives Disk,
			// else Tape.
			string q02 = @" SELECT dsn, vol, totext, totvol, volno, ";
			q02 += @" case volflag when 'P' then 'Primary' when 'C' then 'Candidate' else 'Overflow' end as VOLFLAG, ";
			q02 += @" case erase when 'Y' then 'Yes' else 'No' end as ERASE, ";
			q02 += @" case type when 'D' then 'Disk' else 'Tape' end as TYPE, alloc2g, alloc, ";
			q02 += @" used2g, used, free, allocds2g, allocds, usedds2g,usedds, ";
			q02 += @" created, cisz, maxrecsz, phyblksz, noblktrk, trackunt, passwords ";
			q02 += @" from table (QUEST.QC204DSVOLSTATS( ";
			q02 += @" TIMESTAMP(" + DB2TrlParser.SingleQuote(utilityTStamp.ToString()) + "), ";
			q02 += @" CHAR(" + DB2TrlParser.SingleQuote(utilityUserid) + "), ";
			q02 += @" SMALLINT(" + utilityInt.ToString() + @")))  as DS for fetch only";

			// The connection is rolled back before use, so no earlier pending work is carried into
			// the insert.
			IDbConnection dbConnection = m_conn.DbWithoutTransaction();
			m_conn.RollbackConnection(dbConnection);
			try
			{
				using (IDbCommand command = dbConnection.CreateCommand())
				{
					((DB2ToadConnection)m_conn).ForceAttachTransaction(command);

					// One command, attached to the connection's transaction, runs the insert and
					// then the select, so both statements share that transaction.
					command.CommandText = q01;
					command.ExecuteNonQuery();

					command.CommandText = q02;
					using (IDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// Reader ordinals follow the SELECT list order, which differs from the
							// FastTable column order.
							string dsn = reader.GetString(0).TrimEnd();
							string volume = reader.GetString(1).TrimEnd();
							short totExt = reader.GetInt16(2);
							short totVol = reader.GetInt16(3);
							short volNo = reader.GetInt16(4);
							string volFlag = reader.GetString(5);
							string erase = reader.GetString(6);
							string type = reader.GetString(7);

							// Convert high and low order parts into 64 bit integers
							long allocHigh = (long)reader.GetInt32(8);
							long allocLow = (long)reader.GetInt32(9);
							// The high part counts units of 2^31 and the low part is added on top:
							// high 1 and low 5 give 2147483653.
							long alloc = (allocHigh * 2147483648L) + allocLow;

							long usedHigh = (long)reader.GetInt32(10);
							long usedLow = (long)reader.GetInt32(11);
							long used = (usedHigh * 2147483648L) + usedLow;

							int free = reader.GetInt32(12);

							long allocDSHigh = (long)reader.GetInt32(13);
							long allocDSLow = (long)reader.GetInt32(14);
							long allocDS = (allocDSHigh * 2147483648L) + allocDSLow;

							long usedDSHigh = (long)reader.GetInt32(15);
							long usedDSLow = (long)reader.GetInt32(16);
							long usedDS = (usedDSHigh * 2147483648L) + usedDSLow;


							string created = reader.GetString(17);
							int cisz = reader.GetInt32(18);
							int maxRecSz = reader.GetInt32(19);
							int phyBlkSz = reader.GetInt32(20);
							short noBlkTrk = reader.GetInt16(21);
							short trackUnt = reader.GetInt16(22);
							string passwords = reader.GetString(23).TrimEnd();

							// Ordered to match ColumnNames and the column list below.
							object[] val = new object[]
							{
								volNo,
								volume,
								volFlag,
								type,
								alloc,
								used,
								free,
								phyBlkSz,
								noBlkTrk,
								trackUnt,
								dsn,
								totExt,
								totVol,
								erase,
								allocDS,
								usedDS,
								created,
								cisz,
								maxRecSz,
								passwords
							};

							// Columns are created only when the first row arrives, so an empty
							// result leaves FastTable with no columns.
							if (FastTable.Columns.Count == 0)
							{
								FastColumn[] cols = new FastColumn[]
								{
									new FastColumn( "VOLNO", typeof( Int16 ) ),
									new FastColumn( "VOL", typeof( String ) ),
									new FastColumn( "VOLFLAG", typeof( String ) ),
									new FastColumn( "TYPE", typeof( String ) ),
									new FastColumn( "ALLOC", typeof( Int64 ) ),
									new FastColumn( "USED", typeof( Int64 ) ),
									new FastColumn( "FREE", typeof( Int32 ) ),
									new FastColumn( "PHYBLKSZ", typeof( Int32 ) ),
									new FastColumn( "NOBLKTRK", typeof( Int16 ) ),
									new FastColumn( "TRACKUNT", typeof( Int16 ) ),
									new FastColumn( "DSN", typeof( String ) ),
									new FastColumn( "TOTEXT", typeof( Int16 ) ),
									new FastColumn( "TOTVOL", typeof( Int16 ) ),
									new FastColumn( "ERASE", typeof(String) ),
									new FastColumn( "ALLOCDS", typeof(Int64) ),
									new FastColumn( "USEDDS", typeof(Int64) ),
									new FastColumn( "CREATED", typeof(String) ),
									new FastColumn( "CISZ", typeof(Int32) ),
									new FastColumn( "MAXRECSZ", typeof(Int32) ),
									new FastColumn( "PASSWORDS", typeof(String) )
								};
								FastTable.Columns.AddRange(cols);
							}

							// Each row is added already in the accepted state.
							FastTable.AddRowAccepted(val);
						}
					}
				}

				return;

			}
			catch (DB2Exception)
			{
				string ora_error_num = string.Empty;
				string ora_msg_txt = string.Empty;
				// The DB2 error is not rethrown: the user sees the upgrade message, and FastTable
				// keeps any rows read before the error.
				Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations.Error, Quest.Toad.Gui.Confirmations.ConfirmationButtons.OK,
					/*ApplicationTitle*/Quest.Toad.Util.Global.ApplicationTitle, DB2ToadConnection.ZOSUpgradeMsg);
			}
			finally
			{
				// Runs after success and after a DB2 error alike: the connection goes back and all
				// pending table changes are accepted.
				m_conn.Release(dbConnection);
				FastTable.AcceptChanges();
			}
		}// end ExecuteQuery

		protected override void Done(object sender, EventArgs args)
		{
			base.Done(sender, args);
		}//end fun Done		

		#region Description

		/// <summary>
		/// Always the volumes caption; the setter discards assigned values.
		/// </summary>
		public override string Description
		{
			get
			{
				return Quest.Toad.DB2.DB.DB2Captions.Volumes;
			}
			set { }
		}//end prop Description

		#endregion Description

		#region HelpTopic

		public string HelpTopic
		{
			get
			{
				return @"Volumes\Volumes.htm";
			}
		}

		public string HelpFile
		{
			get
			{
				return "TS90.chm";
			}
		}

		#endregion HelpTopic

	}//end class
}
