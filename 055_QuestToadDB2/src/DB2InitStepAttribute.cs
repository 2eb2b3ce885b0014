using System;
using Quest.Toad.Loading;

namespace Quest.Toad.DB2
{
    /// <summary>
    /// Marks a class whose static start method (Init unless MethodName names another) DB2Init runs
    /// at the given priority, with the explicit steps.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class DB2InitStepAttribute : Attribute
    {
        /// <summary>A step run at normal priority.</summary>
        public DB2InitStepAttribute()
            : this(InitPriority.Normal)
        {
        }

        public DB2InitStepAttribute(InitPriority initPriority)
        {
            InitPriority = initPriority;
            MethodName = "Init";
        }

        public InitPriority InitPriority { get; private set; }

        public string MethodName { get; set; }
    }
}
