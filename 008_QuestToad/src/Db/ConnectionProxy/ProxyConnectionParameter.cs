/*
 * Exposes a provider parameter that lives behind `Toad64Client.Instance.Invoke`. Each public
 * member passes a private `Actual*` handler to `Invoke`; the handler looks up the real
 * `ParameterImplementation` through `objectId` and reads or writes it there. Construction takes
 * one `Invoke` call that returns a `CreateObjectParameters` snapshot, and that snapshot seeds the
 * local copies of SourceColumn, SourceVersion, Direction and SourceColumnNullMapping. After that,
 * their getters answer locally and their setters forward only changes. Precision, Scale and Size
 * are fetched on first read and then kept. Value is cached until it is set or
 * InvalidatedCachedValue is called. DbType, ParameterName and IsNullable make an `Invoke` call on
 * every get.
 */
using System;
using System.Data;
using Quest.Toad.Db.ConnectionProxy.Implementation;

namespace Quest.Toad.Db.ConnectionProxy
{
    /// <summary>
    /// When an instance is serialized, only `objectId` and `disposed` are written. The `Actual*`
    /// handlers need nothing else, because they find the implementation through `objectId` alone.
    /// </summary>
    [Serializable]
    public class ProxyConnectionParameter: IDbDataParameter
    {
        /// <summary>
        /// Only the two public constructors set this to true, and only then does the finalizer call
        /// Dispose(false). Copies made by the protected constructor, and deserialized instances,
        /// keep the default false.
        /// </summary>
        [NonSerialized]
        private bool original;
        /// <summary>
        /// Stays -1 until a constructor assigns it. It is the key that
        /// `ConnectionImplementation.GetObject` uses to find the `ParameterImplementation`.
        /// </summary>
        private int objectId = -1;

        [NonSerialized]
        public bool isNullable = true;

        [NonSerialized]
        public DataRowVersion sourceVersion = DataRowVersion.Current;

        [NonSerialized]
        public ParameterDirection direction;

        /// <summary>
        /// The value 255 marks "not fetched yet". The Precision getter replaces it with the
        /// implementation's value on first read.
        /// </summary>
        [NonSerialized]
        public byte precision = 255;

        [NonSerialized]
        public byte scale = 255;

        /// <summary>
        /// `int.MinValue` marks "not fetched yet" for the lazy Size getter.
        /// </summary>
        [NonSerialized]
        public int size = int.MinValue;

        [NonSerialized]
        public string parameterName;

        [NonSerialized]
        public string sourceColumn;

        /// <summary>
        /// This flag, not a null check, shows whether `cachedValue` is valid, so a null value can
        /// be cached too.
        /// </summary>
        [NonSerialized]
        private bool haveCachedValue = false;

        [NonSerialized]
        private object cachedValue = null;

        [NonSerialized]
        public bool sourceColumnNullMapping;

        private bool disposed = false;

        /// <summary>
        /// Carries the five values that construction needs back from a single `Invoke` call,
        /// instead of one call per property. It is marked `Serializable` so the result can be
        /// returned by `Invoke`.
        /// </summary>
        [Serializable]
        private class CreateObjectParameters
        {
            public int ObjectId;
            public string SourceColumn;
            public DataRowVersion SourceVersion;
            public ParameterDirection Direction;
            public bool SourceColumnNullMapping;

            public CreateObjectParameters(ParameterImplementation parameterImplementation)
            {
                // The new `ProxyConnectionParameter` adopts this id, so this is the id of the
                // object created or found on the implementation side.
                ObjectId = parameterImplementation.ObjectId;
                SourceVersion = parameterImplementation.SourceVersion;
                SourceColumn = parameterImplementation.SourceColumn;
                Direction = parameterImplementation.Direction;
                SourceColumnNullMapping = (bool) parameterImplementation.GetProperty("SourceColumnNullMapping");
            }
        }


        /// <summary>
        /// Every `Actual*` handler goes through this lookup. The cast throws if the id maps to an
        /// object that is not a `ParameterImplementation`.
        /// </summary>
        private ParameterImplementation GetParameter()
        {
            return (ParameterImplementation) ConnectionImplementation.GetObject(objectId);
        }

        public IDbDataParameter GetActualParameter()
        {
            return GetParameter().ActualParameter;
        }

        public ProxyConnectionParameter(int objectId)
        {
            original = true;
            // The id has to be set before `Invoke` runs, because `ActualGetParameters` finds the
            // implementation through it.
            this.objectId = objectId;
            AssignObjectParameters((CreateObjectParameters) Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(ActualGetParameters), null));
        }

        public ProxyConnectionParameter(string parameterType)
        {
            original = true;
            // The outer array is the argument list for `Invoke`; its single element, the inner
            // array, arrives as the handler's `parameters`. So `parameters[0]` is the type name
            // here.
            AssignObjectParameters((CreateObjectParameters) Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualCreateParameter), new object[] {new object[] {parameterType}}));
        }

        /// <summary>
        /// Clones an existing parameter on the implementation side. `original` stays false, so the
        /// finalizer of such a copy does nothing.
        /// </summary>
        protected ProxyConnectionParameter(ProxyConnectionParameter parameter)
        {
            AssignObjectParameters((CreateObjectParameters) Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualCreateParameter), new object[] {new object[] {parameter}}));
        }

        /// <summary>
        /// Size, Precision and Scale are not part of the snapshot. They keep their sentinel values
        /// until first read.
        /// </summary>
        private void AssignObjectParameters(CreateObjectParameters parameters)
        {
            this.objectId = parameters.ObjectId;
            this.sourceColumn = parameters.SourceColumn;
            this.sourceVersion = parameters.SourceVersion;
            this.direction = parameters.Direction;
            this.sourceColumnNullMapping = parameters.SourceColumnNullMapping;
        }

        private object ActualGetParameters()
        {
            return new CreateObjectParameters(GetParameter());
        }

        /// <summary>
        /// The type of `parameters[0]` chooses the branch. A string means a new parameter of that
        /// type; anything else is cast to `ProxyConnectionParameter` and cloned.
        /// </summary>
        private object ActualCreateParameter(object[] parameters)
        {
            // create new parameter
            string typeName = parameters[0] as string;
            if (typeName != null)
            {
                // `Type.GetType` resolves a bare name only for types in the calling assembly or
                // mscorlib. Other providers need an assembly-qualified name.
                Type parameterType = Type.GetType(typeName);
                IDbDataParameter createdParameter = (IDbDataParameter)
                                                    Activator.CreateInstance(parameterType);
                return new CreateObjectParameters(new ParameterImplementation(createdParameter));
            }

            // clone existing parameter
            ParameterImplementation parameter = ((ProxyConnectionParameter) parameters[0]).GetParameter();
            IDbDataParameter actualParameter = parameter.ActualParameter;
            // Builds the clone from the source's concrete runtime type. That type must have a
            // public parameterless constructor.
            IDbDataParameter xParameter = (IDbDataParameter) Activator.CreateInstance(actualParameter.GetType());
            CopyParameter(xParameter, actualParameter);
            return new CreateObjectParameters(new ParameterImplementation(xParameter));
        }

        /// <summary>
        /// Copies eight settings; Value and IsNullable are not among them. Derived classes can
        /// override this to copy more.
        /// </summary>
        protected virtual void CopyParameter(IDbDataParameter parameter, IDbDataParameter originalParameter)
        {
            parameter.DbType = originalParameter.DbType;
            parameter.Direction = originalParameter.Direction;
            parameter.ParameterName = originalParameter.ParameterName;
            parameter.Precision = originalParameter.Precision;
            parameter.Scale = originalParameter.Scale;
            parameter.Size = originalParameter.Size;
            parameter.SourceColumn = originalParameter.SourceColumn;
            parameter.SourceVersion = originalParameter.SourceVersion;
        }

        internal int ObjectID
        {
            get { return objectId; }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // `disposed` is still false while this `Invoke` runs, so the guard in
                    // `ActualDispose` lets the first call through. A second Dispose finds
                    // `disposed` true and does nothing.
                    Toad64Client.Instance.Invoke(new System.Threading.ThreadStart(ActualDispose), null);
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        ~ProxyConnectionParameter()
        {
            if (original)
            {
                // The finalizer passes false, which skips the `Invoke` call and only marks the
                // instance disposed.
                Dispose(false);
            }
        }

        private void ActualDispose()
        {
            if (disposed)
                return;

            try
            {
                // Any exception from the implementation is swallowed, so Dispose does not throw
                // from here.
                GetParameter().Dispose();
            }
            catch {}
        }

        public DbType DbType
        {
            // DbType has no local copy. Every get and every set is an `Invoke` call.
            get { return (DbType) Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(ActualGetDbType), null); }
            set { Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualSetDbType), new object[] {new object[] {value}}); }
        }

        private object ActualGetDbType()
        {
            return GetParameter().DbType;
        }

        private object ActualSetDbType(object[] parameters)
        {
            GetParameter().DbType = (DbType) parameters[0];
            return null;
        }

        public ParameterDirection Direction
        {
            get { return direction; }
            set
            {
                // The local copy changes only after `Invoke` returns, so if `Invoke` throws, the
                // local copy still matches the implementation.
                if (direction != value)
                {
                    Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualSetDirection), new object[] {new object[] {value}});
                    direction = value;
                }
            }
        }

        private object ActualSetDirection(object[] parameters)
        {
            GetParameter().Direction = (ParameterDirection) parameters[0];
            return null;
        }

        public bool IsNullable
        {
            get
            {
                // Reads through `GetProperty` every time and overwrites the local `isNullable`.
                // The field only mirrors the last value seen.
                isNullable = (bool)GetProperty("IsNullable");
                return isNullable;
            }
            set
            {
                isNullable = value;
                SetProperty("IsNullable", value);
            }
        }

        public string ParameterName
        {
            get
            {
                // Each read costs an `Invoke` call. The collection's name lookup calls this once
                // for every element it checks.
                parameterName = (string) Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(ActualGetParameterName), null);
                return parameterName;
            }
            set
            {
                parameterName = value;
                Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualSetParameterName), new object[] {new object[] {value}});
            }
        }

        private object ActualGetParameterName()
        {
            return GetParameter().ParameterName;
        }

        private object ActualSetParameterName(object[] parameters)
        {
            GetParameter().ParameterName = (string) parameters[0];
            return null;
        }

        public string SourceColumn
        {
            get { return sourceColumn; }
            set
            {
                if (sourceColumn != value)
                {
                    Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualSetSourceColumn), new object[] {new object[] {value}});
                    sourceColumn = value;
                }
            }
        }

        private object ActualSetSourceColumn(object[] parameters)
        {
            GetParameter().SourceColumn = (string) parameters[0];
            return null;
        }

        public DataRowVersion SourceVersion
        {
            get { return sourceVersion; }
            set
            {
                if (sourceVersion != value)
                {
                    Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualSetSourceVersion), new object[] {new object[] {value}});
                    sourceVersion = value;
                }
            }
        }

        private object ActualSetSourceVersion(object[] parameters)
        {
            GetParameter().SourceVersion = (DataRowVersion) parameters[0];
            return null;
        }

        /// <summary>
        /// Clears the cache, so the next Value get fetches from the implementation again.
        /// </summary>
        public void InvalidatedCachedValue()
        {
            haveCachedValue = false;
            cachedValue = null;
        }

        public object Value
        {
            get
            {
                if (haveCachedValue)
                {
                    return cachedValue;
                }
                else
                {
                    haveCachedValue = true;
                    // Only the first read after creation, after a set, or after
                    // InvalidatedCachedValue goes through `Invoke`. The value travels wrapped in
                    // `FastSerializedParameterValue` and is unwrapped with `GetValue`.
                    return cachedValue = ((FastSerializedParameterValue) Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(ActualGetValue), null)).GetValue();
                }
            }
            set
            {
                // A set does not cache the new value. The next get reads back whatever the
                // implementation then holds.
                haveCachedValue = false;
                Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualSetValue), new object[] { new object[] { new FastSerializedParameterValue(value)}});
            }
        }

        private object ActualGetValue()
        {
            return new FastSerializedParameterValue(GetParameter().Value);
        }

        private object ActualSetValue(object[] parameters)
        {
            GetParameter().Value = ((FastSerializedParameterValue)parameters[0]).GetValue();
            return null;
        }

        public byte Precision
        {
            get
            {
                // A stored value of 255 is treated as unknown. If the implementation itself
                // reports 255, every get calls `Invoke` again.
                if (precision == 255)
                {
                    precision = (byte) Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(ActualGetPrecision), null);
                }
                return precision;
            }
            set
            {
                if (precision != value)
                {
                    Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualSetPrecision), new object[] {new object[] {value}});
                    precision = value;
                }
            }
        }

        private object ActualGetPrecision()
        {
            return GetParameter().Precision;
        }

        private object ActualSetPrecision(object[] parameters)
        {
            GetParameter().Precision = (byte) parameters[0];
            return null;
        }

        public byte Scale
        {
            get
            {
                if (scale == 255)
                {
                    scale = (byte) Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(ActualGetScale), null);
                }
                return scale;
            }
            set
            {
                if (value != scale)
                {
                    Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualSetScale), new object[] { new object[] { value } });
                    scale = value;
                }
            }
        }

        private object ActualGetScale()
        {
            return GetParameter().Scale;
        }

        private object ActualSetScale(object[] parameters)
        {
            GetParameter().Scale = (byte) parameters[0];
            return null;
        }

        public int Size
        {
            get 
            {
                // Works like Precision, with `int.MinValue` as the sentinel. A real size of
                // `int.MinValue` would be fetched again on every get.
                if (size == int.MinValue)
                {
                    size = (int) Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(ActualGetSize), null);
                }
                return size;
            }
            set
            {
                if (size != value)
                {
                    Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualSetSize), new object[] { new object[] { value } });
                    size = value;
                }
            }
        }

        private object ActualGetSize()
        {
            return GetParameter().Size;
        }

        private object ActualSetSize(object[] parameters)
        {
            GetParameter().Size = (int) parameters[0];
            return null;
        }

        /// <summary>
        /// When called without an argument, `CallerMemberName` fills `name` with the calling
        /// member's name, so a property getter can pass nothing.
        /// </summary>
        protected virtual object GetProperty([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            return Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualGetProperty), new object[] { new object[] { name } });
        }

        private object ActualGetProperty(object[] pars)
        {
            ParameterImplementation implementation = GetParameter();
            return implementation.GetProperty((string)pars[0]);
        }

        protected virtual void SetProperty(string name, object value)
        {
            Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualSetProperty),
                                         new object[] {new object[] {name, value}});
        }

        private object ActualSetProperty(object[] pars)
        {
            ParameterImplementation implementation = GetParameter();
            implementation.SetProperty((string) pars[0], pars[1]);
            return null;
        }

        public bool SourceColumnNullMapping
        {
            get { return sourceColumnNullMapping; }
            set
            {
                // Unlike the other cached setters, this one sends the value even when it is
                // unchanged.
                SetProperty("SourceColumnNullMapping", value);
                sourceColumnNullMapping = value;
            }
        }
    }
}
