/*
 * Raised when a step fails validation; it carries that step in Step so callers can point to it.
 */
namespace Quest.FastETL
{
    using System;

    internal class ETLValidationException : Exception
    {
        public readonly IETLStep Step;

        public ETLValidationException(string message, IETLStep step)
            : base(message)
        {
            this.Step = step;
        }
    }
}
