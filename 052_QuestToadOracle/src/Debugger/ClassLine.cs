/*
 * Holds a code index and line number, passed to the base type, plus an owning method id; the
 * constructor appends each new entry to the given list unless that list is null.
 */
using System.Collections.Generic;

namespace Quest.Toad.Oracle.Debugger {

    public sealed class ClassLine : JdwpMethodLine {
        public ClassLine(List<ClassLine> list, long lineCodeIndex, long lineNumber, long methodId) :
                base(lineCodeIndex, lineNumber) {
            this.methodId = methodId;
            if (list != null) {
                list.Add(this);
            }
        }
        public long MethodId {
            get {
                return methodId;
            }
        }
        private long methodId;
    }
}
