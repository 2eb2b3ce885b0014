/*
 * Represents one domain node, which DomainListTrl creates and fills with property values. It
 * supplies a single info tab, a DROP DOMAIN script through SASqlBuilder, and a copy of itself.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.SAP.LiveCache;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.SA.Schedule;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.SA.Domain
{
    public sealed class DomainTrl : ObjectTrl, ICloneable, ITrlDrop, ISupportScheduleJob
    {
        readonly string _domain;
        /// <summary>
        /// Set only when the object data is a short, so any other data leaves 0. Clone then passes
        /// that 0, boxed as a short, as the new node's object data.
        /// </summary>
        readonly short _domain_id;
        public DomainTrl(IConnection conn, string domain, object objectData)
            : base(TrlStrings.CreateNewStringTrl(typeof(DomainTrl), domain, null, null, objectData, conn), conn)
        {
            _domain = domain;
            if (objectData is short)
                _domain_id = (short)objectData;
        }

        #region Properties
        public string Creator { get; set; }
        public string BaseType { get; set; }
        public int Precision { get; set; }
        public int Scale { get; set; }
        public string AllowNulls { get; set; }
        public string DefaultValue { get; set; }
        public string CheckConstraint { get; set; }
        #endregion
        #region ITrl Members
        public override string Description { get { return Name; } }

        /// <summary>
        /// Name comes from the Schema part of the parsed location; the setter discards any
        /// assignment.
        /// </summary>
        public override string Name
        {
            get { return Parser.Schema; }
            set { }
        }

        public override bool InSchema { get { return false; } }

        public override string ParentDescription { get { return null; } }
        public override string SubFolder { get { return null; } }

        #endregion

        #region ITrlImages members

        public override int ImageIndex { get { return 563; } }
        #endregion
        /// <summary>
        /// The only child node is the domain info tab.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            var trls = new TrlCollection
            {
                DomainInfoTab.CreateTrl(this, Connection)
            };
            return trls;
        }

        #region ICloneable members

        /// <summary>
        /// The copy keeps the name and id, but none of the property values such as BaseType or
        /// Scale, which stay at their defaults.
        /// </summary>
        public object Clone()
        {
            return new DomainTrl(Connection, _domain, _domain_id);
        }

        #endregion

        #region ITrlDrop members

        /// <summary>
        /// The builder runs in non-batch mode and drops the domain by Name, so the script uses the
        /// same text the node displays.
        /// </summary>
        public string GetDropSql(object options)
        {
            var builder = new SASqlBuilder(Connection) { Batch = false };

            builder.DropDomain(Name);

            return builder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion
        public bool IsSupportScheduleJob()
        {
            return true;
        }
    }
}
