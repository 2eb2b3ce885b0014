/*
 * Shows the properties of one audit policy as a row from SYSCAT.AUDITPOLICIES, with the policy
 * name bound to the query's ? marker. When the query finishes, Done renames columns and swaps
 * stored codes for readable words. It then hands over to the base Done.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.Util;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Security {
	public sealed class AuditPolicyPropertyTrl : DB2BasePropertyListTrl {
		public AuditPolicyPropertyTrl(string trl, IConnection conn) : base(trl, conn) {
		}

		protected internal override Sql GenerateSql() {
			return NewSql("Audit Policy Properties",
@"
SELECT CREATE_TIME, ALTER_TIME,
    AUDITSTATUS, CONTEXTSTATUS, VALIDATESTATUS, CHECKINGSTATUS, SECMAINTSTATUS,
    OBJMAINTSTATUS, SYSADMINSTATUS, EXECUTESTATUS, EXECUTEWITHDATA, ERRORTYPE, REMARKS
FROM SYSCAT.AUDITPOLICIES
WHERE AUDITPOLICYNAME = ?
FOR FETCH ONLY WITH UR", "DB2", "9.5");
		}

		protected override void Done(object sender, EventArgs args) {
			Dictionary<string, string> columnCaptions = new Dictionary<string, string>();
			columnCaptions.Add("CREATE_TIME", DB2Captions.CreationTime);
			columnCaptions.Add("ALTER_TIME", DB2Captions.AlterTime);
			columnCaptions.Add("EXECUTEWITHDATA", Global.GetString("Execute with data"));
			columnCaptions.Add("ERRORTYPE", Global.GetString("Error type"));
			columnCaptions.Add("REMARKS", DB2Captions.Remarks);
			SetColumnCaptions(columnCaptions);

			// Runs before SetCellValues. The STATUS columns are not in fieldValues, so their codes
			// are translated only here.
			ProcessStatusColumns(FastTable);

			Dictionary<string, IDictionary<string, string>> fieldValues = new Dictionary<string, IDictionary<string, string>>();
			fieldValues.Add("EXECUTEWITHDATA", DB2BaseSqlTrl.DictionaryYesNo);
			Dictionary<string, string> errorType = new Dictionary<string, string>();
			errorType.Add("A", Global.GetString("Audit"));
			errorType.Add("N", Global.GetString("Normal"));
			fieldValues.Add("ERRORTYPE", errorType);
			SetCellValues(fieldValues);

			// Called last, after all captions and cell values have been replaced.
			base.Done(sender, args);
		}

		private void ProcessStatusColumns(FastTable table) {
			foreach (FastColumn fc in table.Columns) {
				if (fc.ColumnName.EndsWith("STATUS")) {
					// Cuts the STATUS suffix, so CONTEXTSTATUS gets the caption 'CONTEXT category
					// status'.
					string newCaption = fc.ColumnName.Substring(0, fc.ColumnName.Length - "STATUS".Length) + " category status";
					fc.Caption = newCaption;

					foreach (FastRow fr in table.Rows) {
						// Only the first character counts: B, F, N and S become Both, Failure,
						// None and Success. Any other code keeps its stored value, because
						// continue skips the assignment.
						char status = fr[fc].ToString()[0];
						string val;
						switch (status) {
							case 'B':
								val = Global.GetString("Both");
								break;
							case 'F':
								val = Global.GetString("Failure");
								break;
							case 'N':
								val = Global.GetString("None");
								break;
							case 'S':
								val = Global.GetString("Success");
								break;
							default:
								continue;
						}
						fr[fc] = val;
					}
				}
			}
		}
	}
}
