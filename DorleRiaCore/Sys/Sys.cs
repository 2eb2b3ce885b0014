// Own code: the engine's general system interfaces (progress, logging, naming, binding).
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace DorleRia.General.SysInterfaces
{
    /// <summary>Progress of a long operation, reported to a progress window.</summary>
    public interface ICommandProgress
    {
        void SetCaption(string caption);
        void SetDescription(string description);
        void SetMessage(string message);
        void SetCurrentStep(int step);
        void SetCurrentIndex(int index);
        void SetIndexInterval(int min, int max);
        void SetIndexInterval(Interval intervalIndex);
        Interval GetIndexInterval();
        void SetErrorText(string text);
        void ClearErrorText();
    }

    /// <summary>A progress range and the position in it.</summary>
    [Serializable]
    public class Interval
    {
        public Interval() { }
        public Interval(int begin, int end, int current) { Begin = begin; End = end; Current = current; }
        /// <summary>An interval that starts at its beginning.</summary>
        public Interval(int begin, int end) : this(begin, end, begin) { }
        public int Begin { get; set; }
        public int End { get; set; }
        public int Current { get; set; }
    }

    public interface ILogger
    {
        void Log(string text);
        void Write(string text, LogInfoLevel level);
    }

    /// <summary>A progress object others lock on (SyncRoot) while they read or change it.</summary>
    public interface ISynchronizedObj
    {
        bool IsSynchronized { get; }
        object SyncRoot { get; }
    }

    public interface INamedObject
    {
        string Name { get; set; }
    }
}

namespace DorleRia.General.Sys
{
    /// <summary>
    /// Binds the types of a saved model to the assemblies a subclass names; outside them only plain values, the engine's
    /// own types and collections of them are bound, and a file naming any other type is refused.
    /// </summary>
    public abstract class DeserializationBinderAbstract : SerializationBinder
    {
        protected abstract Assembly[] Assemblies { get; }

        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (var a in Assemblies)
            {
                var t = a.GetType(typeName, false);
                if (t != null) return t;
            }
            var type = Type.GetType(typeName + ", " + assemblyName, false);
            if (type == null || !IsAllowed(type))
                throw new SerializationException("Unexpected type in saved file: " + typeName);
            return type;
        }

        private static bool IsAllowed(Type t)
        {
            if (t.IsArray) return IsAllowed(t.GetElementType());
            if (t.IsGenericType)
                return (t.Namespace == "System.Collections.Generic" || t.GetGenericTypeDefinition() == typeof(Nullable<>) ||
                        t.GetGenericTypeDefinition() == typeof(System.ComponentModel.BindingList<>)) && t.GetGenericArguments().All(IsAllowed);
            // Quest.Toad.DB2.Settings: the DB2 plug-in's utility settings the migration wizard keeps in a project's options.
            return t.IsPrimitive || t.IsEnum || t == typeof(object) || t == typeof(string) || t == typeof(decimal) ||
                   t == typeof(DateTime) || t == typeof(TimeSpan) || t == typeof(Guid) || t == typeof(Version) ||
                   (t.Namespace != null && (t.Namespace.StartsWith("DorleRia.", StringComparison.Ordinal) ||
                                            t.Namespace.StartsWith("Quest.Toad.DB2.Settings", StringComparison.Ordinal)));
        }
    }
}

namespace DorleRia.Schema.Common
{
    /// <summary>Names shared by the engine's parts.</summary>
    public static class CommonConstants
    {
        public const string DefaultStatementDelimiter = ";";
    }
}
