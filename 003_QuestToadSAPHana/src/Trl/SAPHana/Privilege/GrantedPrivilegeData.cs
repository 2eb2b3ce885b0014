/*
 * Holds one granted-privilege row as typed properties, with two optional callbacks fired when the
 * grantable or valid flag is set to true. The row constructor parses the grantee and privilege
 * types from text, quotes schema and object names when the connection says they need quoting, and
 * turns TRUE strings into booleans. Name then builds a display label from the stored values.
 */
using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Granted;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Privilege
{
	public sealed class GrantedPrivilegeData : TrlEntityData
	{
		/// <summary>
		/// Invoked by the IsGrantable setter each time true is assigned, even if the flag was
		/// already true; the row constructor's assignment never fires it, because no callback can
		/// be set yet at that point.
		/// </summary>
		public Action GrantableChangedToTrue { get; set; }

		public Action ValidChangedToTrue { get; set; }

		public GrantedPrivilegeData() { }

		public GrantedPrivilegeData(FastRow row, IConnection connection)
		{
			// The privilege type comes from OBJECT_TYPE, the same column that is also stored as
			// text in ObjectType; Enum.Parse throws if the text matches no PrivilegeType member.
			PrivilegeType = (PrivilegeType)Enum.Parse(typeof(PrivilegeType), GetStringFromFastRow(row, "OBJECT_TYPE"));				
			Grantee = GetStringFromFastRow(row, "GRANTEE");			
			GranteeType = (GranteeType)Enum.Parse(typeof(GranteeType), GetStringFromFastRow(row, "GRANTEE_TYPE"));		
			Grantor = GetStringFromFastRow(row, "GRANTOR");
			ObjectType = GetStringFromFastRow(row, "OBJECT_TYPE");
			Schema = GetStringFromFastRow(row, "SCHEMA_NAME");
			if(connection.Scheme.NeedsQuoteInSql(connection, Schema))
			{
				Schema = connection.Scheme.Quote(connection, Schema, true);
			}
			ObjectName = GetStringFromFastRow(row, "OBJECT_NAME");
			if (connection.Scheme.NeedsQuoteInSql(connection, ObjectName))
			{
				ObjectName = connection.Scheme.Quote(connection, ObjectName, true);
			}
			ColumnName = GetStringFromFastRow(row, "COLUMN_NAME");
			Privilege = GetStringFromFastRow(row, "PRIVILEGE");
			// Only the exact string TRUE gives true; null, lowercase true or any other text gives
			// false.
			IsGrantable = GetStringFromFastRow(row, "IS_GRANTABLE") == "TRUE";
			IsValid = GetStringFromFastRow(row, "IS_VALID") == "TRUE";
		}

		public PrivilegeType PrivilegeType { get; set; }
		public string Name
		{			
			get
			{
				// Label rules: schema only gives S; schema and object give T(S); object only gives
				// T; neither gives the privilege text, such as SELECT. The parts may already carry
				// quotes added by the constructor.
				if (!string.IsNullOrEmpty(Schema) && string.IsNullOrEmpty(ObjectName))
				{
					return Schema;
				}

				if (!string.IsNullOrEmpty(Schema) || !string.IsNullOrEmpty(ObjectName))
				{
					if (!string.IsNullOrEmpty(Schema))
					{
						return ObjectName + "(" + Schema + ")";
					}
					else
					{
						return ObjectName;
					}
				}

				return Privilege;	
			}
			set
			{
				this.m_name = value;
			}
		}
		public string Grantee { get; set; }
		public GranteeType GranteeType { get; set; }
		public string Grantor { get; set; }
		public string ObjectType { get; set; }
		public string Schema { get; set; }
		public string ObjectName { get; set; }
		public string ColumnName { get; set; }
		public string Privilege { get; set; }
		public bool IsGrantable
		{
			get
			{
				return this.isGrantable;
			}
			set
			{
				this.isGrantable = value;

				if (this.GrantableChangedToTrue != null & value)
				{
					this.GrantableChangedToTrue();
				}
			}
		}
		public bool IsValid
		{
			get
			{
				return this.isValidable;
			}
			set
			{
				this.isValidable = value;

				if (this.ValidChangedToTrue != null & value)
				{
					this.ValidChangedToTrue();
				}
			}
		}

		private bool isGrantable;
		private bool isValidable;
		private string m_name;
	}
}
