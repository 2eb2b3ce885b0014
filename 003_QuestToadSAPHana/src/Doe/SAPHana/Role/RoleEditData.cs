/*
 * Holds the editable state of a database role (its name, a connection and a grantee collection
 * built from both) and turns that state into SQL for create, alter and drop. Setting Name or
 * Grantees raises PropertyChanged, and validation checks only that a name is present. The SQL
 * methods read the grantee collection, so it must exist before they are called.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Quest.Toad.SAPHana.Doe.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Granted;


namespace Quest.Toad.SAPHana.Doe.SAPHana.Role
{
	public class RoleEditData : IDoeOperation, INotifyPropertyChanged
	{
		private string name;
		private Db.IConnection _connection;
		private RoleGranteeCollection grantees;
		
		/// <summary>
		/// Leaves every field null, so Grantees must be assigned before any SQL method that reads
		/// the collection is called.
		/// </summary>
		public RoleEditData()
		{
		}
		
		public RoleEditData(Db.IConnection connection,string roleName)
		{
			name = roleName;
			_connection = connection;
			grantees = new RoleGranteeCollection(name,connection);
		}
		
		/// <summary>
		/// Same as the two-argument constructor, but it also hands granteeType to the grantee
		/// collection.
		/// </summary>
		public RoleEditData(Db.IConnection connection,string roleName,GranteeType granteeType)
		{
			name = roleName;
			_connection = connection;
			grantees = new RoleGranteeCollection(name,granteeType,connection);
		}
		
		public string Name
		{
			get { return name; }
			set 
			{
				name = value; 
				OnPropertyChanged("Name");
			}
		}
		
		public RoleGranteeCollection Grantees
		{
			get { return grantees; }
			set 
			{
				grantees = value; 
				OnPropertyChanged("Grantees");
			}
		}
		
		public IEnumerable<ErrorInfo> GetErrorMessageList()
		{
			var lst = new List<ErrorInfo>();
			
			// Null and empty names each give the single "Missing Name" error. A name made only of
			// spaces passes.
			if(string.IsNullOrEmpty(name))
			{
				lst.Add(
					new ErrorInfo()
					{
						PropertyName = "Name",
						Title = "Missing Name",
						Message = "You need to enter a role name."
					});
			}
			
			return lst;
		}
		public string GetCreateSql()
		{
			SQL.SAPHanaSqlBuilder builder = new SQL.SAPHanaSqlBuilder(_connection);
			return builder.CreateRole(name,grantees);
		}

        public string GetCreateSqlForUser()
        {
            StringBuilder builder = new StringBuilder();

            // AppendLine adds a trailing line break, so this result differs from
            // GetAlterSqlForUser only by that newline.
            builder.AppendLine(grantees.GetUserGranteeSql(name));

            return builder.ToString();
        }

        public string GetAlterSqlForUser()
        {
            return grantees.GetUserGranteeSql(name);
        }

        public string GetAlterSql()
		{
			return grantees.GetRoleGranteeSql(name);
		}
		
		public string GetDropSql()
		{
			// The name goes in exactly as stored, with no quoting. For example, R1 gives "DROP
			// ROLE R1;".
			return string.Format("DROP ROLE {0};",name);
		}
		
		#region PropertyChanged
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate to a local means the null check and the call use the same
			// handler, even if a subscriber detaches in between.
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		#endregion
	}
}
