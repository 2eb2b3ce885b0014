// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    /// <summary>Which variables a watch looks at.</summary>
    public enum ContextType { All, Local, Global, Parameter, /* SAP ASE/SA part (010): */ Procedure, /* DB2 part (055): */ Core, FullTraceInto, Output, SourceCode, Variables }
}
