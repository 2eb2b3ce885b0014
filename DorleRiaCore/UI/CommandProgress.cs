// Own code: the progress of one engine command (position in a range, a message), as the UI shows it.
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.Sys
{
    /// <summary>
    /// Keeps the index range and position in one Interval object, and the texts in properties with
    /// protected setters. Outside code changes them only through the virtual Set methods, which a
    /// subclass can override to react to each update. The static Refresh overloads copy this state
    /// onto another progress or onto a progress display.
    /// </summary>
    public class CommandProgress : ICommandProgress, System.ICloneable
    {
        /// <summary>
        /// Starts as a 0 to 100 range. The Interval overload of SetIndexInterval falls back to the
        /// same range on null, so within this class the field is never null and GetCurrentIndex and
        /// Clone read it directly.
        /// </summary>
        private Interval m_interval = new Interval(0, 100);

        public string Caption { get; protected set; }
        public string Description { get; protected set; }
        public string Message { get; protected set; }
        public int CurrentStep { get; protected set; }
        public string ErrorText { get; protected set; }

        /// <summary>Whether the command this progress belongs to is running.</summary>
        public bool IsActive { get; protected set; }

        public virtual void SetCaption(string caption) { Caption = caption; }
        public virtual void SetDescription(string description) { Description = description; }
        public virtual void SetMessage(string message) { Message = message; }
        public virtual void SetCurrentStep(int step) { CurrentStep = step; }

        /// <summary>
        /// Moves the position inside the current Interval object itself, so a holder of that object
        /// from GetIndexInterval sees the new index. After SetIndexInterval swaps the object, such
        /// a holder no longer follows this progress.
        /// </summary>
        public virtual void SetCurrentIndex(int index)
        {
            m_interval.Current = index;
        }

        public virtual void SetIndexInterval(int min, int max)
        {
            m_interval = new Interval(min, max);
        }

        public virtual void SetIndexInterval(Interval intervalIndex)
        {
            m_interval = intervalIndex ?? new Interval(0, 100);
        }

        public virtual int GetCurrentIndex() { return m_interval.Current; }
        public virtual int GetCurrentStep() { return CurrentStep; }
        public virtual string GetMessage() { return Message; }
        public virtual void SetErrorText(string text) { ErrorText = text; }
        public virtual void ClearErrorText() { ErrorText = null; }
        public virtual void SetActivityState(bool active) { IsActive = active; }

        /// <summary>Whether the progress is read and written on one thread only.</summary>
        public bool IsSynchronized { get { return false; } }

        /// <summary>Brings a shown progress up to the state of the engine's one (range, position and texts).</summary>
        public static void Refresh(ICommandProgress target, ICommandProgress source)
        {
            if (target == null || source == null)
                return;
            Interval interval = source.GetIndexInterval();
            if (interval != null)
                target.SetIndexInterval(new Interval(interval.Begin, interval.End, interval.Current));
            // Texts and step are read from CommandProgress properties, so for a source that is not
            // a CommandProgress only the range is copied.
            CommandProgress from = source as CommandProgress;
            if (from != null)
            {
                // Null texts are skipped, so the target keeps its last caption, description or
                // message instead of being cleared. CurrentStep has no null case and is always
                // copied.
                if (from.Caption != null) target.SetCaption(from.Caption);
                if (from.Description != null) target.SetDescription(from.Description);
                if (from.Message != null) target.SetMessage(from.Message);
                target.SetCurrentStep(from.CurrentStep);
            }
        }

        /// <summary>Brings a progress display up to the state of the engine's progress (range, position, message).</summary>
        public static void Refresh(IProgressStatus target, ICommandProgress source)
        {
            if (target == null || source == null)
                return;
            Interval interval = source.GetIndexInterval();
            if (interval != null)
                target.SetIndexInterval(new Interval(interval.Begin, interval.End, interval.Current));
            // Besides the range, a progress display receives only caption and message; description
            // and step are not passed on.
            CommandProgress from = source as CommandProgress;
            if (from != null)
            {
                if (from.Caption != null) target.SetCaption(from.Caption);
                if (from.Message != null) target.SetMessage(from.Message);
            }
        }

        public virtual object Clone()
        {
            // MemberwiseClone shares the strings, which is harmless since strings are immutable,
            // but it would share the Interval too. The next line gives the copy its own Interval,
            // so moving either one's index leaves the other alone.
            CommandProgress copy = (CommandProgress)MemberwiseClone();
            copy.m_interval = new Interval(m_interval.Begin, m_interval.End, m_interval.Current);
            return copy;
        }

        public virtual Interval GetIndexInterval()
        {
            return m_interval;
        }
    }
}
