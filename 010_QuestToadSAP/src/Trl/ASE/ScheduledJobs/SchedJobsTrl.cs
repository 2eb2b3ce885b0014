/*
 * Represents one scheduled job, built from a SchedJobData row of the job list. Its name, drop and
 * rename all read that data. The display name combines schedule and job names, while drop and
 * rename address the job by its ID. Renaming takes two steps: GetRenameSQL produces the server
 * statement and GetRenamedTrl the new node.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.FastData;
using Quest.Toad.Trl;

using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.SQL;

namespace Quest.Toad.SAP.Trl.ASE.ScheduledJobs
{
    public class SchedJobsTrl : ObjectTrl, ICloneable, ITrlDrop, ITrlRename
    {
        private readonly string _name;       
        private readonly string _owner;

        /// <summary>
        /// Set from the constructor data; drop and rename read its ID, so they need data of type
        /// SchedJobData.
        /// </summary>
        private SchedJobData m_Data;

        public SchedJobData SchedJobData { get { return m_Data; } }
        

        public SchedJobsTrl(string database, IConnection conn, string name, string owner, object data) :
            base(TrlStrings.CreateNewStringTrl(typeof(SchedJobsTrl), database, name, owner, data, conn), conn)
        {            
            _name = name;
            _owner = owner;
            m_Data = data as SchedJobData;
        }


        /// <summary>
        /// With data, schedule nightly and job backup give nightly(backup); without data, the
        /// constructor name is used.
        /// </summary>
        public override string Name
        {
            get
            {
                if (m_Data != null)
                    return m_Data.ScheduleName + "(" + m_Data.JobName + ")";
                else
                    return _name;
            }
        }


        public override TrlCollection GetTrls()
        {
            TrlCollection trls = new TrlCollection();
            // The only child is the job tab from ScheduleJobTab.
            trls.Add(ScheduleJobTab.CreateSchedJobTrl(this, Connection));            

            return trls;
        }


        public override bool InSchema
        {
            get { return false; }
        }

        public override string ParentDescription
        {
            get { return null; }
        }

        public override string SubFolder
        {
            get { return null; }
        }

        #region ITrlImages

        public override int ImageIndex
        {
            get { return 0x1cc; }
        }

        public override int SelectedImageIndex
        {
            get { return 0x1cc; }
        }

        public override int StateImageIndex
        {
            get { return -1; }
        }

        #endregion        


        #region ICloneable Members

        /// <summary>
        /// The clone gets the same SchedJobData object, so changes through either node show in
        /// both; Parser.Schema is passed as the database.
        /// </summary>
        public object Clone()
        {
            return new SchedJobsTrl(Parser.Schema, Connection, _name, _owner, SchedJobData);
        }


        #endregion

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            AseSqlBuilder b = new AseSqlBuilder(Connection) { Batch = false };
            // Drops by the job ID, not by name.
            b.DropSchedJob(m_Data.ID);
            return b.ToString();
        }
        
        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        public string Source
        {
            get { return RecreateSource; }
        }

        /// <summary>
        /// Empty: no recreate script is produced for jobs.
        /// </summary>
        public string RecreateSource
        {
            get {return "";}
        }

        #region ITrlRename Members

        public string GetRenameSQL(string newName)
        {
            // Batch on, with a Use of this node's database first so the rename runs in that
            // database.
            AseSqlBuilder builder = new AseSqlBuilder(Connection) { Batch = true };
            builder.Use(Parser.Schema);
            builder.RenameJobNameObject(m_Data.ID, newName);
            return builder.ToString();
        }

        public ITrl GetRenamedTrl(string newName)
        {
            SybaseTrlParser trp = new SybaseTrlParser(Parser.ToString());
            // The new node reuses the SchedJobData, whose JobName takes the name the rename sets,
            // so Name shows the schedule with the new job name.
            this.SchedJobData.JobName = newName;
            return new SchedJobsTrl(Parser.Schema, Connection, newName, _owner, this.SchedJobData);
        }

        #endregion
    }
}
