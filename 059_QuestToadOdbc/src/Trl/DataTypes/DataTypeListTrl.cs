/*
 * Lists the data types an ODBC driver reports, as a browser node whose children are one
 * DataTypeTrl per row of the driver's type table.
 */
using System.Text;
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.Odbc.Trl.DataTypes
{
	public class DataTypeListTrl : BaseTrl, ITrlList, ITrlType
	{
		public DataTypeListTrl(string trl, IConnection conn) : base(trl, conn)
		{
		}

		public override string Name
		{
			get
			{
				if (new TrlParser(base.Location).Schema == null)
				{
					return Global.GetString("Data Types");
				}
				return base.Name;
			}
		}

		/// <summary>
		/// Each read borrows the native connection, asks it for the supported types and releases it
		/// in finally, even if the query throws.
		/// </summary>
		protected virtual FastTable Data 
		{
			get 
			{ 
				NativeOdbcConnection nativeConn = (NativeOdbcConnection)Connection.Db(ConnectionType.Native);
				try 
				{
					return nativeConn.GetSupportedDataTypes(); 
				}
				finally
				{
					Connection.Release(nativeConn);
				}
			}
		}
		
		public TrlCollection GetTrls()
		{	
			FastTable ft = Data;
	
			TrlCollection dataTypeTrls = new TrlCollection();
			
			foreach (FastRow row in ft.Rows)
			{
				ITrl t = CreateTrl(row);
				if (t != null) 
				{
					dataTypeTrls.Add(t);	
				}
			}	
					
			return dataTypeTrls;
		}
		
		/// <summary>
		/// A child's location is this node's location plus "/" and the TYPE_NAME column run through
		/// TrlParser.Encode. GetTrls skips rows for which an override returns null.
		/// </summary>
		protected virtual ITrl CreateTrl(FastRow row)
		{
			return new DataTypeTrl(this.Location + "/" + TrlParser.Encode(row["TYPE_NAME"].ToString()), Connection, row);
		}
		
		public virtual int GetTrlCount() 
		{		
			FastTable ft = Data;
			
			if (ft != null)
				return ft.Rows.Count;

			return 0;
		}
		
		bool ITrlType.InSchema { get { return false; } }
		string ITrlType.ParentDescription { get { return null; } }
		string ITrlType.SubFolder { get { return null; } }
	}
}
