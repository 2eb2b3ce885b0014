using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.Shared;

namespace DorleRia.General.UI
{
    // --<< BaseSyntaxLanguageCollection >>------ 09/24/2009 09:33:00 AM ------

    //---------------------------------------------------------------------------------
    //
    //---------------------------------------------------------------------------------
    public class BaseSyntaxLanguageCollection : SyntaxLanguageCollection
    //---------------------------------------------------------------------------------
    {

        //---------------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------------
        public BaseSyntaxLanguageCollection() : base() { }

    } // class

} // Name space
