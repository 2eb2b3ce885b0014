/*
 * Wraps a provider command builder together with its data adapter and a CommandImplementation, and
 * registers the wrapper in the shared object registry so it can be found again by ObjectId.
 * Dispose releases the builder and the adapter when they are disposable, then removes the registry
 * entry. GetProperty and SetProperty reach members of the provider builder by name through
 * reflection.
 */
using System;
using System.Data;
using System.Reflection;

namespace Quest.Toad.Db.ConnectionProxy.Implementation
{
	internal class BuilderImplementation : ITransferableObject
	{
		private object actualBuilder;

		private readonly object lockObject;

		private IDbDataAdapter actualAdapter;

		private CommandImplementation command;

		private bool disposed;

		public object LockObject
		{
			get
			{
				return lockObject;
			}
		}

		public BuilderImplementation(object lockObject, IDbDataAdapter actualAdapter, object actualBuilder, CommandImplementation command)
			: base()
		{
			this.lockObject = lockObject;
			this.actualAdapter = actualAdapter;
			this.actualBuilder = actualBuilder;
			this.command = command;
			// Registering assigns ObjectId, and the static registry then holds this instance until
			// Dispose unregisters it.
			ConnectionImplementation.RegisterObject(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposed && disposing)
			{
				IDisposable disposable = this.actualBuilder as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
				disposable = this.actualAdapter as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
				ConnectionImplementation.UnregisterObject(this);
			}
			disposed = true;
		}

		~BuilderImplementation()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public int ObjectId { get; set; }
        public object ActualBuilder => actualBuilder;

        public CommandImplementation Command => command;

        public object GetProperty(string fieldName)
		{
			// An unknown name makes GetProperty return null, so the next line throws
			// NullReferenceException.
			PropertyInfo property = actualBuilder.GetType().GetProperty(fieldName);
			return property.GetValue(actualBuilder, null);
		}

		public void SetProperty(string fieldName, object value)
		{
			PropertyInfo property = actualBuilder.GetType().GetProperty(fieldName);
			property.SetValue(actualBuilder, value, null);
		}
	}
}
