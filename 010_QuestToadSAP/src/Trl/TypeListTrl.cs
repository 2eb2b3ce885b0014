/*
 * Builds the top-level list of object-type folders for a connection, choosing the set by provider,
 * application mode and server version. GetTrls takes one of five branches: an analysts-app set for
 * IQ or SQL Anywhere, a full IQ set, a full SQL Anywhere set, an analysts-app set for other
 * providers, and a full ASE set. The full ASE branch inserts materialized-view and profile folders
 * at fixed positions, depending on version and patch level. It also runs the database and login
 * lists to decide whether to append scheduled-job folders. Each call creates new node objects.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Map;
using Quest.Toad.SAP.Trl.ASE.AbstractPlan;
using Quest.Toad.SAP.Trl.ASE.Alias;
using Quest.Toad.SAP.Trl.ASE.Cache;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Default;
using Quest.Toad.SAP.Trl.ASE.Device;
using Quest.Toad.SAP.Trl.ASE.EncryptionKey;
using Quest.Toad.SAP.Trl.ASE.EngineGroup;
using Quest.Toad.SAP.Trl.ASE.MaterializedView;
using Quest.Toad.SAP.Trl.ASE.Segment;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl
{
	public sealed class TypeListTrl : BaseTrl, ITrlList, ITrlType
	{
	    /// <summary>
	    /// The TRL string and connection are passed straight to BaseTrl, and GetTrls later reads
	    /// Connection from it.
	    /// </summary>
	    public TypeListTrl(string trl, Db.IConnection conn)
            : base(trl, conn)
		{
		}

	    /// <summary>
	    /// The order of the checks matters. The provider test runs first, so for IQ or SQL Anywhere
	    /// the analysts-app test picks the short set before the IQ and SQL Anywhere split. Any
	    /// other provider gets ASE folders.
	    /// </summary>
	    public TrlCollection GetTrls()
	    {
	        if (Connection.Provider is IQProvider || Connection.Provider is SQLAnywhereProvider)
	        {
                if (MapValidation.IsAnalystsApp())
	            {
	                // In analysts mode IQ and SQL Anywhere get the same seven folders.
	                TrlCollection coll = new TrlCollection();
	                coll.Add(new Trl.SA.Table.TableListTrl(String.Empty, Connection));
	                coll.Add(new Trl.SA.View.ViewListTrl(String.Empty, Connection));
	                coll.Add(new Trl.SA.User.UserListTrl(String.Empty, Connection));
	                coll.Add(new Trl.SA.Group.GroupListTrl(String.Empty, Connection));
	                coll.Add(new Trl.SA.Procedure.ProcedureListTrl(String.Empty, Connection));
	                coll.Add(new Trl.SA.Function.FunctionListTrl(String.Empty, Connection));
	                coll.Add(new Trl.SA.Database.DatabaseListTrl(Connection));
	                return coll;
	            }
	            else if (Connection.Provider is IQProvider)
	            {
                    // Compared with the SQL Anywhere branch, the full IQ set has no trigger or SA
                    // index folder. It always includes login policies and the IQ and catalog
                    // store-index folders.
                    TrlCollection coll = new TrlCollection();
                    coll.Add(new Trl.SA.Table.TableListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.View.ViewListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.User.UserListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.Group.GroupListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.Procedure.ProcedureListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.Function.FunctionListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.ExternalLogin.ExternalLoginListTrl(Connection));

                    coll.Add(new Trl.SA.DBSpaces.DBSpaceListTrl(Connection));
                    coll.Add(new Trl.SA.Events.EventListTrl(Connection));
                    coll.Add(new Trl.SA.LoginPolicy.LoginPolicyListTrl(Connection));
                    coll.Add(new Trl.SA.Domain.DomainListTrl(Connection));
                    coll.Add(new Trl.SA.Database.DatabaseListTrl(Connection));
                    coll.Add(new Trl.SA.ConfigurationObject.ConfigurationObjectListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.TextIndex.TextIndexListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.IQStoreIndex.IQStoreIndexListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.CatalogStoreIndex.CatalogStoreIndexListTrl(String.Empty, Connection));

                    // For SAP IQ 16 Join Index catalogue no longer exist, so decided not to fetch the additional data to avoid errors.
                    // But refer https://support.sap.com/content/dam/library/ssmp-library/media/media-library/tech-exchange/iq/16/sap_iq_16_new_features_in_admin_and_perf.pdf 
                    // at page 19 for overview in new concepts " Join indexes are not required, as the SAP IQ optimizer does parallel processing of JOINs"
                    if (Connection.Version < new DatabaseVersion("16.0"))
                    {
                        // Example: a 15.4 server gets the join-index folder, and a 16.0 or later
                        // server does not.
                        coll.Add(new Trl.SA.JoinIndex.JoinIndexListTrl(String.Empty, Connection));
                    }
                    
                    return coll;
                }
                else
                {
                    // Collection order follows the Add calls. Login policies come last, and only
                    // when the version allows them.
                    TrlCollection coll = new TrlCollection();
                    coll.Add(new Trl.SA.Table.TableListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.View.ViewListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.User.UserListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.Group.GroupListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.Procedure.ProcedureListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.Function.FunctionListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.Trigger.TriggerListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.ExternalLogin.ExternalLoginListTrl(Connection));

                    coll.Add(new Trl.SA.DBSpaces.DBSpaceListTrl(Connection));
                    coll.Add(new Trl.SA.Events.EventListTrl(Connection));
                    coll.Add(new Trl.SA.Domain.DomainListTrl(Connection));
                    coll.Add(new Trl.SA.Database.DatabaseListTrl(Connection));
                    coll.Add(new Trl.SA.ConfigurationObject.ConfigurationObjectListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.TextIndex.TextIndexListTrl(String.Empty, Connection));
                    coll.Add(new Trl.SA.SAIndex.SAInexListTrl(String.Empty, Connection));
                    // Example: a 10.x server omits login policies, and an 11.x server gets them.
                    if (Connection.Version.Major > 10)
                    {
                        coll.Add(new Trl.SA.LoginPolicy.LoginPolicyListTrl(Connection));
                    }
                    return coll;
                }
            }
            else if (MapValidation.IsAnalystsApp() == true)
            {
                // In analysts mode the procedure list is built for the connection's default
                // schema, while the full ASE set passes an empty string.
                TrlCollection coll = new TrlCollection();
                coll.Add(new Trl.ASE.Table.TableListTrl(String.Empty, Connection));
                coll.Add(new Trl.ASE.View.ViewListTrl(String.Empty, Connection));
                coll.Add(new Trl.ASE.Trigger.TriggerListTrl(String.Empty, Connection));
                coll.Add(new Trl.ASE.User.UserListTrl(String.Empty, Connection));
                coll.Add(new Trl.ASE.Procedure.ProcedureListTrl(Connection.DefaultSchema, Connection));
                coll.Add(new Trl.ASE.Database.DatabaseListTrl(Connection));
                return coll;
            }
            else
            {
                // Databases and logins are held in locals because their GetTrls results are
                // searched further down, beyond being added to the collection.
                Trl.ASE.Database.DatabaseListTrl databases = new Trl.ASE.Database.DatabaseListTrl(Connection);
                Trl.ASE.Login.LoginListTrl logins = new Trl.ASE.Login.LoginListTrl(Connection);

                TrlCollection coll = new TrlCollection();

                // The Insert calls below use fixed indexes into this order. Adding or removing an
                // entry above shifts where materialized views and profiles land.
                coll.Add(new Trl.ASE.Table.TableListTrl(string.Empty, Connection));
                coll.Add(new Trl.ASE.View.ViewListTrl(string.Empty, Connection));
                coll.Add(new Trl.ASE.Index.IndexListTrl(string.Empty, Connection));
                coll.Add(new Trl.ASE.ForeignKey.ForeignKeyListTrl(string.Empty, Connection));
                coll.Add(new Trl.ASE.Trigger.TriggerListTrl(string.Empty, Connection));
                coll.Add(new Trl.ASE.User.UserListTrl(string.Empty, Connection));
                coll.Add(new Trl.ASE.Alias.AliasListTrl(string.Empty, Connection));
                coll.Add(new Trl.ASE.UserMessages.UserMessagesListTrl(string.Empty, Connection));
                coll.Add(new Trl.ASE.Group.GroupListTrl(string.Empty, Connection));
                coll.Add(new Trl.ASE.Procedure.ProcedureListTrl(string.Empty, Connection));
                coll.Add(new Trl.ASE.Procedure.ExtendedStoredProcedureListTrl(string.Empty, Connection));

                coll.Add(new Trl.ASE.Function.FunctionListTrl(string.Empty, Connection));
                coll.Add(new Trl.ASE.Default.DefaultListTrl(string.Empty, Connection));
                coll.Add(new Trl.ASE.Rule.RuleListTrl(string.Empty, Connection));
                coll.Add(new Trl.ASE.UDDT.UserDefinedDatatypeListTrl(string.Empty, Connection));

                coll.Add(new Trl.ASE.Segment.SegmentListTrl(string.Empty, Connection));
                coll.Add(new Trl.ASE.AbstractPlan.AbstractPlanListTrl(string.Empty, Connection));
                coll.Add(new Trl.ASE.Java.JavaJarListTrl(string.Empty, Connection));
                coll.Add(new Trl.ASE.EncryptionKey.EncryptionKeyListTrl(string.Empty, Connection));

                coll.Add(databases);
                coll.Add(logins);
                coll.Add(new Trl.ASE.ServerRole.ServerRoleListTrl(Connection));
                coll.Add(new Trl.ASE.Device.DeviceListTrl(Connection));
                coll.Add(new Trl.ASE.RemoteServer.RemoteServerListTrl(Connection));
                coll.Add(new Trl.ASE.Cache.CacheListTrl(Connection));
                coll.Add(new Trl.ASE.ExecutionClass.ExecutionClassListTrl(Connection));
                coll.Add(new Trl.ASE.EngineGroup.EngineGroupListTrl(Connection));
                coll.Add(new Trl.ASE.ResourceLimit.ResourceLimitListTrl(Connection));

                // Materialized views need 15.7 with ESD#2 or later, or any 16.0 or later server.
                if (((SybaseConnection)Connection).Version >= new Db.DatabaseVersion(15, 7, 0))
                {
                    bool isAboveESD2 = false;

                    #region
                    // ExactServerVersion must split on '/' into at least three segments, because
                    // the third segment is read for the ESD marker; fewer segments throw here.
                    string[] sybverc = ((SybaseConnection)Connection).ExactServerVersion.Split(new char[] { '/' });
                    string sybespd = sybverc[2];

                    if (sybespd.IndexOf("ESD#") > -1)
                    {
                        double esdver;
                        // The text after "ESD#" is parsed with invariant culture. Example:
                        // "ESD#4.2" yields 4.2, which is at least 2. If the text does not parse,
                        // isAboveESD2 stays false.
                        if (double.TryParse(sybespd.Substring(sybespd.IndexOf("ESD#") + 4), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out esdver))
                        {
                            isAboveESD2 = (esdver >= 2);
                        }
                    }
                    #endregion

                    if (isAboveESD2 || Connection.Version >= new DatabaseVersion(16, 0))
                    {
                        // Index 2 places materialized views right after tables and views, and
                        // every later entry moves down one.
                        coll.Insert(2, new Trl.ASE.MaterializedView.MaterializedViewListTrl(string.Empty, Connection));
                    }
                }

                if (((SybaseConnection)Connection).Version >= new Db.DatabaseVersion("15.7.0"))
                {
                    Trl.ASE.Profile.ProfileListTrl profiles = new Trl.ASE.Profile.ProfileListTrl(Connection);
                    // Index 22 is counted after the optional materialized-view insert. Without
                    // that insert, ServerRole sits at 21, so profiles go between ServerRole and
                    // Device. With it, logins move to 21, so profiles go between logins and
                    // ServerRole.
                    coll.Insert(22, profiles);
                }

                // Only a database named exactly "sybmgmtdb" leads on to the login check.
                TrlCollection dbColl = databases.GetTrls();

                Trl.ASE.Database.DatabaseTrl sybmgmtdb = dbColl.Find(param => param.Name == "sybmgmtdb") as Trl.ASE.Database.DatabaseTrl;
                if (sybmgmtdb != null)
                {
                    TrlCollection loginsColl = logins.GetTrls();
                    // The login whose name equals the connection's user name must exist with
                    // EnableScheduleJob true. Then five scheduled-job folders rooted at "master"
                    // are appended at the end.
                    Trl.ASE.Login.LoginTrl appLog = loginsColl.Find(param => param.Name == Connection.ConnectOptions.UserName) as Trl.ASE.Login.LoginTrl;
                    if (appLog != null && appLog.EnableScheduleJob == true)
                    {
                        Trl.ASE.ScheduledJobs.SchedJobsListTrl schFolder = new Trl.ASE.ScheduledJobs.SchedJobsListTrl("master", Connection);
                        coll.Add(new Trl.ASE.ScheduledJobs.SchedJobsListTrl("master", Connection));
                        coll.Add(new Trl.ASE.ScheduledJobs.ScheduleListTrl("master", Connection));
                        coll.Add(new Trl.ASE.ScheduledJobs.JobListTrl("master", Connection));
                        coll.Add(new Trl.ASE.ScheduledJobs.JobHistoryListTrl("master", Connection));
                        coll.Add(new Trl.ASE.ScheduledJobs.JobJSTemplateListTrl("master", Connection));
                    }
                }
                return coll;
            }
        }

		/// <summary>
		/// The type list sits outside any schema.
		/// </summary>
		public bool InSchema => false;

	    public string ParentDescription => null;

	    public string SubFolder => null;
	}
}
