// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.GlobalizedProperties
{
    public partial class RequiredAttribute
    {
        /// <summary>A required property with the error shown when it is left empty.</summary>
        public RequiredAttribute(string errorTitle, string errorText)
        {
            ErrorTitle = errorTitle;
            ErrorText = errorText;
        }

        public string ErrorTitle { get; private set; }

        public string ErrorText { get; private set; }
    }
}
