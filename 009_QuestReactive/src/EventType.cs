/*
 * Lists the kinds of event an application reports, from application start to application stop.
 */
using System;

namespace Quest.Reactive
{
    public enum EventType
    {
        AppStart,
        Feature,
        Config,
        SystemProfile,
        TargetSystemProfile,
        Performance,
        License,
        Exception,
        AppStop
    }
}
