using ActiproSoftware.SyntaxEditor;

namespace DorleRia.General.UI
{
    // --<< BaseSpanIndicator >>------ 09/23/2009 05:49:18 PM ------

    //---------------------------------------------------------------------------------
    //
    //---------------------------------------------------------------------------------
    public abstract class BaseSpanIndicator : HighlightingStyleSpanIndicator
    //---------------------------------------------------------------------------------
    {

        //---------------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------------
        protected BaseSpanIndicator(string name, HighlightingStyle highlightingStyle) : base(name, highlightingStyle) { }
        //=================================================================================

    }  // class

} // Name space
