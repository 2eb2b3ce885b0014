// Stand-in for the desktop host's editable documents: one that asks itself whether to save before closing.
namespace Quest.Toad.Gui
{
    public interface IEditControlEx
    {
        /// <summary>Asks to save changes; false when the user cancels (the document stays open).</summary>
        bool DoFileSaveEx();
    }
}
