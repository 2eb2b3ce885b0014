using System.Security.Permissions;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;

namespace DorleRia.General.UI
{
    // --<< BaseSyntaxEditor > >------ 09/23/2009 05:55:21 PM ------

    //===================================================================================
    public class BaseSyntaxEditor : SyntaxEditor
    //===================================================================================
    {

        //-----------------------------------------------------------------------------
        //
        //-----------------------------------------------------------------------------
        public BaseSyntaxEditor() : base() { }
        //=================================================================================

    } // class

} // Name Space
