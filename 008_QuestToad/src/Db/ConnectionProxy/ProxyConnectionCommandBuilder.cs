/*
 * Creates and drives a remote command builder for a proxy data adapter, keeping only the builder's
 * object ID locally. The constructor uses Toad64Client.Instance.Invoke to build a real data
 * adapter and builder around the real command behind the adapter's SelectCommand. Subclasses
 * supply those objects and the update, insert and delete calls through the abstract Actual...
 * methods. Each generated command comes back as an int array of the command's ID followed by its
 * parameters' IDs, which DeserializeCommand turns into proxies on the SelectCommand's connection.
 * The builder shares the select command's lock object.
 */
using System;
using System.Data;
using System.Threading;
using Quest.FastData;
using Quest.Toad.Db.ConnectionProxy.Implementation;

namespace Quest.Toad.Db.ConnectionProxy
{
    [Serializable]
    public abstract class ProxyConnectionCommandBuilder : IDisposable
    {
        /// <summary>
        /// True only for instances built by the constructor. Deserialized copies keep it false, so
        /// Dispose never reaches the remote builder through them.
        /// </summary>
        [NonSerialized()]
        private bool _original;
        [NonSerialized()]
        private ProxyConnectionAdapter _adapter;

        protected abstract IDbDataAdapter ActualCreateDataAdapter(IDbCommand actualCommand);
        protected abstract object ActualCreateBuilder(IDbDataAdapter actualAdapter, IDbCommand actualCommand);
        protected abstract IDbCommand ActualGetUpdateCommand(object getActualBuilder, object[] parameters);
        protected abstract IDbCommand ActualGetInsertCommand(object getActualBuilder, object[] parameters);
        protected abstract IDbCommand ActualGetDeleteCommand(object getActualBuilder, object[] parameters);

        private BuilderImplementation GetBuilder()
        {
            return (BuilderImplementation)ConnectionImplementation.GetObject(this.objectId);
        }

        protected object GetActualBuilder()
        {
            return this.GetBuilder().ActualBuilder;        	
        }

        private int objectId = -1;

        /// <summary>
        /// adapter.SelectCommand must be an IProxyConnectionCommand with a registered ID. It is
        /// passed to the remote side as the object itself, and the remote side reads its ObjectID.
        /// </summary>
        protected ProxyConnectionCommandBuilder(ProxyConnectionAdapter adapter)
        {
            this._original = true;
            this._adapter = adapter;
            this.objectId = (int)Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(this.ActualCreateCommandBuilder),new object[] { new object[] { adapter.SelectCommand } });
        }

        private object ActualCreateCommandBuilder(object[] parameters)
        {
            IProxyConnectionCommand adptr = (IProxyConnectionCommand)parameters[0];
            CommandImplementation cmdimpl = (CommandImplementation)ConnectionImplementation.GetObject(adptr.ObjectID);
            IDbDataAdapter actualAdapter = this.ActualCreateDataAdapter(cmdimpl.ActualCommand);
            object actualBuilder = this.ActualCreateBuilder(actualAdapter, cmdimpl.ActualCommand);

            // Passing adptr.LockObject makes the builder lock on the same object as the select
            // command, so builder calls and that command's calls do not interleave.
            BuilderImplementation builderImpl = new BuilderImplementation(adptr.LockObject,actualAdapter, actualBuilder, cmdimpl);
            return builderImpl.ObjectId;
        }

        /// <summary>
        /// Only the first call does any work. The remote builder is disposed only through
        /// Dispose(), after which objectId is set to -1. The finalizer's Dispose(false) only marks
        /// the object disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing && this._original && this.objectId >=0 )
                {
                    Toad64Client.Instance.Invoke(new ThreadStart(this.ActualDispose),null);
                    this.objectId = -1;
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;

        ~ProxyConnectionCommandBuilder()
        {
            Dispose(false);
        }

        private void ActualDispose()
		{
			if ( this.disposed )
				return;
			
			lock (GetBuilder().LockObject)
			{
				try
				{
					GetBuilder().Dispose();
				}
				catch{}
			}
        }
        
        public IDbCommand GetUpdateCommand(params object[] parameters)
        {
            return this.DeserializeCommand((int[])Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(this.ActualInternalGetUpdateCommand), new object[] { parameters }));
        }

        /// <summary>
        /// data[0] is the command's ID and data[1..] are its parameters' IDs, in the order
        /// SerializeCommand wrote them. The proxy command is created on the connection of the
        /// adapter's SelectCommand.
        /// </summary>
        private IProxyConnectionCommand DeserializeCommand(int[] data)
        {
            IProxyConnection connection = (IProxyConnection)this._adapter.SelectCommand.Connection;
            IProxyConnectionCommand command = connection.CreateCommand(data[0]);
            for (int i = 1; i < data.Length; ++i)
                command.Parameters.Add(command.CreateParameter(data[i]));

            return command;
        }      
        
        /// <summary>
        /// Runs under the builder's lock, so the subclass call and the registration of its result
        /// happen as one step.
        /// </summary>
        private object ActualInternalGetUpdateCommand(object[] parameters)
        {
            lock (GetBuilder().LockObject)
            {
                return this.SerializeCommand(this.ActualGetUpdateCommand(this.GetActualBuilder(), parameters));
            }
        }

        /// <summary>
        /// Registers the generated command and each of its parameters as implementation objects and
        /// returns their IDs. For example, a command with two parameters yields {commandId,
        /// paramId1, paramId2}. The command is attached to the builder's source command's
        /// connection implementation.
        /// </summary>
        private int[] SerializeCommand(IDbCommand actualCommand)
        {
            CommandImplementation impl = new CommandImplementation(this.GetBuilder().Command.ConnectionImplementation,actualCommand);
            int[] res = new int[actualCommand.Parameters.Count + 1];

            var idx = 0;
            res[idx++] = impl.ObjectId;

            foreach (IDbDataParameter par in actualCommand.Parameters)
            {
                ParameterImplementation dummy = new ParameterImplementation(par);
                res[idx++] = dummy.ObjectId;
            }

            return res;
        }

        public IDbCommand GetInsertCommand(params object[] parameters)
        {
            return this.DeserializeCommand((int[])Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(this.ActualInternalGetInsertCommand),new object[] { parameters}));
        }

        private object ActualInternalGetInsertCommand(object[] parameters)
        {
            lock (GetBuilder().LockObject)
            {
                return this.SerializeCommand(this.ActualGetInsertCommand(this.GetActualBuilder(), parameters));
            }
        }
        
        public IDbCommand GetDeleteCommand(params object[] parameters)
        {
            return this.DeserializeCommand((int[])Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(this.ActualInternalGetDeleteCommand),new object[] { parameters }));
        }

        private object ActualInternalGetDeleteCommand(object[] parameters)
        {
            lock (GetBuilder().LockObject)
            {
                return this.SerializeCommand(this.ActualGetDeleteCommand(this.GetActualBuilder(), parameters));
            }
        }



        /// <summary>
        /// CallerMemberName supplies the calling property's name, which is then read on the remote
        /// builder implementation under its lock.
        /// </summary>
        protected virtual object GetProperty([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            return Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(this.ActualGetProperty),new object[] { new object[] { name } });
        }

        private object ActualGetProperty(object[] pars)
        {   
            BuilderImplementation impl = this.GetBuilder();
            lock (impl.LockObject)
            {
                return impl.GetProperty((string)pars[0]);
            }
        }
        
        /// <summary>
        /// Property setters pass only the value; the property's own name is the one set.
        /// </summary>
        protected void SetProperty(object value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            SetProperty(name, value);
        }

        protected virtual void SetProperty(string name, object value)
        {
            Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(this.ActualSetProperty),new object[] { new object[] { name, value } });
        }

        private object ActualSetProperty(object[] pars)
        {
            BuilderImplementation impl = this.GetBuilder();
            lock (impl.LockObject)
            {
                impl.SetProperty((string)pars[0], pars[1]);
            }
            return null;
        }
    }

}
