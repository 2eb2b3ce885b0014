/*
 * Describes the generic ODBC provider to the connection framework. This covers its identity, its
 * sub-providers for particular databases reached over ODBC, and how OdbcConnectMediator settings
 * are turned into and recovered from an ODBC connection string. ConnectString builds the string
 * from the mediator's own fields. It then lets values parsed from the driver-specific extras
 * override user, password, DSN and driver, and appends any remaining extra pairs. Connections and
 * ETL factories come from the facility registry by key, not by direct construction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Odbc;
using System.Reflection;

using Quest.Toad.Util;
using Quest.Toad.ConnectionManager;
using System.Data;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Db;
using Quest.Toad.ETL;
using Quest.Toad.Map;

namespace Quest.Toad.Odbc
{
    public class OdbcProvider : Quest.Toad.Db.Provider, IDisposable
    {
        override public string ConnectionIDName
        {
            get
            {
                return Global.GetString("SID");
            }
        }

        public override int ImageIndex
        {
            get { return 434; }
        }

        public override int ImageOverlayIndex
        {
            get { return 533; }
        }

        public override string Scheme
        {
            get
            {
                return "odbc";
            }
        }

        public override string Type
        {
            get { return "Odbc"; }
        }



		static public string GetCachedExplain(Connection conn, string hash, string address)
		{
			return string.Empty;
		}

		/// <summary>
		/// Base sub-providers come first. The fixed list is added only when the runtime type is
		/// exactly OdbcProvider, so derived providers do not repeat it. The "Impala" entry appears
		/// only when MapValidation.IsAnalystProEdition is true.
		/// </summary>
		override public IEnumerable<IProvider> GetSubProviders()
		{
			foreach (var baseProvider in base.GetSubProviders())
				yield return baseProvider;

			if (GetType() == typeof(OdbcProvider))
			{
                yield return new SubProviderBase(this, "HPVertica") { DisplayName = "Vertica", ImageIndex = 898, ImageOverlayIndex = 917 };

                yield return new SubProviderBase(this, "IBMNetezza") { DisplayName = "IBM Netezza", ImageIndex = 901, ImageOverlayIndex = 401 };

				yield return new SubProviderBase(this, "IBMiSeries") { DisplayName = "IBM DB2 iSeries", ImageIndex = 900, ImageOverlayIndex = 919 };

                yield return new SubProviderBase(this, "Redshift") { DisplayName = "Amazon Redshift", ImageIndex = 958, ImageOverlayIndex = 959 };

				yield return new SubProviderBase(this, "Greenplum") { DisplayName = "Greenplum", ImageIndex = 955, ImageOverlayIndex = 956 };

                if (MapValidation.IsAnalystProEdition)
                {
                    yield return new SubProviderBase(this, "Impala") { DisplayName = "Cloudera Impala", ImageIndex = 1014, ImageOverlayIndex = 1015, ConnectionCategory = NoSQLConnectionCategory};
                }
			}
		}

		public override BaseConnectionPropertiesPanel CreateConnectionPanel(IProvider subProvider)
        {
            return new OdbcConnectionControl();
        }

		#region Method ConnectStringToMediator

		/// <summary>
		/// Only DSN, UID and PWD go into dedicated mediator fields; PopulateExtraParameters passes
		/// every other key to ExtraOptions.
		/// </summary>
		public override ConnectMediator ConnectStringToMediator(string connectString)
		{
			OdbcConnectionStringBuilder builder = new OdbcConnectionStringBuilder(connectString);

			OdbcConnectMediator mediator = new OdbcConnectMediator();
			mediator.GroupPath = this.DisplayName;

			string s = OdbcProvider.LookupBuilderValue(builder, "DSN");
			if (s != null)
			{
				mediator.DataSourceName = s;
				
			}

			s = LookupBuilderValue(builder, "UID");
			if (s != null)
				mediator.UserName = s;

			s = LookupBuilderValue(builder, "PWD");
			if (s != null)
				mediator.Password = s;

			PopulateExtraParameters(mediator, connectString);

			return mediator;
		}

		/// <summary>
		/// Splits on ';' and then at the first '=', so "A=1;B=x=y" gives A→1 and B→x=y. Pieces with
		/// no '=' or starting with '=' are skipped. StringDictionary keys are case-insensitive, and
		/// Add throws on a repeated key.
		/// </summary>
		internal static System.Collections.Specialized.StringDictionary ConnectStringToStringDictionary(string connectString)
		{
			System.Collections.Specialized.StringDictionary retValue = new System.Collections.Specialized.StringDictionary();
			string[] pairs = connectString.Split(";".ToCharArray());
			for (int i = 0; i < pairs.Length; i++)
			{
				int index = pairs[i].IndexOf("=");

				if (index > 0 && pairs[i].Length > index)
				{
					retValue.Add(pairs[i].Substring(0, index), pairs[i].Substring(index + 1));
				}
			}

			return retValue;
		}
		#endregion

		#region Method ConnectString

		public override string ConnectString(ConnectMediator mediator) 
		{
			OdbcConnectMediator odbcMediator = (OdbcConnectMediator) mediator;
			OdbcConnectionStringBuilder builder = new OdbcConnectionStringBuilder();

			// Detection here checks the lowercased driver name for two marker words, not the
			// sub-provider type.
			bool isItImpala = !string.IsNullOrEmpty(odbcMediator.Driver) ? odbcMediator.Driver.ToLower().Contains("cloudera") && odbcMediator.Driver.ToLower().Contains("impala") : false;

			if (!String.IsNullOrEmpty(odbcMediator.DataSourceName))
			{
				builder.Dsn = odbcMediator.DataSourceName;
			}

			// Driver is set only when no DSN is given, so a DSN takes precedence.
			if (!String.IsNullOrEmpty(odbcMediator.Driver) && string.IsNullOrEmpty(odbcMediator.DataSourceName))
			{
				builder.Driver = odbcMediator.Driver;
			}

			if (!String.IsNullOrEmpty(odbcMediator.UserName))
			{
				builder["Uid"] = odbcMediator.UserName;
			}

			if (!String.IsNullOrEmpty(odbcMediator.Password))
			{
				// An empty decryption result leaves Pwd unset. A matching driver with no stored
				// password gets an explicit empty Pwd instead.
				string dPassword = Encryption.Decrypt( odbcMediator.Password );
				if(!string.IsNullOrEmpty(dPassword))
					builder["Pwd"] = Encryption.Decrypt(odbcMediator.Password);
			}
			else if(isItImpala)
				builder["Pwd"] = string.Empty;


			// Values parsed from the extra options override those taken from the mediator's own
			// fields above.
			ConnectionStringParser extraCSParameters = new ConnectionStringParser(odbcMediator.GetExtraConnectionParameters());
			if (!String.IsNullOrEmpty(extraCSParameters.Username))
				builder["Uid"] = extraCSParameters.Username;
			if (!String.IsNullOrEmpty(extraCSParameters.Password))
				builder["Pwd"] = extraCSParameters.Password;
			if (!String.IsNullOrEmpty(extraCSParameters.Dsn))
			{
				builder.Dsn = extraCSParameters.Dsn;
			}
			if (!String.IsNullOrEmpty(extraCSParameters.Driver))
			{
				builder.Driver = extraCSParameters.Driver;
			}

			// Now add everything else.
			string outcs = builder.ConnectionString;
			// Remaining pairs are appended raw after the builder output; e.g. "Dsn=X;Uid=u" plus
			// Opt=1 becomes "Dsn=X;Uid=u;Opt=1".
			foreach (KeyValuePair<string, string> kvp in extraCSParameters.ExtraParameters)
				outcs += ";" + kvp.Key + "=" + kvp.Value;

			return outcs;
		}
		#endregion

		/// <summary>
		/// The facility supplies the concrete connection type. It needs a public constructor taking
		/// this provider's runtime type and ConnectMediatorType, and is invoked with this provider
		/// and the mediator.
		/// </summary>
		override protected Connection CreateProviderConnection(ConnectMediator mediator)
		{
			// Create the connection using the Facility mechanism.
			Facility facility = FacilityFactory.GetFacility("Database:Odbc/Connection:Odbc");
			Type connectionType = facility.ImplementationType;

			ConstructorInfo pubCtorInfo = connectionType.GetConstructor(new Type[] { this.GetType(), ConnectMediatorType });
			return (Connection)pubCtorInfo.Invoke(new object[] { this, mediator });
		}

		public override string DisplayName
		{
			get { return "ODBC Generic"; }
		}

		/// <summary>
		/// The host part is the DSN when one is set, otherwise the driver name.
		/// </summary>
		override public string Trl(ConnectMediator connOptions)
		{
			OdbcConnectMediator mediator = (OdbcConnectMediator)connOptions;
			OdbcTrlParser parser = new OdbcTrlParser();
			
			if( !String.IsNullOrEmpty(mediator.DataSourceName) )
				parser.HostName = mediator.DataSourceName;
			else
				parser.HostName = mediator.Driver;
			
			parser.User = mediator.UserName;
			parser.SCHEME_TYPE = this.Scheme;
			return parser.Trl;
		}
        
		#region Property ConnectMediatorType

		override public Type ConnectMediatorType
		{
			get 
			{
				return typeof( OdbcConnectMediator );
			}
		}

		#endregion

		/// <summary>
		/// Builds a probe mediator with the sample profile's DSN and user. If the hierarchy finds a
		/// matching profile, its auto-connect is turned off.
		/// </summary>
		public override void DisableConnectToSampleDatabase ()
		{
			OdbcConnectMediator mediator = new OdbcConnectMediator ();
			mediator.DataSourceName = "Toad Sample Database";
			mediator.UserName = "QUEST";
			mediator.SavePassword = true;

			ConnectMediator conn = ConnectionHierarchy.Instance.Find (mediator, true);
			if (conn != null) conn.AutoConnect = false;
		}

		#region Private Methods

		/// <summary>
		/// Returns null when the key is absent or its value is not a string.
		/// </summary>
		static private string LookupBuilderValue(OdbcConnectionStringBuilder builder, string Key)
		{
			object objVal;

			if (builder.TryGetValue(Key, out objVal))
			{
				if(objVal is string)
					return objVal as string;
			}
			return null;
		}

		/// <summary>
		/// Reparses the original string and removes the three keys already mapped to mediator
		/// fields, leaving only the extras.
		/// </summary>
		static private void PopulateExtraParameters(OdbcConnectMediator mediator, string connectString)
		{
			OdbcConnectionStringBuilder builder = new OdbcConnectionStringBuilder(connectString);
			builder.Remove("DSN");
			builder.Remove("UID");
			builder.Remove("PWD");
			mediator.ExtraOptions.ConnectionString = builder.ToString();
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		#endregion

		/// <summary>
		/// The facility key includes this provider's Type, so a subclass with another Type gets its
		/// own factory. The base factory is used when none is registered.
		/// </summary>
		override public IETLFactory GetETLFactory()
		{
			var facility = FacilityFactory.GetFacility(
				string.Format("Database:Odbc/ProfilerFactory:{0}", Type));
			if (facility != null)
				return (IETLFactory)facility.Instance;
			
			return base.GetETLFactory();
		}
	}
}
