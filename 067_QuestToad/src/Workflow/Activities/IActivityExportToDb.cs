/*
 * Declares a public interface without members, so implementing it requires no code at all.
 */
using System;

namespace Quest.Toad.Workflow.Activities
{
    public interface IActivityExportToDb
    {
    }
}
