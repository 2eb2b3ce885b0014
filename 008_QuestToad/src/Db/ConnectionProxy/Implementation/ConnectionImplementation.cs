/*
 * Creates a provider connection from a type name by reflection and wraps it, handing out
 * TransactionImplementation and CommandImplementation wrappers for what it creates. It also owns
 * the static registry shared by all the wrapper classes: RegisterObject gives each new wrapper a
 * fresh ObjectId and stores it, GetObject looks it up again by that id, and UnregisterObject
 * removes it on Dispose. All registry access locks on the dictionary, so wrappers may be created
 * and looked up from different threads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Quest.Toad.Db.ConnectionProxy.Implementation
{
    internal class ConnectionImplementation : IDbConnection, IDisposable, ITransferableObject
    {
        private readonly IDbConnection actualConnection;

        private bool disposed;

        /// <summary>
        /// Holds strong references, so a registered wrapper stays reachable until it is
        /// unregistered.
        /// </summary>
        private static readonly Dictionary<int, ITransferableObject> objects = new Dictionary<int, ITransferableObject>();

        /// <summary>
        /// Starts at 0 and only grows, so ids are never reused: after ids 0 and 1 are issued and 0
        /// is unregistered, the next wrapper still gets 2.
        /// </summary>
        private static int objectIdSeed;

        public ConnectionImplementation(String fullType, string connectionString)
        {
            // Type.GetType returns null for a name it cannot resolve, which makes CreateInstance
            // throw. The type also needs a public parameterless constructor and must implement
            // IDbConnection, or the cast throws.
            Type type = Type.GetType(fullType);

            actualConnection = (IDbConnection)Activator.CreateInstance(type);
            actualConnection.ConnectionString = connectionString;

            RegisterObject(this);
        }


        public int ObjectId { get; set; }


        public IDbConnection ActualConnection => actualConnection;

        public object GetProperty(string fieldName)
        {
            PropertyInfo property = actualConnection.GetType().GetProperty(fieldName);
            return property.GetValue(actualConnection, null);
        }

        public void SetProperty(string fieldName, object value)
        {
            PropertyInfo property = actualConnection.GetType().GetProperty(fieldName);
            property.SetValue(actualConnection, value, null);
        }

        public static ITransferableObject GetObject(int objectId)
        {
            lock (objects)
            {
                // An id that was never issued or has since been unregistered throws
                // KeyNotFoundException.
                return objects[objectId];
            }
        }

        public static void RegisterObject(ITransferableObject obj)
        {
            lock (objects)
            {
                obj.ObjectId = objectIdSeed++;

                objects[obj.ObjectId] = obj;
            }
        }

        public static void UnregisterObject(ITransferableObject obj)
        {
            lock (objects)
            {
                objects.Remove(obj.ObjectId);
                // Marks the wrapper as unregistered; a second call only tries to remove -1 and
                // changes nothing.
                obj.ObjectId = -1;
            }
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed && disposing)
            {
                Close();
                actualConnection.Dispose();
                UnregisterObject(this);
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        ~ConnectionImplementation()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }



        public IDbTransaction BeginTransaction()
        {
            // Each call registers a new TransactionImplementation whose LockObject is this
            // connection wrapper.
            return new TransactionImplementation(this, actualConnection.BeginTransaction());
        }

        public IDbTransaction BeginTransaction(IsolationLevel il)
        {
            return new TransactionImplementation(this, actualConnection.BeginTransaction(il));
        }

        public void Close()
        {
            actualConnection.Close();
        }

        public void ChangeDatabase(String databaseName)
        {
            actualConnection.ChangeDatabase(databaseName);
        }

        public IDbCommand CreateCommand()
        {
            return new CommandImplementation(this, actualConnection.CreateCommand());
        }


        public void Open()
        {
            actualConnection.Open();
        }

        public string ConnectionString
        {
            get { return actualConnection.ConnectionString; }
            set { actualConnection.ConnectionString = value; }
        }

        public int ConnectionTimeout => actualConnection.ConnectionTimeout;

        public string Database => actualConnection.Database;

        public ConnectionState State => actualConnection.State;
    }
}
