/*
 * Lists the Agent jobs from msdb with their category, owner and dates. Each row becomes a generic
 * node whose TRL is this list's TRL with the job name in the Schema part.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl.Jobs
{
    /// <summary>The SQL Server Agent jobs of the server (msdb.dbo.sysjobs_view).</summary>
    public sealed class JobListTrl : SSFilteredSqlTrl, ITrlType
    {
        /// <summary>
        /// The LEFT JOIN keeps jobs with no category. SUSER_SNAME turns the owner SID into a login
        /// name, or NULL when the SID does not resolve.
        /// </summary>
        public const string JobList = @"SELECT j.name AS Name, j.enabled AS Enabled, j.description AS Description,
  c.name AS Category, SUSER_SNAME(j.owner_sid) AS Owner, j.date_created AS DateCreated, j.date_modified AS DateModified
FROM msdb.dbo.sysjobs_view j
LEFT JOIN msdb.dbo.syscategories c ON c.category_id = j.category_id
WHERE 1 = 1{{Filter}}
ORDER BY j.name";

        public JobListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Statement = JobList;
            Name = Global.GetString("Jobs");
        }

        public bool InSchema
        {
            get { return false; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // Copying this TRL keeps its type JOB, so job nodes differ only in the Schema part.
            TrlParser parser = new TrlParser(this) { Schema = (string)row["Name"] };
            return new BaseTrl(parser.Trl, Connection);
        }

        public static string GetJobListTrlLocation(IConnection conn)
        {
            return new TrlParser(conn.TypeTrl) { Type = "JOB" }.Trl;
        }

        public static JobListTrl GetJobListTrl(IConnection conn)
        {
            return new JobListTrl(GetJobListTrlLocation(conn), conn);
        }
    }
}
