/*
 * Caches the stack frames and local variable values of one suspended JDWP thread. Frames are
 * fetched once and kept until Discard; GetFilteredFrames then drops frames whose class type is
 * Block or JavaSource. GetVariableCache rebuilds the values when a different frame (or the top
 * frame) is asked for: it reads the method's variable table from a MethodCache, queries the slot
 * values for that frame, and rebuilds the item tree under itemCache before looking the name up.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Oracle.Debugger.Enums;

namespace Quest.Toad.Oracle.Debugger.Cache
{
    internal sealed class ThreadCache 
    {
        private long threadId;
        private JdwpDebugger debugger;
        private JdwpTcpDebugger tcpDebugger;
        private List<JdwpFrame> frames;
        private VariableCacheItem itemCache = null;
        /// <summary>
        /// -1 means no frame has been loaded yet; a request for frameId -1 means the top filtered
        /// frame.
        /// </summary>
        private long lastFrameId = -1;
        /// <summary>
        /// Parallel to the method's variable list: entry i holds the value of variable i.
        /// </summary>
        private List<JdwpSlotValue> values;

        public ThreadCache(JdwpDebugger debugger, long threadId)
        {
            this.threadId = threadId;
            this.debugger = debugger;
            this.tcpDebugger = debugger.TcpDebugger;
            this.itemCache = new VariableCacheItem(debugger.TcpDebugger, null);
        }

        internal List<JdwpFrame> GetFrames()
        {
            if (frames == null)
            {
                //retrieve all frames at once; they are filtered afterwards
                tcpDebugger.GetThreadFrames(threadId, 0, -1, out frames);
            }
            return frames;
        }

        internal long ThreadId 
        {
            get { return threadId; }
        }

        internal void RebuildSlotValues(MethodCache methodCache, long frameId)
        {

            List<JdwpFrame> tmpFrames = GetFilteredFrames();
            // With no usable frame there is nothing to query, so values is left as an empty list.
            if (tmpFrames.Count == 0)
            {
                values = new List<JdwpSlotValue>();
                return;
            }

            List<JdwpLocalVariable> vals = methodCache.GetLocalVariables();

            // A frameId of -1 selects the first filtered frame, the innermost one not belonging to
            // a Block or JavaSource class.
            tcpDebugger.GetLocalVariableValue(threadId, (frameId == -1)?tmpFrames[0].FrameID:frameId, vals, out values);

            itemCache.Clear();

            // Bounded by both counts, so a reply shorter than the variable table does not index
            // past either list.
            for (int i = 0; i < vals.Count && i < values.Count; i++)
            {
                // Each item is created with itemCache passed as its parent and no other reference
                // is kept here.
                VariableCacheItem item = new VariableCacheItem(debugger.TcpDebugger, itemCache);
                item.Name = vals[i].Name;
                item.TypeTag = values[i].TypeTag;
                item.Value = values[i].RefValue;
                // Object values carry their object id as RefId; other values use the variable's
                // slot, e.g. an int local in slot 2 gets RefId 2.
                if (JdwpHelper.IsObjectTypeTag(item.TypeTag))
                {
                    item.RefId = (long) values[i].RefValue;
                }
                else
                {
                    item.RefId = vals[i].Slot;
                }
            }

        }

        internal VariableCacheItem GetVariableCache(MethodCache methodCache, string name, long frameId)
        {
            // A request for -1 always rebuilds, while two calls in a row for frame 5 rebuild only
            // on the first.
            if (frames == null || frameId == -1 || lastFrameId != frameId)
            {
                RebuildSlotValues(methodCache, frameId);
                lastFrameId = frameId;
            }

            return itemCache.GetVariableCache(name);
        }

        /// <summary>
        /// Resets every cached value so the next access refetches frames and values from the VM.
        /// </summary>
        internal void Discard()
        {
            if (frames != null)
            {
                frames.Clear();
            }

            if (values != null)
            {
                values.Clear();
            }

            if (itemCache != null)
            {
                 itemCache.Clear();
            }

            frames = null;
            values = null;
            lastFrameId = -1L;
        }

        //returns all frames except those of anonymous blocks and Java sources
        internal List<JdwpFrame> GetFilteredFrames()
        {
            // Makes sure frames is loaded, since the loop reads the field directly.
            GetFrames();

            List<JdwpFrame> framesTmp = new List<JdwpFrame>();

            foreach (JdwpFrame frame in frames)
            {
                // Looking up the class type may decode its signature, and query the VM for it, the
                // first time each class is seen.
                ClassCache frameClass = debugger.GetClassCache(frame.Location.ClassID);
                if (frameClass.Type != ClassType.Block && frameClass.Type != ClassType.JavaSource) framesTmp.Add(frame);
            }

            return framesTmp;
        }
    }
}
