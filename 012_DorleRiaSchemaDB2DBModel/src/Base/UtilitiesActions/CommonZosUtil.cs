using System;
using System.Collections.Generic;
using System.Diagnostics;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    /// <summary>
    /// Provides all common methods for z/OS Utilities classes
    /// </summary>
    public abstract class CommonZosUtil<T> : UtilitieModel<T>
    {
        /// <summary>
        /// List of the pairs to generate script
        /// </summary>
        protected internal IList<ICNSPair> Pairs { get; private set; }

        /// <summary>
        /// Type of the utilitie
        /// </summary>
        public ScriptActionType ActionType { get; private set; }

        /// <summary>
        /// Pairs must be non-empty; the cast yields null for a root manager that is not
        /// CNS2RootManager, and the constructor trace would then throw.
        /// </summary>
        public CNS2RootManager RootManager => Pairs[0].RootManager as CNS2RootManager;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pairsList">List of the nodes to generate script</param>
        /// <param name="actionType">Type of the utilitie</param>
        protected CommonZosUtil(IList<ICNSPair> pairsList, ScriptActionType actionType)
        {
            // Pairs is stored before tracing because RootManager reads Pairs[0].
            Pairs = pairsList;
            ActionType = actionType;
            Trace.TraceInformation($"Utilitie '{actionType}'");
            Trace.TraceInformation($"Database '{RootManager.DBType}'");
            Trace.TraceInformation($"Total pairs '{pairsList.Count}'");
        }

        /// <summary>
        /// Function that'll returns script
        /// </summary>
        /// <returns>string</returns>
        public abstract string GenerateFinalScript();

        /// <summary>
        /// Function that encapsulate tree of objects in datastructure
        /// </summary>
        /// <returns>MVS database tree</returns>
        public abstract T TreeOfObjectsForUtilitie();
    }
}
