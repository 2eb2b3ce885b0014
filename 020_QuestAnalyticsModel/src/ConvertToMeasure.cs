/*
 * Declares the handler signature for domain-column edit notifications, carrying
 * DomainColumnEventArgs.
 */
using System;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public delegate void DomainColumnEditedDelegate(Object sender, DomainColumnEventArgs args);
}
