/*
 * Names four widget pages whose members, NoInvalid included, mirror InvalidObjectsWidgetPages in
 * the same order.
 */
using System.Collections.Generic;
using DorleRia.Schema.DB2.DBModel;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
  public enum NonEnforcedConstraintsWidgetPages
  {
    Empty,
    NoInvalid,
    SchemaSummary,
    List
  }
}
