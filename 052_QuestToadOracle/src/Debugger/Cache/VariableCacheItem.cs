/*
 * Keeps a tree of cached debuggee values for a JDWP debugger. A node is either a local variable,
 * addressed by thread, frame and slot, or a field, addressed by field id inside the parent node's
 * object. GetVariableCache splits a dotted name and walks the children through GetValueRecursive.
 * A node without children is expanded on demand by fetching its object's type, signature, fields
 * and field values from the debugger. At the last name segment the walk returns a child named
 * "value" or "_value", or a synthetic string child that summarises the fields; arrays are rendered
 * as "(a, b, ...)". Writing IWatchValue.Value sends the value to the debuggee before caching it.
 */
using Quest.Toad.Debugger;
using System;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Oracle.Debugger.Exceptions;

namespace Quest.Toad.Oracle.Debugger.Cache
{
	/// <summary>
	/// Summary description for VariableCacheItem.
	/// </summary>
	internal sealed class VariableCacheItem : IWatchValue
	{
        private bool Expired;

        private string name;
		/// <summary>
		/// JDWP type tag; object tags mark reference values, '[' marks arrays, and 's' is used for
		/// the synthetic summary nodes.
		/// </summary>
		private byte typeTag;
		private object refValue;
		/// <summary>
		/// Id of this field within the parent's object, used when writing a field value.
		/// </summary>
		private long fieldId;
		private JdwpTcpDebugger debugger;
		/// <summary>
		/// Object id for reference values; for a local variable it is used as the slot number when
		/// writing.
		/// </summary>
		private long refId;

        private ContextType ContextType = ContextType.Local;


        /// <summary>
        /// -1 means unknown; SetValue skips the write and ReadOnly reports true while either id is
        /// -1.
        /// </summary>
        private long threadId = -1L;
        private long frameId = -1L;
		private VariableCacheItem parent;

		private object value;
		private string datatype;

		/// <summary>
		/// Filled by GetMyInformation; mySignature still being null means that information was
		/// never loaded.
		/// </summary>
		private string mySignature;
		private List<JdwpReferenceField> myFields;
		private List<JdwpReferenceFieldValue> myFieldValues;
		private long myObjectReferenceType;
		private byte myObjectTypeTag;

		private List<VariableCacheItem> children;
		
		#region Constructors

		/// <summary>
		/// Construction appends the node to its parent's children, so child indexes follow creation
		/// order; for field children that matches the field index used when values are refreshed.
		/// </summary>
		public VariableCacheItem(JdwpTcpDebugger debugger, VariableCacheItem parent)
		{
			this.debugger = debugger;
			this.children = new List<VariableCacheItem>();
			this.parent = parent;

			if (this.parent != null)
			{
				this.parent.Add(this);
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the live children list, not a copy.
		/// </summary>
		internal List<VariableCacheItem> GetItemCache()
		{
			return this.children;
		}

		internal VariableCacheItem GetChild(int i)
		{
			return this.children[i];
		}

		internal void Clear()
		{
			this.children.Clear();
		}

		/// <summary>
		/// Adds variable cache item to this list of variables
		/// </summary>
		/// <param name="item"></param>
		internal void Add(VariableCacheItem item)
		{
			this.children.Add(item);
		}

		/// <summary>
		/// Returns cache for variable with given name from this item children or null if item with given name not found
		/// </summary>
		internal VariableCacheItem GetVariableCache(string name)
		{
			// A node with no children yet returns null without looking at the name.
			if (this.children.Count == 0)
			{
				return null;
			}

			// "a.b.c" becomes ["a","b","c"], and the walk starts at level 0 from this node.
			string[] nameSections = name.Split('.');
			return VariableCacheItem.GetValueRecursive(nameSections, this, 0, this.debugger);
		}
		
		#endregion

		#region Public Properties

		/// <summary>
		/// Variable name
		/// </summary>
		internal string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		/// <summary>
		/// Variable value type tag (see JDWP manualfor type tags)
		/// </summary>
		internal byte TypeTag
		{
			get { return this.typeTag; }
			set { this.typeTag = value; }
		}

        internal object RefValue
		{
			get { return this.refValue; }
			set { this.refValue = value; }
		}

        internal object Value
        {
            get { return this.value; }
            set{ this.value = value; }
        }

        internal long RefId
        {
            get { return this.refId; }
            set { this.refId = value; }
        }

        internal long FieldId
        {
            get { return this.fieldId; }
            set { this.fieldId = value; }
        }

        internal long ThreadId
        {
            get { return this.threadId; }
            set { this.threadId = value; }
        }

        internal long FrameId
        {
            get { return this.frameId; }
            set { this.frameId = value; }
        }


		/// <summary>
		/// Cached datatype
		/// </summary>
		internal string Datatype
		{
			get { return this.datatype; }
			set { this.datatype = value; }
		}

        /// <summary>
        /// Item type signature/description from JDWP
        /// </summary>
        internal string MySignature
        {
            get
            {
                if (this.mySignature != null)
                {
                    return this.mySignature;
                }
                return String.Empty;
            }
        }

		/// <summary>
		/// Field count of a reference type (it makes sense only for reference types)
		/// </summary>
		internal int FieldCount
		{
			get
			{
				if (this.myFields != null)
				{
					return this.myFields.Count;
				}
				return 0;
			}
		}

		/// <summary>
		/// Returns field with index i. Is valid only for reference values
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		internal JdwpReferenceField GetField(int i)
		{
			// Returns null when fields were never loaded or i is past the last field.
			if (this.myFields != null && i < this.myFields.Count)
			{
				return this.myFields[i] as JdwpReferenceField;
			}
			return null;
		}

		/// <summary>
		/// Value count of a reference type (it makes sense only for reference types)
		/// </summary>
		internal int ValueCount
		{
			get
			{
				if (this.myFieldValues != null)
				{
					return this.myFieldValues.Count;
				}
				return 0;
			}
		}

		/// <summary>
		/// Returns field value with index i
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		internal JdwpReferenceFieldValue GetFieldValue(int i)
		{
			if (this.myFieldValues != null && i < this.myFieldValues.Count)
			{
				return this.myFieldValues[i] as JdwpReferenceFieldValue;
			}
			return null;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Writes the value into the debuggee. It returns silently without thread and frame ids or
		/// for a reference value. A child of an object is written as that object's field, and any
		/// other node as a local variable slot in its thread and frame.
		/// </summary>
		private void SetValue(object newValue)
		{
			if(this.threadId == -1 || this.frameId == -1)
				return;	// we don't have needed ids for equivalency

			if (JdwpHelper.IsObjectTypeTag(this.typeTag))
			{
				return;
			}

			if (JdwpHelper.IsObjectTypeTag(this.parent.TypeTag))
			{
				JdwpReferenceField rField = new JdwpReferenceField();
				JdwpReferenceFieldValue rValue = new JdwpReferenceFieldValue();
				rField.Id = this.fieldId;
				rValue.TypeTag = this.typeTag;
				rValue.Value = newValue;

				List<JdwpReferenceField> rFields = new List<JdwpReferenceField>();
				rFields.Add(rField);

				List<JdwpReferenceFieldValue> rValues = new List<JdwpReferenceFieldValue>();
				rValues.Add(rValue);

				try
				{
					this.debugger.SetObjectFieldsValues(this.parent.RefId, rFields, rValues);
				}
				catch (JdwpException ex)
				{
					// On access denied the parent's name is reported to the debugger output, and
					// the exception is rethrown either way.
					if (ex.ErrorType == Debugger.Enums.ErrorType.JDWP_ERR_ACCESS_DENIED)
					{
						if (this.parent != null)
							this.debugger.SendOutput(this.debugger.ERR_UNABLE_TO_SET_VALUE_1, new object[] { this.parent.Name });
					}
					throw;
				}
			}
			else
			{
				JdwpLocalVariable localVariable = new JdwpLocalVariable();
				localVariable.Slot = (int)this.refId;
				
				JdwpSlotValue sValue = new JdwpSlotValue(this.typeTag, newValue);

				List<JdwpLocalVariable> localVariables = new List<JdwpLocalVariable>();
				localVariables.Add(localVariable);
 
				List<JdwpSlotValue> slotValues = new List<JdwpSlotValue>();
				slotValues.Add(sValue);

				try
				{
					this.debugger.SetLocalVariableValues(this.threadId, this.frameId, localVariables, slotValues);
				}
				catch (JdwpException ex)
				{
					if (ex.ErrorType == Debugger.Enums.ErrorType.JDWP_ERR_ACCESS_DENIED)
					{
						if (this.parent != null)
							this.debugger.SendOutput(this.debugger.ERR_UNABLE_TO_SET_VALUE_1, new object[]{this.parent.Name});
					}
					throw;
				}
			}
		}
		

        /// <summary>
        /// Returns null, not an empty string, when no value is cached.
        /// </summary>
        public override string ToString()
        {
            if (this.value == null)
            {
                return null;
            }
            return this.value.ToString();
        }


        #endregion

        #region IWatchValue Members

        /// <summary>
        /// SetValue runs first, so if it throws, the cached value keeps its old contents.
        /// </summary>
        object IWatchValue.Value
        {
            get { return Value; }
            set
            {
                SetValue(value);
                this.value = value;
            }
        }


        bool IWatchValue.ReadOnly
        {
            // Read-only where SetValue drops the write: no thread or frame id, or a reference value.
            get { return (this.threadId == -1L || this.frameId == -1L || JdwpHelper.IsObjectTypeTag(this.typeTag)); }
        }

        string IWatchValue.DatatypeDescription
        {
            get { return this.datatype; }
        }

        ContextType IWatchValue.Context
        {
            get { return ContextType; }
        }

        bool IWatchValue.Valid
        {
            get { return !Expired; }
        }

        #endregion

        #region Private Methodst

        /// <summary>
        /// Loads the object's reference type, signature, fields and field values, in that order,
        /// once per node. Field values are left null when the type has no fields.
        /// </summary>
        private void GetMyInformation()
        {
            if (this.mySignature == null)
            {
                this.debugger.GetObjectReferenceType(this.refId, out this.myObjectReferenceType, out this.myObjectTypeTag);
                this.mySignature = this.debugger.GetReferenceTypeSignature(this.myObjectReferenceType);

                this.debugger.GetReferenceFields(this.myObjectReferenceType, out this.myFields);
                if (this.myFields.Count == 0)
                {
                    return;
                }
                this.debugger.GetObjectFieldsValues(this.refId, this.myFields, out this.myFieldValues);
            }
        }

        /// <summary>
        /// Resolves nameStack from the given level. It either refreshes an already expanded node at
        /// the last segment, expands a node that has no children, or matches the current segment
        /// against the children and descends; it returns null when nothing matches.
        /// </summary>
        private static VariableCacheItem GetValueRecursive(string[] nameStack, VariableCacheItem parent, int level, JdwpTcpDebugger debugger)
        {
            VariableCacheItem result = null;
            // we expect that this VariableCacheItem is already initialized
            if (level == nameStack.Length && parent.ChildCount > 0)
            {
                parent.GetMyInformation();
                if (parent.FieldCount > 0)
                {
                    // Field values are fetched again so the cached children show the debuggee's
                    // current state.
                    debugger.GetObjectFieldsValues(parent.refId, parent.myFields, out parent.myFieldValues);
                }
                for (int i = 0; i < parent.ChildCount && i < parent.myFieldValues.Count; i++)
                {
                    parent.children[i].Value = parent.GetFieldValue(i).Value;
                }

                // Searches backward through the children backed by fields for the "value" or
                // "_value" field.
                for (int i = Math.Min(parent.FieldCount, parent.ChildCount) - 1; i >= 0; i--)
                {
                    if (parent.children[i].Name == "value" || parent.children[i].Name == "_value")
                    {
                        return parent.children[i];
                    }
                }
                // The synthetic summary child sits right after the field children, because branch
                // expansion creates it after them; with 3 fields it is child 3.
                if (parent.ChildCount > parent.FieldCount && parent.children[parent.FieldCount].Name == debugger.COMPLEX_VALUE_NAME)
                {
                    return parent.children[parent.FieldCount];
                }
            }
            else if (parent.ChildCount == 0)
            {
                parent.GetMyInformation(); // providing debugger, parent, etc.

                // A type without fields is treated as a plain value and the node itself is
                // returned.
                if (parent.myFields.Count == 0)
                {
                    // there is no fields, that means that this is not a reference value
                    return parent;
                }

                StringBuilder sb = new StringBuilder();
                int myFieldCount = parent.FieldCount;
                for (int i = 0; i < myFieldCount; i++)
                {
                    VariableCacheItem newItem = new VariableCacheItem(debugger, parent);
                    newItem.Name = parent.myFields[i].Name;
                    newItem.FieldId = parent.myFields[i].Id;
                    newItem.Value = parent.myFieldValues[i].Value;
                    newItem.TypeTag = parent.myFieldValues[i].TypeTag;

                    if (JdwpHelper.IsObjectTypeTag(newItem.TypeTag))
                    {
                        long numRefId;
                        // An object field's value is read as its object id; if parsing fails the
                        // id stays 0, which later counts as no object.
                        Int64.TryParse(Convert.ToString(parent.myFieldValues[i].Value), out numRefId);
                        newItem.RefId = numRefId;
                    }
                    else
                    {
                        newItem.RefId = 0;
                    }

                    // At the last segment each field except "_type" is added to a summary; fields
                    // len=3 and name=null give "len: 3 name: NULL".
                    if (level == nameStack.Length)
                    {
                        // we are on a bottom level, trying to find "value" field
                        if (newItem.Name != "_type")
                        {
                            if (newItem.Value == null)
                            {
                                if (sb.Length > 0)
                                {
                                    sb.Append(" ");
                                }
                                sb.AppendFormat("{0}: NULL", newItem.Name);
                            }
                            else
                            {
                                if (sb.Length > 0)
                                {
                                    sb.Append(" ");
                                }
                                sb.AppendFormat("{0}: {1}", newItem.Name, newItem.Value.ToString());
                            }
                            // A "value" or "_value" field becomes the result, with its datatype
                            // decoded from the parent's signature.
                            if (newItem.name == "value" || newItem.Name == "_value")
                            {
                                string descType;
                                JdwpHelper.DecodeType(parent.MySignature, out descType, out newItem.datatype);
                                result = newItem;
                            }
                        }
                    }
                }

                // Without such a field, a synthetic string child holding the summary is created
                // and returned instead.
                if (result == null && sb.Length > 0)
                {
                    result = new VariableCacheItem(debugger, parent);
                    result.Name = debugger.COMPLEX_VALUE_NAME;
                    result.FieldId = 0;
                    result.Value = sb.ToString();
                    result.TypeTag = (byte)'s'; // setting value type to string because we know that we have a string here...
                    string descType;
                    JdwpHelper.DecodeType(parent.MySignature, out descType, out result.datatype);
                }
            }
            else if (level == nameStack.Length)
            {
                if (!JdwpHelper.IsObjectTypeTag(parent.GetChild(0).TypeTag))
                    result = parent.children[0];
            }
            else
            {
                // not on value level, trying to find item with key variableNames[level] among childs
                for (int i = 0; i < parent.ChildCount; i++)
                {
                    VariableCacheItem item = parent.GetChild(i) as VariableCacheItem;
                    if (String.Compare(item.Name, nameStack[level]) == 0)
                    {
                        // Array: a null value returns the item itself; otherwise the value is
                        // parsed as the array id and summarised.
                        if (item.TypeTag == (byte)'[')
                        {
                            if (item.Value == null)
                            {
                                result = item;
                            }
                            else
                            {
                                long numArrayId;
                                Int64.TryParse(item.Value.ToString(), out numArrayId);
                                result = VariableCacheItem.BuildArrayValue(numArrayId, parent, debugger);
                            }
                        }
                        else if(!JdwpHelper.IsObjectTypeTag(item.TypeTag)) // go to the bottom of invisible nodes.
                        {
                            // A primitive child is returned even if more name segments remain.
                            result = item;
                        }
                        else
                        {
                            try
                            {
                                // Objects are resolved one level deeper; any exception is
                                // swallowed and leaves the result null.
                                result = VariableCacheItem.GetValueRecursive(nameStack, item, level + 1, debugger);
                            }
                            catch
                            {
                            }
                        }

                        // When the result has no datatype, it is taken from the runtime type of
                        // the matched object.
                        if (result != null && result.Datatype == null && JdwpHelper.IsObjectTypeTag(item.TypeTag) && item.RefId != 0)
                        {
                            long lTypeId;
                            byte lTypeTag;
                            debugger.GetObjectReferenceType(item.RefId, out lTypeId, out lTypeTag);
                            string lSignature = debugger.GetReferenceTypeSignature(lTypeId);

                            string descType;
                            JdwpHelper.DecodeType(lSignature, out descType, out result.datatype);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads every element from index 0 and builds a summary such as "(1, 2, NULL)"; the length
        /// check tells the first element (only "(" so far) from the rest. The summary is appended
        /// as a new child of the given parent on every call.
        /// </summary>
        private static VariableCacheItem BuildArrayValue(long arrayId, VariableCacheItem parent, JdwpTcpDebugger debugger)
        {
            int length = debugger.GetArrayLength(arrayId);
            List<JdwpReferenceFieldValue> values;
            debugger.GetArrayValues(arrayId, 0, length, out values);
            StringBuilder sb = new StringBuilder("(");
            foreach (JdwpReferenceFieldValue value in values)
            {
                if (sb.Length > 1)
                {
                    sb.AppendFormat(", {0}", value.Value != null ? value.Value.ToString() : "NULL");
                }
                else
                {
                    sb.AppendFormat("{0}", value.Value != null ? value.Value.ToString() : "NULL");
                }
            }
            sb.Append(")");

            VariableCacheItem result = new VariableCacheItem(debugger, parent);
            result.Name = debugger.COMPLEX_VALUE_NAME;
            result.FieldId = 0;
            result.Value = sb.ToString();
            result.TypeTag = (byte)'s';
            return result;
        }

		/// <summary>
        /// Returns count of children items
        /// </summary>
		private int ChildCount
		{
			// Number of cached children, used to decide whether a node still needs expanding.
			get { return this.children.Count; }
		}

		#endregion
	}
}
