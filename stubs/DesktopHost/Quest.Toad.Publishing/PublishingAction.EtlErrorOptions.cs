// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.

namespace Quest.Toad.Publishing
{
    public partial class PublishingAction
    {
        /// <summary>The error options (an ETLExceptionOptions) of the transform-and-cleanse steps published with a data set.</summary>
        public object ETLErrorOptions { get; set; }
    }
}
