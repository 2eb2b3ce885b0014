/*
 * Carries the catalog attributes of one trigger as a mutable bag of properties with no behaviour;
 * nothing here validates or links the fields, so callers fill each one after construction.
 */
namespace Quest.Toad.SAP.Trl.SA.Trigger {
    public sealed class TriggerData {
        public int TriggerID {
            get;
            set;
        }
        public int TableID {
            get;
            set;
        }
        public int CreatorID {
            get;
            set;
        }
        public int ObjectID {
            get;
            set;
        }
        public string TableName {
            get;
            set;
        }
        public string Creator {
            get;
            set;
        }
        public int TableType {
            get;
            set;
        }
        public string Dialect {
            get;
            set;
        }
        public string Event {
            get;
            set;
        }
        public string TriggerTime {
            get;
            set;
        }
        public int TriggerOrder {
            get;
            set;
        }
        public string Debugable {
            get;
            set;
        }
        public string Remarks {
            get;
            set;
        }
        /// <summary>
        /// Leaves every int at zero and every string at null until a caller sets it.
        /// </summary>
        public TriggerData() { }
    }
}
