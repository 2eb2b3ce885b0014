/*
 * Defines a dynamic outlining syntax language for SyntaxEditor whose token outlining hook is
 * overridden with an empty body. Because of this, GetTokenOutliningAction leaves both outliningKey
 * and tokenAction as the caller passed them, so the outlining nodes come from no token in this
 * language. Both constructors only forward to DynamicOutliningSyntaxLanguage, and subclasses can
 * override the hook again to restore outlining.
 */
using System;
using System.Security.Permissions;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.Shared;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

//=================================================================================
// Notes:
//
// SE= Syntax Editor
//
//=================================================================================
namespace DorleRia.General.UI
{
    //---<< BaseDynamicOutliningSyntaxLanguage >>------ 05/27/2010 1:48:32 PM ------

    //=================================================================================
    public class BaseDynamicOutliningSyntaxLanguage : DynamicOutliningSyntaxLanguage
    //=================================================================================
    {

        //---------------------------------------------------------------------------------
        //
        //=================================================================================
        public BaseDynamicOutliningSyntaxLanguage() : base() { }
        /// <summary>
        /// Forwards key and secure unchanged; this class adds no handling of its own for either
        /// value.
        /// </summary>
        public BaseDynamicOutliningSyntaxLanguage(String key, bool secure) : base(key, secure) { }
        //=================================================================================


        //---------------------------------------------------------------------------------
        //
        //=================================================================================
        public override void GetTokenOutliningAction(TokenStream tokenStream, ref String outliningKey, ref OutliningNodeAction tokenAction)
        //=================================================================================
        {
            // NOTE: We do not care about outlining presently. So override this routine and
            // just return.

        } // GetTokenOutliningAction

    }  // class

} // Name Space
