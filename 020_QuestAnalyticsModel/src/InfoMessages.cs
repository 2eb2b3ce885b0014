/*
 * Delegate signatures for status text changes and for data-step notifications, three of which take
 * a sender and DataStepEventArgs.
 */
using System;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public delegate void StatusChangedEvent(string status);
    public delegate void DataStepModifiedDelegate(Object sender, DataStepEventArgs args);
    public delegate void DataStepDeletedDelegate(Object sender, DataStepEventArgs args);
    public delegate void DataStepEvent(Object sender, DataStepEventArgs e);
}
