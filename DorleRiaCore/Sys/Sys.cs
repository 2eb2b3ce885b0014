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
    /// <summary>Binds the types of a saved model only to the assemblies a subclass names.</summary>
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
            return Type.GetType(typeName + ", " + assemblyName, false);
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
