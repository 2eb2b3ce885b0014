/*
 * Represents a debugger watch entry that also serves as an IWatchValue, carrying a value and a
 * datatype description. It reports itself read-only and valid in every case.
 */
using System;
using Quest.Toad.Debugger;

namespace Quest.Toad.SAP.Debugger
{
	public sealed class SybaseWatch : Watch, IWatchValue
	{
		private string _datatypeDescription = String.Empty;

		public SybaseWatch(ContextType contextType, int contextLevel, string name) : base(contextType, contextLevel, name)
		{ }

		/// <summary>
		/// Only this constructor sets the description and value; the others leave the description
		/// empty and Value null until set.
		/// </summary>
		public SybaseWatch(ContextType contextType, string name, string datatypeDescription, string value) : base(contextType, name)
		{
			_datatypeDescription = datatypeDescription;
			Value = value;	
		}

		public SybaseWatch(ContextType contextType, string name) : base(contextType, name)
		{ }

		public SybaseWatch(string name) : base(name)
		{ }

		#region override

		public override string ToString()
		{
			return Value == null ? "<unknown>" : Value.ToString();
		}

		#endregion

		#region IWatchValue Members

		public object Value { get; set; }

		public bool ReadOnly => true;

		public string DatatypeDescription
		{
			get { return _datatypeDescription; }
			set { _datatypeDescription = value; }
		}

		public ContextType Context => base.ContextType;

		public bool Valid => true;

		#endregion
	}
}
