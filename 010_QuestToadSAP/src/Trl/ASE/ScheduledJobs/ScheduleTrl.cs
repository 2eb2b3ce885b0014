/*
 * Represents one schedule, built from a SchedJobData row of the schedule list. Drop and rename
 * address the schedule by the ID in that data, and the child tab shows its details. Unlike a job
 * node, its display name is the stored name, so after a rename the new node shows the new name
 * without changing the data.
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
    public class ScheduleTrl : ObjectTrl, ICloneable, ITrlDrop, ITrlRename
    {
        private readonly string _name;       
        private readonly string _owner;

        /// <summary>
        /// Set from the constructor data; drop and rename read its ID, so they need data of type
        /// SchedJobData.
        /// </summary>
        private SchedJobData m_Data;

        public SchedJobData SchedJobData { get { return m_Data; } }
               

        public ScheduleTrl(string database, IConnection conn, string name, string owner, object data) :
            base(TrlStrings.CreateNewStringTrl(typeof(ScheduleTrl), database, name, owner, data, conn), conn)
        {            
            _name = name;
            _owner = owner;
            m_Data = data as SchedJobData;
        }


        /// <summary>
        /// Always the constructor name, even when data is present.
        /// </summary>
        public override string Name
        {
            get
            {
                return _name;
            }
        }

                
        public override TrlCollection GetTrls()
        {
            TrlCollection trls = new TrlCollection();
            trls.Add(ScheduleJobTab.CreateScheduleTrl(this, Connection));            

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

        public object Clone()
        {
            // The clone shares the same SchedJobData object.
            return new ScheduleTrl(Parser.Schema, Connection, _name, _owner, SchedJobData);
        }


        #endregion

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            AseSqlBuilder b = new AseSqlBuilder(Connection) { Batch = false };
            // Drops by ID, not by name.
            b.DropSchedule(m_Data.ID);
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

        public string RecreateSource
        {
            // Empty: no recreate script is produced for schedules.
            get {return "";}
        }

        #region ITrlRename Members

        public string GetRenameSQL(string newName)
        {
            AseSqlBuilder builder = new AseSqlBuilder(Connection) { Batch = true };
            // The Use of this node's database comes before the rename, so the rename runs there.
            builder.Use(Parser.Schema);
            builder.RenameScheduleNameObject(m_Data.ID, newName);
            return builder.ToString();
        }

        public ITrl GetRenamedTrl(string newName)
        {
            SybaseTrlParser trp = new SybaseTrlParser(Parser.ToString());
            // Leaves the shared data's ScheduleName unchanged; the new node shows newName through
            // its own name.
            return new ScheduleTrl(Parser.Schema, Connection, newName, _owner, this.SchedJobData);
        }

        #endregion
    }
}
