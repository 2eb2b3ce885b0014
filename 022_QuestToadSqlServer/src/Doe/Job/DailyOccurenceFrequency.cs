using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SqlServer.Doe.Base;
using Quest.Toad.SqlServer.Doe.Utils;

namespace Quest.Toad.SqlServer.Doe.Job
{
	/// <summary>
	/// Interval of repeated runs within a day, such as every 1 hour; edits of Value are reported to
	/// the parent object.
	/// </summary>
	internal sealed class DailyOccurenceFrequency : BaseGlobalizedObject, ICloneable
	{
		/// <summary>
		/// Built on first use; without locking, two threads may each build the list, but both lists
		/// hold the same content.
		/// </summary>
		private static List<String> s_ilstCompareIgnorePropertyNames;
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static IList<String> CompareIgnorePropertyNames
		{
			get
			{
				if ((s_ilstCompareIgnorePropertyNames == null))
				{
					// PropertiesEnabled only controls editing, so it is left out of equality and
					// hashing.
					s_ilstCompareIgnorePropertyNames =
						new List<string>(new string[] { "PropertiesEnabled" });
				}
				return s_ilstCompareIgnorePropertyNames;
			}
		}

		private BaseGlobalizedObject m_parent;
		#region Public properties
		private int value;
		[Browsable(true)]
		[PropertyOrder(10)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Value")]
		public int Value
		{
			get { return value; }
			set
			{
				this.value = value;
				// Only Value notifies the parent; a change of Type is not reported here.
				if (m_parent != null)
					m_parent.OnPropertiesUpdated();
			}
		}

		private EnumDailyOccurenceTimeInterval type;
		[Browsable(true)]
		[PropertyOrder(20)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Interval type")]
		public EnumDailyOccurenceTimeInterval Type
		{
			get { return type; }
			set { this.type = value; }
		}

		bool propertiesEnabled = true;
		/// <summary>
		/// Get or set allowed of properties
		/// </summary>
		[Browsable(false)]
		public bool PropertiesEnabled
		{
			get { return propertiesEnabled; }
			set
			{
				propertiesEnabled = value;
				// Editability depends on this flag, so the update is raised again right after it
				// changes.
				OnPropertiesUpdated(null, EventArgs.Empty);
			}
		}
		#endregion

		protected override void CalculateEditable()
		{
			// Both visible properties become read-only together when PropertiesEnabled is false.
			SetEditable("Value", this.propertiesEnabled);
			SetEditable("Type", this.propertiesEnabled);
			base.CalculateEditable();
		}

		#region Constructors
		/// <summary>
		/// Constructor of class
		/// </summary>
		/// <param name="parent">Parent object</param>
		/// <param name="value">Cost of one unit of time</param>
		/// <param name="type">Time interval type</param>
		public DailyOccurenceFrequency(BaseGlobalizedObject parent, int value, EnumDailyOccurenceTimeInterval type)
		{
			this.value = value;
			this.type = type;
			m_parent = parent;

			DefaultVisible = true;
		}
		#endregion

		/// <summary>
		/// Overiding standart function
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// For example, Value 2 with an hour interval reads "2" followed by the localized
			// interval name.
			return this.value + " " + DoeUtils.GetGlobalizedName(this.type);
		}

		/// <summary>
		/// Custom equals for frequency
		/// </summary>
		/// <param name="oDailyOccurenceFrequency">Object for comparing</param>
		/// <returns>Returned TRUE if equal, false in other case</returns>
		public override bool Equals(object oDailyOccurenceFrequency)
		{
			bool retVal = false;
			DailyOccurenceFrequency dailyOccurenceFrequency = oDailyOccurenceFrequency as DailyOccurenceFrequency;
			retVal = dailyOccurenceFrequency != null;

			if (retVal == true)
			{
				// Two frequencies with the same Value and Type are equal even when one is locked
				// and the other is not.
				retVal = DoeUtils.EqualsByProperties(this, dailyOccurenceFrequency, CompareIgnorePropertyNames);
			}

			return retVal;
		}

		/// <summary>
		/// Function for calc of HashCode
		/// </summary>
		/// <returns>Returning hash code</returns>
		public override int GetHashCode()
		{
			int retVal = DoeUtils.GetHashCodeByProperties(this, CompareIgnorePropertyNames);
			return retVal;
		}

		/// <summary>
		/// Custom equals for daily frequency
		/// </summary>
		/// <param name="dailyOccurenceFrequencySource">Source object for comparing</param>
		/// <param name="dailyOccurenceFrequencyTarget">Target object for comparing</param>
		/// <returns>Returned TRUE if equal, false in other case</returns>
		public static bool operator ==(DailyOccurenceFrequency dailyOccurenceFrequencySource, DailyOccurenceFrequency dailyOccurenceFrequencyTarget)
		{
			// object.Equals handles null on either side before calling the overridden Equals.
			return Object.Equals(dailyOccurenceFrequencySource, dailyOccurenceFrequencyTarget);
		}

		/// <summary>
		/// Custom not equals for daily frequency
		/// </summary>
		/// <param name="dailyOccurenceFrequencySource">Source object for comparing</param>
		/// <param name="dailyOccurenceFrequencyTarget">Target object for comparing</param>
		/// <returns>Returned TRUE if not equals, false in other case</returns>
		public static bool operator !=(DailyOccurenceFrequency dailyOccurenceFrequencySource, DailyOccurenceFrequency dailyOccurenceFrequencyTarget)
		{
			return !(dailyOccurenceFrequencySource == dailyOccurenceFrequencyTarget);
		}


		#region ICloneable Members
		/// <returns>Cloned object</returns>
		public object Clone()
		{
			return this.CloneDeep();
		}
		#endregion
	}
}
