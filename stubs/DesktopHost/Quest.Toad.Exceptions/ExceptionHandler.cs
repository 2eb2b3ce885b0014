// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Exceptions
{
    public delegate void ExceptionHandler(object sender, ExceptionEventArgs e);
}
