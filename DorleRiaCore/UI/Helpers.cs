// Own code: byte-level helpers of the engine (type sizes, writing a number into a byte buffer).
using System;

namespace DorleRia.General.Sys
{
    public static class TypeHelper
    {
        public static class TypeSizeof
        {
            public const int Int32Size = sizeof(int);
            public const int Int64Size = sizeof(long);
        }
    }

    public static class ConvertHelper
    {
        /// <summary>Writes the value into the buffer at the offset (the buffer's byte order, as BitConverter reads it).</summary>
        public static void Int32ToByteArray(int nValue, ref byte[] abyte, int nOffset)
        {
            byte[] bytes = BitConverter.GetBytes(nValue);
            Buffer.BlockCopy(bytes, 0, abyte, nOffset, bytes.Length);
        }
    }
}

namespace DorleRia.General.Sys
{
    /// <summary>A sorted list (keys in order, each once).</summary>
    [Serializable]
    public class SortedListAdv : System.Collections.SortedList
    {
    }
}

namespace DorleRia.Schema.Common.PlInterfaces
{
    /// <summary>Engine option indexes under the names the compare UI reads them by.</summary>
    public static class PlSettings
    {
        /// <summary>Objects only in the target are dropped by the sync script (and shown in the compare tree).</summary>
        public const PlOptionIdx idxOP_DROP_IN_SCRIPT = PlOptionIdx.OPT_DROPOBJECTSNOTINSOURCE;
    }
}

namespace DorleRia.General.Sys.ThreadUtils
{
    /// <summary>Runs a call on a pool thread without waiting for it (errors go to the log).</summary>
    public static class ThreadUtil
    {
        public static void FireAndForget(Delegate method, params object[] args)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(state =>
            {
                try { method.DynamicInvoke(args); }
                catch (Exception ex) { ErrorSystem.SendException(ex); }
            });
        }
    }
}

namespace DorleRia.Schema.Common.Pl
{
    /// <summary>Reads saved engine objects (mappings, projects) with the types of the engine's loaded assemblies.</summary>
    public class DeserializationBinder : DorleRia.General.Sys.DeserializationBinderAbstract
    {
        protected override System.Reflection.Assembly[] Assemblies
        {
            get
            {
                var assemblies = new System.Collections.Generic.List<System.Reflection.Assembly>();
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                    if (a.GetName().Name.StartsWith("DorleRia", StringComparison.Ordinal))
                        assemblies.Add(a);
                return assemblies.ToArray();
            }
        }
    }
}
