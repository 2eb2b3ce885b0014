/*
 * Names three widget pages: empty, no pending DDL, and list.
 */
using System.Collections.Generic;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
  public enum PendingDDLWidgetPages
  {
    Empty,
    NoPendingDDL,
    List
  }
}
