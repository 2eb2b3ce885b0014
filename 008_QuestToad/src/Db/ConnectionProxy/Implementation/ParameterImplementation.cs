/*
 * Wraps a provider IDbDataParameter so that parameters can be handed around by registry id. Every
 * IDbDataParameter property forwards to the provider parameter, and GetProperty and SetProperty
 * reach any other public property by name through reflection. CommandImplementation.SetParameters
 * later looks the wrapper up by ObjectId and attaches ActualParameter to the provider command.
 */
using System;
using System.Data;
using System.Reflection;

namespace Quest.Toad.Db.ConnectionProxy.Implementation
{
    internal class ParameterImplementation : IDbDataParameter, IDataParameter, ITransferableObject
    {
        private IDbDataParameter actualParameter;
        private bool disposed;
        public ParameterImplementation(IDbDataParameter parameter)
        {
            actualParameter = parameter;
            // Registration assigns ObjectId, which is the value a caller passes to SetParameters;
            // the registry keeps this wrapper alive until Dispose.
            ConnectionImplementation.RegisterObject(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed && disposing)
            {
                // Provider parameters need not implement IDisposable, so they are disposed only
                // when they do; the registry entry is removed either way.
                IDisposable disposable = actualParameter as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                ConnectionImplementation.UnregisterObject(this);
            }
            disposed = true;
        }

        ~ParameterImplementation()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        public DbType DbType
        {
            get { return actualParameter.DbType; }
            set { actualParameter.DbType = value; }
        }

        public ParameterDirection Direction
        {
            get { return actualParameter.Direction; }
            set { actualParameter.Direction = value; }
        }

        /// <summary>
        /// Read-only here, matching IDataParameter, which exposes no setter.
        /// </summary>
        public bool IsNullable => actualParameter.IsNullable;

        public string ParameterName
        {
            get { return actualParameter.ParameterName; }
            set { actualParameter.ParameterName = value; }
        }

        public string SourceColumn
        {
            get { return actualParameter.SourceColumn; }
            set { actualParameter.SourceColumn = value; }
        }

        public DataRowVersion SourceVersion
        {
            get { return actualParameter.SourceVersion; }
            set { actualParameter.SourceVersion = value; }
        }

        public object Value
        {
            get { return actualParameter.Value; }
            set { actualParameter.Value = value; }
        }

        public byte Precision
        {
            get { return actualParameter.Precision; }
            set { actualParameter.Precision = value; }
        }

        public byte Scale
        {
            get { return actualParameter.Scale; }
            set { actualParameter.Scale = value; }
        }

        public int Size
        {
            get { return actualParameter.Size; }
            set { actualParameter.Size = value; }
        }

        public int ObjectId { get; set; }

        /// <summary>
        /// The provider object that SetParameters adds to the provider command's Parameters
        /// collection.
        /// </summary>
        public IDbDataParameter ActualParameter => actualParameter;

        public object GetProperty(string fieldName)
        {
            // Looks up a public instance property on the runtime type of the provider parameter;
            // an unknown name leaves property null, and the next call throws
            // NullReferenceException.
            PropertyInfo property = actualParameter.GetType().GetProperty(fieldName);
            return property.GetValue(actualParameter, null);
        }

        public void SetProperty(string fieldName, object value)
        {
            PropertyInfo property = actualParameter.GetType().GetProperty(fieldName);
            property.SetValue(actualParameter, value, null);
        }
    }
}
