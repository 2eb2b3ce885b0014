/*
 * Lists the event types and filters that the DB2 catalog view syscat.events records for one event
 * monitor. When the query completes, it gives the two result columns localized captions.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.DB2.Trl;


namespace Quest.Toad.DB2.Trl.Events
{
    public sealed class EventFilterTrl : DB2BaseGridViewTrl
    {
        protected internal override Sql GenerateSql()
        {
            return base.NewSql("Event Types", @"
SELECT type, filter 
FROM syscat.events
WHERE evmonname = ?
FOR FETCH ONLY WITH UR
", "DB2", "9.5");
        }

        public EventFilterTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            this.Name = Quest.Toad.Util.Global.GetString("Monitoring Events");
            // The query's single positional marker, evmonname = ?, is bound to the object name
            // parsed from this node's location, so that location must name the event monitor.
            this.Parameters = new object[] { this.Parser.DatabaseObject };
        }

        protected override void Done(Object sender, EventArgs args)
        {
            SetColumnCaptions(new Dictionary<string, string>()
                              {
                                  {"TYPE" , Quest.Toad.Util.Global.GetString("Monitoring Event")},
                                  {"FILTER", Quest.Toad.Util.Global.GetString("Filter")}
                              }
                      );

            base.Done(sender, args);
        }

        public override string HelpTopic
        {
            get
            {
                return "1003";
            }
        }

    }
}
