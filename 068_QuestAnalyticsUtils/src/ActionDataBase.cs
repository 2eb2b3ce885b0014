/*
 * Holds one recorded user action: what kind of object it targets, which action ran, the view it
 * belongs to, string parameters and an untyped result with a string naming its context type. Every
 * member is a plain get/set pair over a private field, so the class enforces no rules of its own.
 */
using System.Collections.Generic;



using System;



namespace Quest.Analytics.Utils

{

    public class ActionDataBase

    {

        private ActionObjectType _objectType;

        private ActionType _action;



        public ActionObjectType ObjectType

        {

            get { return _objectType; }

            set { _objectType = value; }

        }



        public ActionType ExecuteAction

        {

            get { return _action; }

            set { _action = value; }

        }



        private string _viewId = string.Empty;

        public string ViewId

        {

            get { return _viewId; }

            set { _viewId = value; }

        }



        /// <summary>
        /// Starts as an empty dictionary so callers can add entries without creating one first, but
        /// the setter accepts null.
        /// </summary>
        private Dictionary<String, String> _params = new Dictionary<string, string>();



        public Dictionary<String, String> Params

        {

            get { return _params; }

            set { _params = value; }

        }



        private object _actionResult;

        public object ActionResult

        {

            get { return _actionResult; }

            set { _actionResult = value; }

        }

        private string _actionResultContextType;

        public string ActionResultContextType

        {

            get { return _actionResultContextType; }

            set { _actionResultContextType = value; }

        }

    }

}
