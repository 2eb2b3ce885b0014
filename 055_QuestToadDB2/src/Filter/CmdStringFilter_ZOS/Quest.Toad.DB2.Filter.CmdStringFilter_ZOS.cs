/*
 * Three serializable filter-criteria classes, each pairing a criteria type with a list of string
 * values and rendering them as text such as "(AB*, C*)". GetSql builds that text by wrapping
 * ToString in parentheses, and FromString parses comma-separated text back into Values. Default
 * means no filtering and gives an empty string; All, where the criteria type has it, gives "*" and
 * ignores the values. PropertyFilter hides Values in the property grid whenever the chosen
 * criteria would ignore them. Serialization goes through the ModuleSettings custom serializer and
 * deserializer pair.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Text;
using Quest.Toad.Filter;
using Quest.Toad.Settings;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Filter.CmdStringFilter_ZOS
{
	/// <summary>
	/// Command String filtere information.
	/// </summary>
	[Serializable]
	public sealed class CmdStringFilterInfo1_ZOS : FilterInfo
	{
		/// <summary>
		/// Controls how values are rendered and parsed. Default means unfiltered and All means
		/// match everything; under both, the values are ignored.
		/// </summary>
		private CmdStringCriteriaType1_ZOS criteriaType;
		/// <summary>
		/// Values as entered, possibly null, which counts as no values. They are upper-cased only
		/// when ToString renders them, not when stored.
		/// </summary>
		private string[] values;

		#region Properties

		///<summary>
		///Possible value for the filter must exist.  This is for some cases that need more than one criteria value, e.g. between
		///</summary>
		/// <value>The filter criteria String value.</value>
		[GlobalizedCategory(" Value")]
		[GlobalizedName("Values")]
		[PropertyOrder(1)]
		[PropertyChange(true)]
		public string[] Values
		{
			get { return values; }
			set { this.values = value; }
		}

		///<summary>
		///This can be one of the basic criteria
		///</summary>
		/// <value>The filter criteria String criteria type.</value>
		[GlobalizedCategory(" Value")]
		[GlobalizedName("Search Condition")]
		[PropertyOrder(2)]
		[PropertyChange(true)]
		public CmdStringCriteriaType1_ZOS CriteriaType
		{
			get { return criteriaType; }
			set
			{
				if (criteriaType != value)
				{
					criteriaType = value;
				}
			}
		}

		#endregion

		///<summary>
		///Returns string that defines the filter, without the property name
		///</summary>
		public override string GetSql()
		{
			// Example: StartWith with values {"ab","c"} gives "(AB*, C*)". All gives "(*)" without
			// reading the values.
			if (criteriaType == CmdStringCriteriaType1_ZOS.Default)
				return string.Empty;
			else if (criteriaType == CmdStringCriteriaType1_ZOS.All)
				return "(*)";
			else
				return "(" + ToString() + ")";
		}

		[Browsable(false)]
		public override bool Unfiltered
		{
			get
			{
				if (criteriaType == CmdStringCriteriaType1_ZOS.Default)
					return true;
				if (criteriaType == CmdStringCriteriaType1_ZOS.All)
					return false;
				// For the other criteria the filter applies only once at least one value exists;
				// an empty array counts the same as null.
				return Values == null || Values.Length == 0;
			}
		}

		///<summary>
		///Returns copy of the filter
		///</summary>
		public override object Clone()
		{
			return new CmdStringFilterInfo1_ZOS(this);
		}

		///<summary>
		///Returns should trigger be filtered
		///</summary>
		///<param name="trl">Trigger to filter
		///<returns>Should trigger satisfy filter
		public override bool IncludeTrl(ITrl trl)
		{
			// Always returns false, whatever trl is passed.
			return false;
		}

		/// <summary>
		/// Chooses which properties the grid shows. Values is hidden for Default and All because
		/// ToString and GetSql ignore values for them. Any other property name is left to the base
		/// class.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				case "CriteriaType":
					return true;
				case "Values":
					if (criteriaType == CmdStringCriteriaType1_ZOS.Default
					    || criteriaType == CmdStringCriteriaType1_ZOS.All)
					{
						return false;
					}
					return true;
			}
			return base.PropertyFilter(oProp);
		}

		public CmdStringFilterInfo1_ZOS(CmdStringCriteriaType1_ZOS criteriaType)
		{
			this.criteriaType = criteriaType;
		}

		public CmdStringFilterInfo1_ZOS() : this(CmdStringCriteriaType1_ZOS.Default)
		{ }

		/// <summary>
		/// Copy constructor used by Clone. The values array is cloned, so replacing an element in
		/// the copy's array leaves the original untouched.
		/// </summary>
		public CmdStringFilterInfo1_ZOS(CmdStringFilterInfo1_ZOS copy) : this(copy.criteriaType)
		{
			this.values = copy.values == null ? null : (string[])copy.values.Clone();
		}

		/// <summary>
		/// Deserialization constructor paired with GetObjectData. It sets no field itself and
		/// leaves restoring the state to ModuleSettings.CustomDeserializer.
		/// </summary>
		public CmdStringFilterInfo1_ZOS(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public override string ToString()
		{
			if (criteriaType == CmdStringCriteriaType1_ZOS.Default)
				return string.Empty;
			if (criteriaType == CmdStringCriteriaType1_ZOS.All)
				return "*";
			
			StringBuilder str = new StringBuilder();
			if (values != null)
			{
				foreach (var val in values)
				{
					// The separator goes before every value except the first, giving "A, B" with
					// no trailing comma.
					if (str.Length > 0)
						str.Append(", ");
					str.Append(val.ToUpper());

					// StartWith marks each value with a trailing '*', which FromString strips off
					// again.
					if (criteriaType == CmdStringCriteriaType1_ZOS.StartWith)
						str.Append("*");
				}
			}
			return str.ToString();
		}

		public override bool CanFromString
		{
			get { return true; }
		}

		public override void FromString(string str)
		{
			// For Default and All the text is ignored and Values is left unchanged.
			if (criteriaType != CmdStringCriteriaType1_ZOS.Equals && criteriaType != CmdStringCriteriaType1_ZOS.StartWith)
				return;

			// Example: StartWith with " ab* , c" yields {"ab", "c"}. Each item is trimmed first,
			// and then only one trailing '*' is removed.
			var strs = str.Split(new[] { ',' });
			for (int i = 0; i < strs.Length; i++)
			{
				strs[i] = strs[i].Trim();
				if (strs[i].EndsWith("*") && criteriaType == CmdStringCriteriaType1_ZOS.StartWith)
					strs[i] = strs[i].Substring(0, strs[i].Length - 1);
			}

			// Empty or whitespace-only input splits into a single empty item, so Values becomes
			// null rather than {""}. Empty items inside longer input, as in "a,,b", are kept.
			if (strs.Length == 1 && strs[0].Length == 0)
				Values = null;
			else
				Values = strs;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			var cmdObj = obj as CmdStringFilterInfo1_ZOS;
			if (cmdObj == null)
			{
				return false;
			}

			// The criteria must match first. For Default and All the values play no part, so two
			// such filters are equal whatever their arrays hold.
			if (cmdObj.criteriaType != criteriaType)
				return false;
			if (criteriaType == CmdStringCriteriaType1_ZOS.Default || criteriaType == CmdStringCriteriaType1_ZOS.All)
				return true;

			if ((this.values == null) && (cmdObj.values == null))
			{
				return true;
			}
			if ((this.values == null) || (cmdObj.values == null))
			{
				return false;
			}
			if (this.values.Length != cmdObj.values.Length)
			{
				return false;
			}
			// Values are compared in order with case-sensitive string equality, so {"a"} and {"A"}
			// are unequal even though both render as "A".
			for (int i = 0; i < this.values.Length; i++)
			{
				if (this.values[i] != cmdObj.values[i])
					return false;
			}

			return true;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Pairs with the SerializationInfo constructor; both hand the work to ModuleSettings.
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}

	/// <summary>
	/// Command String filter information.
	/// </summary>
	[Serializable]
	public sealed class CmdStringFilterInfo2_ZOS : FilterInfo
	{
		/// <summary>
		/// This criteria type has no All case. Every criteria except Default is rendered from
		/// values.
		/// </summary>
		private CmdStringCriteriaType2_ZOS criteriaType;
		private string[] values;

		#region Properties

		///<summary>
		///Possible value for the filter must exist.  This is for some cases that need more than one criteria value, e.g. between
		///</summary>
		/// <value>The filter criteria String value.</value>
		[GlobalizedCategory(" Value")]
		[GlobalizedName("Values")]
		[PropertyOrder(1)]
		[PropertyChange(true)]
		public string[] Values
		{
			get { return values; }
			set { this.values = value; }
		}

		///<summary>
		///This can be one of the basic criteria
		///</summary>
		/// <value>The filter criteria String criteria value.</value>
		[GlobalizedCategory(" Value")]
		[GlobalizedName("Criteria Condition")]
		[PropertyOrder(2)]
		[PropertyChange(true)]
		public CmdStringCriteriaType2_ZOS CriteriaType
		{
			get { return criteriaType; }
			set
			{
				if (criteriaType != value)
				{
					criteriaType = value;
				}
			}
		}
		#endregion

		///<summary>
		///Returns string that defines the filter, without the property name
		///</summary>
		public override string GetSql()
		{
			if (criteriaType == CmdStringCriteriaType2_ZOS.Default)
				return string.Empty;
			// With no values this yields "()", because ToString returns an empty string. Example:
			// Equals with {"x"} gives "(X)".
			return "(" + ToString() + ")";
		}

		[Browsable(false)]
		public override bool Unfiltered
		{
			get
			{
				if (criteriaType == CmdStringCriteriaType2_ZOS.Default)
					return true;
				// Any criteria other than Default counts as filtered only when at least one value
				// exists.
				return Values == null || Values.Length == 0;
			}
		}

		///<summary>
		///Returns copy of the filter
		///</summary>
		public override object Clone()
		{
			return new CmdStringFilterInfo2_ZOS(this);
		}

		///<summary>
		///Returns should trigger be filtered
		///</summary>
		///<param name="trl">Trigger to filter
		///<returns>Should trigger satisfy filter
		public override bool IncludeTrl(ITrl trl)
		{
			// Always returns false, whatever trl is passed.
			return false;
		}

		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				case "CriteriaType":
					return true;
				case "Values":
					// Only Default hides Values here, because it is the only criteria whose
					// rendering skips them.
					if (this.criteriaType == CmdStringCriteriaType2_ZOS.Default)
					{
						return false;
					}
					return true;
			}
			return base.PropertyFilter(oProp);
		}

		public CmdStringFilterInfo2_ZOS(CmdStringCriteriaType2_ZOS criteriaType)
		{
			this.criteriaType = criteriaType;
		}

		public CmdStringFilterInfo2_ZOS() : this(CmdStringCriteriaType2_ZOS.Default)
		{ }

		public CmdStringFilterInfo2_ZOS(CmdStringFilterInfo2_ZOS copy) : this(copy.criteriaType)
		{
			// The values array is cloned, so the copy made by Clone can be edited without changing
			// this filter's array.
			this.values = copy.values == null ? null : (string[])copy.values.Clone();
		}

		public CmdStringFilterInfo2_ZOS(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public override string ToString()
		{
			if (criteriaType == CmdStringCriteriaType2_ZOS.Default)
				return string.Empty;

			StringBuilder str = new StringBuilder();
			if (values != null)
			{
				foreach (var val in values)
				{
					if (str.Length > 0)
						str.Append(", ");
					str.Append(val.ToUpper());

					// As in the first class, StartWith appends '*' to each value, and FromString
					// strips it off again.
					if (criteriaType == CmdStringCriteriaType2_ZOS.StartWith)
						str.Append("*");
				}
			}
			return str.ToString();
		}

		public override bool CanFromString
		{
			get { return true; }
		}

		public override void FromString(string str)
		{
			// Text is parsed only for Equals and StartWith; for other criteria Values keeps its
			// current contents.
			if (criteriaType != CmdStringCriteriaType2_ZOS.Equals && criteriaType != CmdStringCriteriaType2_ZOS.StartWith)
				return;

			var strs = str.Split(new[] { ',' });
			for (int i = 0; i < strs.Length; i++)
			{
				strs[i] = strs[i].Trim();
				if (strs[i].EndsWith("*") && criteriaType == CmdStringCriteriaType2_ZOS.StartWith)
					strs[i] = strs[i].Substring(0, strs[i].Length - 1);
			}

			// A blank input clears Values to null instead of storing a single empty string.
			if (strs.Length == 1 && strs[0].Length == 0)
				Values = null;
			else
				Values = strs;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			var cmdObj = obj as CmdStringFilterInfo2_ZOS;
			if (cmdObj == null)
			{
				return false;
			}

			if (cmdObj.criteriaType != criteriaType)
				return false;
			// Only Default makes the values irrelevant to equality here.
			if (criteriaType == CmdStringCriteriaType2_ZOS.Default)
				return true;

			if ((this.values == null) && (cmdObj.values == null))
			{
				return true;
			}
			if ((this.values == null) || (cmdObj.values == null))
			{
				return false;
			}
			if (this.values.Length != cmdObj.values.Length)
			{
				return false;
			}
			for (int i = 0; i < this.values.Length; i++)
			{
				// Case-sensitive comparison in order: the same values in a different order make
				// the filters unequal.
				if (this.values[i] != cmdObj.values[i])
					return false;
			}

			return true;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}

	/// <summary>
	/// Command String filtere information.
	/// </summary>
	[Serializable]
	public sealed class CmdStringFilterInfo3_ZOS : FilterInfo
	{
		/// <summary>
		/// Values are rendered without any '*' suffix, since ToString here has no StartWith
		/// handling.
		/// </summary>
		private CmdStringCriteriaType3_ZOS criteriaType;
		private string[] values;

		#region Properties

		///<summary>
		///Possible value for the filter must exist.  This is for some cases that need more than one criteria value, e.g. between
		///</summary>
		/// <value>The filter criteria String value.</value>
		[GlobalizedCategory(" Value")]
		[GlobalizedName("Values")]
		[PropertyOrder(1)]
		[PropertyChange(true)]
		public string[] Values
		{
			get { return values; }
			set { this.values = value; }
		}

		///<summary>
		///This can be one of the basic criteria
		///</summary>
		/// <value>The filter criteria String criteria type.</value>
		[GlobalizedCategory(" Value")]
		[GlobalizedName("Criteria Condition")]
		[PropertyOrder(2)]
		[PropertyChange(true)]
		public CmdStringCriteriaType3_ZOS CriteriaType
		{
			get { return criteriaType; }
			set
			{
				if (criteriaType != value)
				{
					criteriaType = value;
				}
			}
		}
		#endregion

		///<summary>
		///Returns string that defines the filter, without the property name
		///</summary>
		public override string GetSql()
		{
			// Example: Equals with {"ab","c"} gives "(AB, C)"; All gives "(*)" and ignores the
			// values.
			if (criteriaType == CmdStringCriteriaType3_ZOS.Default)
				return string.Empty;
			else if (criteriaType == CmdStringCriteriaType3_ZOS.All)
				return "(*)";
			else
				return "(" + ToString() + ")";
		}

		[Browsable(false)]
		public override bool Unfiltered
		{
			get
			{
				if (criteriaType == CmdStringCriteriaType3_ZOS.Default)
					return true;
				if (criteriaType == CmdStringCriteriaType3_ZOS.All)
					return false;
				// Apart from Default and All, the filter applies only when Values holds at least
				// one item.
				return Values == null || Values.Length == 0;
			}
		}

		///<summary>
		///Returns copy of the filter
		///</summary>
		public override object Clone()
		{
			return new CmdStringFilterInfo3_ZOS(this);
		}

		///<summary>
		///Returns should trigger be filtered
		///</summary>
		///<param name="trl">Trigger to filter
		///<returns>Should trigger satisfy filter
		public override bool IncludeTrl(ITrl trl)
		{
			// Always returns false, whatever trl is passed.
			return false;
		}

		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				case "CriteriaType":
					return true;
				case "Values":
					// Values is hidden for Default and All, matching what ToString ignores.
					if (criteriaType == CmdStringCriteriaType3_ZOS.Default
					    || criteriaType == CmdStringCriteriaType3_ZOS.All)
					{
						return false;
					}
					return true;
			}
			return base.PropertyFilter(oProp);
		}

		public CmdStringFilterInfo3_ZOS(CmdStringCriteriaType3_ZOS criteriaType)
		{
			this.criteriaType = criteriaType;
		}

		public CmdStringFilterInfo3_ZOS() : this(CmdStringCriteriaType3_ZOS.Default)
		{ }

		public CmdStringFilterInfo3_ZOS(CmdStringFilterInfo3_ZOS copy) : this(copy.criteriaType)
		{
			this.values = copy.values == null ? null : (string[])copy.values.Clone();
		}

		public CmdStringFilterInfo3_ZOS(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public override string ToString()
		{
			if (criteriaType == CmdStringCriteriaType3_ZOS.Default)
				return string.Empty;
			if (criteriaType == CmdStringCriteriaType3_ZOS.All)
				return "*";
			
			StringBuilder str = new StringBuilder();
			if (values != null)
			{
				foreach (var val in values)
				{
					if (str.Length > 0)
						str.Append(", ");
					// Each value is only upper-cased and joined with ", "; no wildcard is added.
					str.Append(val.ToUpper());
				}
			}
			return str.ToString();
		}

		public override bool CanFromString
		{
			get { return true; }
		}

		public override void FromString(string str)
		{
			// Only Equals accepts parsed text. Items are trimmed, but a trailing '*' stays as
			// literal text.
			if (criteriaType != CmdStringCriteriaType3_ZOS.Equals)
				return;

			var strs = str.Split(new[] { ',' });
			for (int i = 0; i < strs.Length; i++)
			{
				strs[i] = strs[i].Trim();
			}

			// Blank input clears Values to null; otherwise the trimmed items are stored in input
			// order.
			if (strs.Length == 1 && strs[0].Length == 0)
				Values = null;
			else
				Values = strs;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			var cmdObj = obj as CmdStringFilterInfo3_ZOS;
			if (cmdObj == null)
			{
				return false;
			}

			if (cmdObj.criteriaType != criteriaType)
				return false;
			// For Default and All the values are ignored, so matching criteria alone makes the
			// filters equal.
			if (criteriaType == CmdStringCriteriaType3_ZOS.Default || criteriaType == CmdStringCriteriaType3_ZOS.All)
				return true;

			if ((this.values == null) && (cmdObj.values == null))
			{
				return true;
			}
			if ((this.values == null) || (cmdObj.values == null))
			{
				return false;
			}
			if (this.values.Length != cmdObj.values.Length)
			{
				return false;
			}
			for (int i = 0; i < this.values.Length; i++)
			{
				// Case-sensitive comparison in order, so {"a"} and {"A"} are unequal although both
				// render as "A".
				if (this.values[i] != cmdObj.values[i])
					return false;
			}

			return true;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Pairs with the SerializationInfo constructor above; both hand the work to
			// ModuleSettings.
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}

}
