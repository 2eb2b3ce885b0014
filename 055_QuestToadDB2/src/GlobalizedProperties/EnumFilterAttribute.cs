using System;

namespace Quest.Toad.DB2.GlobalizedProperties
{
    /// <summary>
    /// Names the method of the property's object that decides which enum values the property's
    /// drop-down offers: bool Method(EnumType value). Read by <see cref="EnumFilteredConverter"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = false)]
    public sealed class EnumFilterAttribute : Attribute
    {
        public EnumFilterAttribute(string methodName)
        {
            MethodName = methodName;
        }

        public string MethodName { get; private set; }
    }
}
