using System;
using System.Windows.Forms;

namespace Quest.Toad.DimensionalBrowser
{


    /// <summary>
    /// The enumeration that represents whether the cursor on the left border or top border of the Formula edit box or none of them !!
    /// </summary>
    public enum DragType
    {
        /// <summary>
        /// Members run top, bottom, right, left, then the four corners, then body, so their
        /// underlying values are 0 to 8 in that order; persisted or compared numbers depend on this
        /// order.
        /// </summary>
        top,
        bottom,
        right,
        left,
        SW,
        SE,
        NW,
        NE,
        /// <summary>
        /// body covers a point inside the box, not on any edge or corner.
        /// </summary>
        body
    }

    /// <summary>
    /// A delegate that fires when a log event message occurs
    /// </summary>
    public delegate void LogEvent(string Msg);

    /// <summary>
    /// Represents the delegate that is used to handle the MouseDown or MouseMove or MouseUp or MouseWheel events.
    /// </summary>
    /// <param name="e">The event arguments</param>
    public delegate void MouseEvent(MouseEventArgs e);

    /// <summary>
    /// Represents the delegate that is used to handle the MouseLeave event.
    /// </summary>
    /// <param name="e">the event arguments</param>
    public delegate void MouseLeaveEvent(EventArgs e);

    /// <summary>
    /// Represents a method that will handle changes in value
    /// </summary>
    /// <param name="sender">The control that send the event</param>
    /// <param name="e">The event arguments</param>
    public delegate void EditvalueChanged(object sender, EventArgs e);

    /// <summary>
    /// Represents the delegate that is used to handle the KeyPress events.
    /// </summary>
    /// <param name="sender">The control that send the event</param>
    /// <param name="e">the event arguments</param>
    public delegate void KeyChange(object sender, KeyPressEventArgs e);


    /// <summary>
    /// Represents a delegate that is used to handle the Button click events.
    /// </summary>
    /// <param name="sender">The control that send the event</param>
    /// <param name="e">The event arguments</param>
    public delegate void ButtonclickEvent(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e);


    /// <summary>
    /// Represents a delegate that is used to handle the Expression Editor response (Apply or Cancel)
    /// </summary>
    /// <param name="expression">The valid expression that should only be stored if "isApplied" is true</param>
    /// <param name="isApplied">If true the "expression" parameter is valid, if false the user may have cancelled an attempt to enter a new expression.</param>
    public delegate void ExpDone(string expression, bool isApplied);

    /// <summary>
    /// Delegate that is used to handle the Total Calculation results
    /// </summary>
    public delegate void CalcDone(Quest.Analytics.Model.FactColumn calcColumn);

    /// <summary>
    /// Represents a delegate that is used to handle the EV button clikced event.
    /// </summary>
    /// <param name="sender">The control that send the event</param>
    public delegate void EVOnFieldButtonClick(object sender);

    /// <summary>
    /// Represents a delegate taht is used to handle the EV IsValidRule check event.
    /// </summary>
    /// <param name="sender">The control that send the event</param>
    /// <param name="dataEntryCheck">if dataEntryCheck is true we can warn the user, otherwise just return false</param>
    /// <returns>True if valid, otherwise false</returns>
    public delegate bool EVOnIsValidRule(object sender, bool dataEntryCheck);

    /// <summary>
    /// Represents a delegate that is used to handle the EV Field control changed event.
    /// </summary>
    /// <param name="sender">The control that send the event</param>
    /// <param name="newValue">The valur for the column control - the name, as that is the valuemember of the control</param>
    public delegate void EVOnFieldChanged(object sender, string newValue);

    /// <summary>
    /// Represents a delegate that is used to handle the EV Hover status changed event.
    /// </summary>
    /// <param name="sender">The control that send the event</param>
    /// <param name="newValue">The new hover status</param>
    public delegate void EVOnHoverChange(object sender, bool newValue);

    /// <summary>
    /// Represents a delegate that is used to handle the EV Selected Field changed event.
    /// </summary>
    /// <param name="sender">The control that send the event</param>
    /// <param name="newValue">The new valur for the column control - the name, as that is the valuemember of the control</param>
    public delegate void EVOnSelectedChange(object sender, bool newValue);

    /// <summary>
    /// Represents a delegate that is used to handle the invoke of the PopulateFormulaCtrl function.
    /// </summary>
    public delegate void PopulateFormulaCtrlInvoke();

    /// <summary>
    /// Represents a delegate that is used to return a set of filter values based on supplied numeric/date range.
    /// </summary>
    /// <param name="sender">The control that sends the request</param>
    /// <param name="rule">The range of numeric/date values to use.</param>
    /// <returns>A string representation of the filter values.</returns>
    public delegate string EVGetColumnValues(object sender, Quest.Analytics.Model.NumericDateGroup rule);

    /// <summary>
    /// The kinds of items that can be offered in the expression editor
    /// </summary>
    internal enum Options
    {
        /// <summary>
        /// None is the default value 0, so an uninitialised Options field reads as None.
        /// </summary>
        None,
        Functions,
        Operators,
        Fields,
        Constants,
        SavedExpressions,
        AggregateFunctions,
        /// <summary>
        /// Members are numbered in declaration order, so inserting one earlier shifts the values of
        /// all that follow.
        /// </summary>
        Datasets
    }

}
