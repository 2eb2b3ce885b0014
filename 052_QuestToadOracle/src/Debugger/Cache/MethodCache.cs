/*
 * Caches the line table and local variable table of one method, keyed by its class id and method
 * id, fetching each from the TCP debugger on first request and returning the same list afterwards.
 * Variable values are not held here: GetVariableValue hands this cache to the thread's
 * ThreadCache, which reads the variable table from it to resolve values for a given frame.
 */
using System.Collections.Generic;

namespace Quest.Toad.Oracle.Debugger.Cache
{
    internal sealed class MethodCache 
    {
        private long classId;
        private long methodId;
        private List<JdwpMethodLine> lines;
        private List<JdwpLocalVariable> variables;
        private JdwpTcpDebugger debugger;

        public MethodCache(JdwpTcpDebugger debugger, long classId, long methodId)
        {
            this.debugger = debugger;
            this.classId = classId;
            this.methodId = methodId;
        }

        internal List<JdwpLocalVariable> GetLocalVariables()
        {
            if (variables == null)
            {
                debugger.GetLocalVariables(classId, methodId, out variables);
            }
            return variables;
        }

        internal List<JdwpMethodLine> GetMethodLines()
        {
            if (lines == null)
            {
                debugger.GetMethodLines(classId, methodId, out lines);
            }
            return lines;
        }

        /// <summary>
        /// The thread cache decides whether slot values must be refreshed for frameId before
        /// looking up name.
        /// </summary>
        internal VariableCacheItem GetVariableValue(ThreadCache threadCache, string name, long frameId)
        {
            return threadCache.GetVariableCache(this, name, frameId);
        }
     }
}
