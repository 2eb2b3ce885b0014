/*
 * Event data pairing a method name, typed as object, with an object array of parameters; the
 * parameterless constructor leaves both null.
 */
using System;

namespace Quest.Analytics.Model
{
    public class WebUIArgs : EventArgs
    {
        public object[] Parameters;
        public object MethodName;

        public WebUIArgs(object methodName, object[] parameters)
        {
            this.Parameters = parameters;
            this.MethodName = methodName;
        }

        public WebUIArgs()
            : base()
        {

        }
    }
}
