/*
 * Archive job that trims the automation script execution history by passing REMAIN_COUNT (10) to
 * IArtifactDAL.DeleteScriptExecutions. Any failure is logged rather than thrown.
 */
using log4net;
using System;
using System.Reflection;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Archive
{
    class ArchiveScriptHistoryAction:ArchiveAction
    {
        public const int REMAIN_COUNT = 10;

        private IArtifactDAL _artifactDAL;

        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [InjectionConstructor]
        public ArchiveScriptHistoryAction(IArtifactDAL artifactDAL) 
            : base(null)
        {
            this._artifactDAL = artifactDAL;
            this._artifactDAL.UseSpecialUser = true;
        }

        public override void DoProcess()
        {
            try
            {
                _artifactDAL.DeleteScriptExecutions(REMAIN_COUNT);
                log.Info("Archieved automation script execution table.");
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so callers of DoProcess never see it.
                log.Error("Error when archieve automation script execution table.", ex);
            }
        }
    }
}
