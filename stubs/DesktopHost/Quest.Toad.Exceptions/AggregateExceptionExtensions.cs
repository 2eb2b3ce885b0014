// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;

namespace Quest.Toad.Exceptions
{
    public static partial class AggregateExceptionExtensions
    {
        /// <summary>The exceptions an aggregate holds, with nested aggregates opened up.</summary>
        public static IEnumerable<Exception> Recursive(this AggregateException exception)
        {
            return exception.Flatten().InnerExceptions;
        }
    }
}
