// Own code: the progress displays of the compare tool.
using System.Collections;
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.UI
{
    /// <summary>
    /// States passed to SetProgressState and returned by GetProgressState. Their numeric values
    /// follow declaration order from 0.
    /// </summary>
    public enum ProgressStateInd
    {
        Unknown,
        Normal,
        Active,
        InProgress,
        Paused,
        Rebuilding,
        ForceUserAction,
        Stop,
        Finished,
        Error,
        PSI_CLOSE
    }

    public interface IProgressHelper
    {
        System.Windows.Forms.ImageList ProgressIL { get; set; }
    }

    /// <summary>
    /// Adds no members of its own and only marks a progress status as this kind.
    /// </summary>
    public interface IDoubleProgress : IProgressStatus
    {
    }

    /// <summary>
    /// Contract for a progress display made of sub-progress entries addressed by int index. It also
    /// carries an abort event, an overall state, and error and log settings.
    /// </summary>
    public interface IMultiProgress
    {
        event EventHandlerAdv Abort;
        bool AbortEnable { get; set; }
        int SelectedPage { get; set; }
        bool FullRefresh { get; set; }
        void Init();
        void Deinit();
        /// <summary>
        /// Creates an entry from a caption, an initial text and a begin/end index range.
        /// </summary>
        int AddProgress(string sCaption, string sInitText, int iBeginIndex, int intEndIndex);
        ICommandProgress GetSubProgress(int iIndex);
        void RefreshSubProgress(int iIndex);
        void ClearSubProgresses();
        void RepaintProgress();
        void SetProgressState(string sMess, ProgressStateInd indState);
        ProgressStateInd GetProgressState();
        void PrepareObjectTypes(IList SQLDBObjectTypesList);
        void ClearErrorText();
        void SetExtendedErrorPage(ArrayList alConflicts);
        void SetLogPath(string path);
    }

    /// <summary>
    /// Empty marker interface: types carry the trait only by implementing it.
    /// </summary>
    public interface IInterruptable
    {
    }

    public interface IProgressCallbackEx
    {
        void SetErrorText(string text);
    }
}
