// Stand-in for the desktop application common library (Quest.Common, not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Common.Threading
{
    /// <summary>A lazily created value that can be reset: Reset hands the created value to the release action and the next Value creates a new one. A factory that throws leaves nothing created.</summary>
    public class LazyReference<T>
    {
        private readonly Func<T> _factory;
        private readonly Action<T> _release;
        private readonly object _sync;
        private T _value;
        private bool _created;

        public LazyReference(Func<T> factory, bool isThreadSafe) : this(factory, isThreadSafe, null)
        {
        }

        public LazyReference(Func<T> factory, bool isThreadSafe, Action<T> release)
        {
            _factory = factory;
            _release = release;
            _sync = isThreadSafe ? new object() : null;
        }

        public bool IsValueCreated => _created;

        public T Value
        {
            get
            {
                if (_sync == null) return GetValue();
                lock (_sync) return GetValue();
            }
        }

        /// <summary>Forget the created value (releasing it first, if a release action was given).</summary>
        public void Reset()
        {
            if (_sync == null) { ResetValue(); return; }
            lock (_sync) ResetValue();
        }

        private T GetValue()
        {
            if (!_created)
            {
                _value = _factory();
                _created = true;
            }
            return _value;
        }

        private void ResetValue()
        {
            if (!_created) return;
            T value = _value;
            _value = default(T);
            _created = false;
            _release?.Invoke(value);
        }
    }
}
