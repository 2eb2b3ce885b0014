/*
 * Names four widget pages: empty, none invalid, per-schema summary, and list.
 */
using System.Collections.Generic;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
  public enum InvalidObjectsWidgetPages
  {
    Empty,
    NoInvalid,
    SchemaSummary,
    List
  }
}
