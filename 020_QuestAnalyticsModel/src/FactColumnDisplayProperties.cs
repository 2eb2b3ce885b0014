/*
 * Holds the number display settings for a fact column, which are saved to and loaded from XML,
 * along with event-argument types that carry a column or a data-value notification. GetXml writes
 * the settings as attributes of a DisplayProperties element, and Load reads the same attribute
 * names back, so what one writes the other reads. Clone gives an independent copy because every
 * field is a value type or an immutable string.
 */
namespace Quest.Analytics.Model
{
	using System;
	using System.Xml;
	using Quest.Analytics.Utils;

	public class FactColumnEventArgs : EventArgs
	{
		public FactColumn Column
		{
			get;
			set;
		}
	}

	public class FactColumnUpdateEventArgs : FactColumnEventArgs
	{

	}

	/// <summary>
	/// Carries a changed value together with its column name, row id, notification code and
	/// transpose count, all as plain public fields.
	/// </summary>
	public class FactColumnDataValueEventArgs : EventArgs
	{
		public object value;
		public int notification;
		public string columnName;
		public int rowID;
		public int transposeCount;
	}

	public partial class FactColumnDisplayProperties : IComponentXML, ICloneable
	{
		public string FormatString = string.Empty;
		/// <summary>
		/// Load keeps this default of 2 when the Precision attribute is absent.
		/// </summary>
		public int Precision = 2;
		public bool UseCommaSeparator;
		public string DecimalCharacter = string.Empty;
		public bool ApplyFormatting;
		public bool UseAbbreviate;
		public string CurrencyPrefix = string.Empty;
		public string CurrencySuffix = string.Empty;

		public virtual XmlElement GetXml(XmlDocument xDoc)
		{
			XmlElement xmlEleComponent;

			xmlEleComponent = xDoc.CreateElement("DisplayProperties");

			xmlEleComponent.SetAttribute("FormatString", this.FormatString);
			xmlEleComponent.SetAttribute("Precision", this.Precision.ToString());
			xmlEleComponent.SetAttribute("UseCommaSeparator", this.UseCommaSeparator.ToString());
			// An empty DecimalCharacter is not written, so a later Load leaves the reader's
			// current value in place. Every other attribute is always written.
			if (!string.IsNullOrEmpty(this.DecimalCharacter))
				xmlEleComponent.SetAttribute("DecimalCharacter", this.DecimalCharacter);
			xmlEleComponent.SetAttribute("ApplyFormatting", this.ApplyFormatting.ToString());
			xmlEleComponent.SetAttribute("UseAbbreviate", this.UseAbbreviate.ToString());
			xmlEleComponent.SetAttribute("CurrencyPrefix", this.CurrencyPrefix);
			xmlEleComponent.SetAttribute("CurrencySuffix", this.CurrencySuffix);
			return xmlEleComponent;
		}

		/// <summary>
		/// Each attribute is applied only when present, so a partial element updates only those
		/// fields and a null element changes nothing.
		/// </summary>
		public virtual void Load(XmlElement objXmlEleComponent)
		{
			if (objXmlEleComponent != null)
			{
				if (objXmlEleComponent.Attributes["FormatString"] != null)
				{
					this.FormatString = objXmlEleComponent.Attributes["FormatString"].Value;
				}

				if (objXmlEleComponent.Attributes["Precision"] != null)
				{
					// Convert.ToInt32 and bool.Parse throw a FormatException on text they cannot
					// read, such as "2.5" or "yes". The "True"/"False" text that GetXml writes
					// parses back.
					this.Precision = Convert.ToInt32(objXmlEleComponent.Attributes["Precision"].Value);
				}

				if (objXmlEleComponent.Attributes["UseCommaSeparator"] != null)
				{
					this.UseCommaSeparator = bool.Parse(objXmlEleComponent.Attributes["UseCommaSeparator"].Value);
				}

				if (objXmlEleComponent.Attributes["DecimalCharacter"] != null)
				{
					this.DecimalCharacter = objXmlEleComponent.Attributes["DecimalCharacter"].Value;
				}

				if (objXmlEleComponent.Attributes["ApplyFormatting"] != null)
				{
					this.ApplyFormatting = bool.Parse(objXmlEleComponent.Attributes["ApplyFormatting"].Value);
				}

				if (objXmlEleComponent.Attributes["UseAbbreviate"] != null)
				{
					this.UseAbbreviate = Convert.ToBoolean(objXmlEleComponent.Attributes["UseAbbreviate"].Value);
				}

				if (objXmlEleComponent.Attributes["CurrencyPrefix"] != null)
				{
					this.CurrencyPrefix = objXmlEleComponent.Attributes["CurrencyPrefix"].Value;
				}

				if (objXmlEleComponent.Attributes["CurrencySuffix"] != null)
				{
					this.CurrencySuffix = objXmlEleComponent.Attributes["CurrencySuffix"].Value;
				}
			}
		}

		#region ICloneable Interface


		public virtual object Clone()
		{
			return (FactColumnDisplayProperties)this.MemberwiseClone();
		}


		#endregion
	}
}
