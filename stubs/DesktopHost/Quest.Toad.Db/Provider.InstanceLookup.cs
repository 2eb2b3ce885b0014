// Stand-in for the desktop host's providers: a registered provider by its type name.
using System;

namespace Quest.Toad.Db
{
    public abstract partial class Provider
    {
        /// <summary>The registered provider with the type (or display) name; none registered throws.</summary>
        public static Provider Instance(string type)
        {
            foreach (Provider p in Providers)
                if (string.Equals(p.Type, type, StringComparison.OrdinalIgnoreCase) || string.Equals(p.DisplayName, type, StringComparison.OrdinalIgnoreCase))
                    return p;
            throw new InvalidOperationException("The provider '" + type + "' is not loaded.");
        }
    }
}
