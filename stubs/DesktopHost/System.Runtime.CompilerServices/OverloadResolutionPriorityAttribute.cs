// Stand-in for the desktop application host framework (not in the repository): the compiler's overload priority
// attribute (part of .NET 9, not of .NET Framework), so a call with a lambda picks one of two equal delegate overloads.
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property, Inherited = false)]
    internal sealed class OverloadResolutionPriorityAttribute : Attribute
    {
        public OverloadResolutionPriorityAttribute(int priority) { Priority = priority; }
        public int Priority { get; }
    }
}
