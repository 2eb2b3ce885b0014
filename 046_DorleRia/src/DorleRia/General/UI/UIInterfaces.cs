// Own code: the interfaces of the compare view's documents, settings and parameters.
using System;

namespace DorleRia.General.UI
{
    /// <summary>A text the compare view shows on one side.</summary>
    public interface ITextDocument
    {
        int GetTextLength();
        string GetText();
        bool SetText(string sText);
        bool AddText(string sText);
        int BeginUpdate();
        int EndUpdate();
    }

    /// <summary>Two documents shown side by side.</summary>
    public interface IComparedDocs
    {
    }

    /// <summary>Two syntax-editor documents shown side by side.</summary>
    public interface IComparedDocsSE : IComparedDocs
    {
    }

    /// <summary>A group of settings that knows whether it was changed.</summary>
    public interface ISettingSupport
    {
    }

    /// <summary>The parameters a compare control works with.</summary>
    public interface ICNSCtlParameters
    {
    }

    /// <summary>How to reach one server of a compare.</summary>
    public interface IConnectParams
    {
        DorleRia.Schema.Common.PlInterfaces.ConnectionOptions ToStructure();
    }

    /// <summary>A control that is given the compare environment.</summary>
    public interface IInstantiated
    {
    }
}
