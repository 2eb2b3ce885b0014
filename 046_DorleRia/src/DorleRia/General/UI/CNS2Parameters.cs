/*
 * Parameter set for the DB2 flavour of the program. It fixes the prefix and the project and
 * snapshot extensions, takes its version from the calling assembly, and also forwards raised
 * exceptions to Options.
 */
using System;
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.UI {

    /// <summary>
    /// Summary description for CNSParameters.
    /// </summary>
    public class CNS2Parameters : CNSParameters {
        #region [ -- Constructors -- ]

        public CNS2Parameters() 
        {
            // GetCallingAssembly names the assembly whose code called this constructor, not
            // necessarily this one.
            Version = System.Reflection.Assembly.GetCallingAssembly().
                GetName().Version.ToString();
        }

        #endregion [ -- Constructors -- ]

        public override void DoRaiseException(object sender, Exception ex) {
            base.DoRaiseException(sender, ex);
            Options.DoRaiseException(sender, ex);
        }

        #region [ -- Public Overriden Properties -- ]
        public override string ProgramPrefix{get{ return "DB2"; }}
        public override string ProjectExtension{ get{return "DB2sprj";} }
        public override string SnapshotExtension{ get {return "DB2snp";} }
        #endregion [ -- Public Overriden Properties -- ]   
    }
} // namespace DorleRia.General.UI
