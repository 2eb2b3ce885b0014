/*
 * Keeps one LightTemplate per NodeId, in separate groups for migrate and non-migrate runs, stored
 * in the root manager's TablesForSeqLoad. GetOrCreate creates missing groups and entries. Get
 * performs no checks, so it must follow a GetOrCreate for the same pair.
 */
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions {
    /// <summary>
    /// Instances are only created through GetOrCreate.
    /// </summary>
    public class TemplateContaner {
        private TemplateContaner() {

        }

        public static TemplateContaner GetOrCreate(CNS2RootManager rm, bool isMigrate, NodeId id) {
            // Adds the inner dictionary for this migrate flag on first use.
            if (!rm.TablesForSeqLoad.ContainsKey(isMigrate)) {
                rm.TablesForSeqLoad.Add(isMigrate, new Dictionary<NodeId, TemplateContaner>());
            }
            var dic = rm.TablesForSeqLoad[isMigrate];
            if (dic.ContainsKey(id)) {
                return dic[id];
            }

            var tc = new TemplateContaner {
                Template = new LightTemplate(rm),
                IsMigrate = isMigrate
            };
            dic.Add(id, tc);
            return tc;
        }

        /// <summary>
        /// Assumes both keys already exist.
        /// </summary>
        public static TemplateContaner Get(CNS2RootManager rm, bool isMigrate, NodeId id) {
            var dic = rm.TablesForSeqLoad[isMigrate];
            return dic[id];
        }

        public LightTemplate Template {
            get; private set;
        }

        public bool IsMigrate {
            get; private set;
        }
    }
}
