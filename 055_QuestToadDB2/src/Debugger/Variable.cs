/*
 * One debugger variable that a Routine keys by its Vid and that a watch view reads through
 * IWatchValue. Setting Type, Size or Scale rebuilds the display description from a resource format
 * string. Values written through IWatchValue.Value raise ValueUpdated before the stored data
 * changes, and Routine detaches the handlers through ClearEvent when it drops the variable.
 * IWatchValue.Value reads null while IsNull is set, whereas Data returns the stored object either
 * way.
 */
using System;
using IBM.Data.DB2;
using Quest.Toad.Debugger;

namespace Quest.Toad.DB2.Debugger
{
	public sealed class Variable : IWatchValue
	{
		/// <summary>
		/// Owning routine; when it is null, Rid reads as an empty string.
		/// </summary>
		private readonly Routine routine;
		private string type;
		private string typeDescription;
		private int size;
		private byte scale;
		private object data;
		private bool isNull;
		private bool readOnly;
		private bool isLarge;
		private int largeOffset;
		private bool isBinary;
		private bool visible = true;
		private ContextType contextType = ContextType.Core;
        public Variable(Routine routine, string vid)
        {
            Vid = vid;
			this.routine = routine;
		}

        public override string ToString()
        {
            // A char[] value is rebuilt as a string of its characters; other data uses its own
            // ToString, and null data gives null, not an empty string.
            if (data is char[])
            {
                char[] c = (char[])data;
                System.Text.StringBuilder sb = new System.Text.StringBuilder(c.Length);
                sb.Append(c);
                return sb.ToString();
            }
            else if (data != null)
            {
                return data.ToString();
            }
            else
            {
                return null;
            }
        }
        
        public event ValueUpdatedHandler ValueUpdated;

		internal void ClearEvent()
		{
			// Drops every subscriber at once.
			ValueUpdated = null;
		}

		private void UpdateValue(object value)
		{
			if (ValueUpdated != null)
				ValueUpdated(this, value);
		}

        public string FormatDecimal81(string obj)
        {

            // Only type "17" is reformatted, as a signed fixed-point number with size minus scale
            // digits before the point and scale digits after it. With size 5 and scale 2 the
            // pattern is "000.00", so "3.5" gives "+003.50" and "-3.5" gives "-003.50". A parse or
            // format failure returns the input unchanged.
            if (type == "17")
            {
                try
                {
                    string d = ".";
                    decimal testDec = decimal.Parse(obj);
                    d = d.PadLeft(size - scale + 1, '0').PadRight(size + 1, '0');

                    return testDec.ToString("+" + d + ";-" + d);
                }
                catch { }
            }
            return obj;


        }

        public string Name { get; set; }

		public bool IsLarge
		{
			get { return isLarge; }
			set { isLarge = value; }
		}

		public int LargeOffset
		{
			get 
			{
				// Reads 0 whenever IsLarge is false, whatever offset was stored.
				if (!isLarge)
					return 0;
				return largeOffset; 
			}
			set { largeOffset = value; }
		}

		public bool IsBinary
		{
			get { return isBinary; }
			set { isBinary = value; }
		}

        public string Vid { get; set; }

		public string Rid
		{
			get 
			{ 
				if (routine == null)
					return string.Empty;
				return routine.Rid; 
			}
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		public bool IsNull
		{
			get { return isNull; }
			set { isNull = value; }
		}

        public int Line { get; set; }

		public int Size
		{
			get { return size; }
			set
			{ 
				size = value;
				UpdateDescription();
			}
		}

		public byte Scale
		{
			get { return scale; }
			set
			{ 
				scale = value;
				UpdateDescription();
			}
		}

		public string Type
		{
			get { return type; }
			set
			{ 
				type = value;
				UpdateDescription();
			}
		}

		/// <summary>
		/// The resource text for the type code is used as a format pattern: codes 5 to 10, 16 and
		/// 25 fill {0} with the size, and 17 fills {0} and {1} with size and scale. Each of the
		/// Type, Size and Scale setters calls this, and while Type is null the old description
		/// stays.
		/// </summary>
		private void UpdateDescription()
		{
			if (type == null)
				return;
			typeDescription = Utility.VariableTypeToString(type);
			switch (type)
			{
				case "5":
				case "6":
				case "7":
				case "10":
				case "16":
				case "8":
				case "9":
					typeDescription = string.Format(typeDescription, size);
					break;
				case "17":
					typeDescription = string.Format(typeDescription, size, scale);
					break;
				case "25":
					typeDescription = string.Format(typeDescription, size);
					break;
			}
		}

        public int BOffset { get; set; }
        public int BSize { get; set; }

        public object Data
		{
			get { return data; }
			set { data = value; }
		}

		public bool ReadOnly
		{
			// A binary variable always reads as read-only, whatever flag was set.
			get { return isBinary || readOnly; }
			set { readOnly = value; }
		}
		public Quest.Toad.Debugger.ContextType Context
		{
			get { return contextType; }
			set { contextType = value; }
		}

		object IWatchValue.Value
		{
			get { return (isNull ? null : data); }
			set 
			{
				// Subscribers get the new value while Data still holds the previous one.
				UpdateValue(value);
				data = value; 
			}
		}

		public bool Valid
		{
			get { return true; }
		}

		public string DatatypeDescription
		{
			get { return typeDescription; }
		}
	}
}
