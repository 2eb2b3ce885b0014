/*
 * Row sampling choices (none, random or systematic), with None at 0 as the default.
 */
using System;

namespace Quest.Analytics.Model.Enums
{
    public enum SampleType
    {
        None,
        Random,
        Systematic
    }
}
