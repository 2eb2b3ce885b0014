// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Loading
{
    /// <summary>A start step: a method run at its priority.</summary>
    public partial class InitStep : IInitStep
    {
        private readonly Action _action;

        public InitStep(InitPriority priority, Action action)
        {
            Priority = priority;
            _action = action;
        }

        public InitPriority Priority { get; private set; }
        public string Name { get { return _action == null ? string.Empty : _action.Method.DeclaringType.FullName + "." + _action.Method.Name; } }
        public virtual void Run() { if (_action != null) _action(); }
        public override string ToString() { return Priority + " " + Name; }
    }
}
