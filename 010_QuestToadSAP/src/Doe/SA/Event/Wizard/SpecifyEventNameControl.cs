/*
 * Wizard page that collects the event name and raises EventNameChanged each time the text editor's
 * value changes, so listeners can react while the user types.
 */
using System;
using Quest.Toad.SAP.Doe.Base.Controls;

namespace Quest.Toad.SAP.Doe.SA.Event.Wizard {
		public partial class SpecifyEventNameControl : BaseWizardPageInnerControl {
				public static readonly string UntitledEventName = "Untitled";
				public delegate void EventNameChangedEventHandler(object sender, EventArgs e);
				public event EventNameChangedEventHandler EventNameChanged;
				public SpecifyEventNameControl() {
						InitializeComponent();
				}
				/// <summary>
				/// Null or empty text is read and written as UntitledEventName, so callers never
				/// get an empty name.
				/// </summary>
				public string EventName {
						get {
							if (string.IsNullOrEmpty(teEventName.Text)) {
									return UntitledEventName;
							}
							return teEventName.Text;
						}
						set {
							if (string.IsNullOrEmpty(value)) {
									teEventName.Text = UntitledEventName;
							}
							else {
									teEventName.Text= value; 
							}
						}
				}

				/// <summary>
				/// Forwards the editor as sender, so handlers receive the text editor rather than
				/// this control.
				/// </summary>
				private void teEventName_EditValueChanged(object sender, EventArgs e) {
						if (EventNameChanged!=null) {
								EventNameChanged(sender, e);
						}
				}
		}
}
