// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>A control that edits one property's value in the modal property editor.</summary>
    public interface IPropertyEditor
    {
        /// <summary>The object whose property is edited.</summary>
        object Instance { set; }

        object PropertyValue { get; set; }

        /// <summary>Called when the dialog is closed with OK, before PropertyValue is read.</summary>
        void SaveChanges();
    }
}
