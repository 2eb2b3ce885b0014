using System;
using System.Windows.Forms;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle
{
	/// <summary>
	/// Popup editor of an Oracle TIMESTAMP cell: date and time, fractional seconds and, for the
	/// WITH TIME ZONE types, the zone. OK marks the popup as closed on purpose, so its value is taken.
	/// </summary>
	public sealed class OracleTimeStampEditControl : UserControl
	{
		private readonly DateTimePicker datePicker = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss", Dock = DockStyle.Top };
		private readonly NumericUpDown nanoseconds = new NumericUpDown { Minimum = 0, Maximum = 999999999, Dock = DockStyle.Top };
		private readonly TextBox timeZone = new TextBox { Dock = DockStyle.Top };
		private readonly Button okButton = new Button { Text = "OK", Dock = DockStyle.Bottom };
		private readonly OracleDbType dbType;

		public OracleTimeStampEditControl(string dataType)
		{
			string type = (dataType ?? string.Empty).ToUpperInvariant();
			dbType = type.Contains("LOCAL TIME ZONE") ? OracleDbType.TimeStampLTZ : type.Contains("TIME ZONE") ? OracleDbType.TimeStampTZ : OracleDbType.TimeStamp;
			timeZone.Visible = dbType == OracleDbType.TimeStampTZ;
			Controls.Add(okButton);
			Controls.Add(timeZone);
			Controls.Add(nanoseconds);
			Controls.Add(datePicker);
			Height = 110;
			Width = 220;
			okButton.Click += (s, e) =>
			{
				IntentionallyClosed = true;
				Form popup = FindForm();
				if (popup != null && popup != Form.ActiveForm) popup.Close();
			};
		}

		/// <summary>True once the user closed the popup with OK.</summary>
		public bool IntentionallyClosed { get; private set; }

		/// <summary>The timestamp shown; setting it starts a new edit.</summary>
		public OracleTimeStamp EditValue
		{
			get
			{
				DateTime d = datePicker.Value;
				return new OracleTimeStamp(d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second, (int)nanoseconds.Value,
					dbType == OracleDbType.TimeStampTZ ? timeZone.Text : null, dbType);
			}
			set
			{
				IntentionallyClosed = false;
				if (value.IsNull) return;
				datePicker.Value = value.Value;
				nanoseconds.Value = value.Nanosecond;
				timeZone.Text = value.TimeZone;
			}
		}
	}
}
