// The plug-in's files import these namespaces without using a type of them; each marker makes its namespace exist.
namespace Quest.Toad.DB2.AdditionalFunctionality
{
    /// <summary>
    /// An empty static class cannot be created, inherited, or used as a variable or type argument,
    /// so nothing can come to depend on it. Declaring it is what brings
    /// Quest.Toad.DB2.AdditionalFunctionality into being, and being internal keeps it out of the
    /// assembly's public types.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Admin
{
    /// <summary>
    /// If a marker is deleted, every using directive for its namespace stops compiling with "type
    /// or namespace not found". That holds unless some other type in the compilation is declared in
    /// that namespace.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Autonomous
{
    /// <summary>
    /// All the markers share the name NamespaceMarker without clashing, because each name is
    /// qualified by its own namespace. Declaring a second type called NamespaceMarker in one of
    /// these namespaces in this assembly would be a duplicate definition.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Bindings.Common
{
    /// <summary>
    /// A dotted namespace also declares each of its prefixes, so this marker makes
    /// Quest.Toad.DB2.Bindings exist as well. The other Bindings markers do the same, which is
    /// allowed because a namespace may be declared any number of times.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Bindings.DB2102_c
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Bindings.DB2105_c
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Bindings.DB2117_c
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Bindings.DB2117_z
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.CNS
{
    /// <summary>
    /// The markers are listed in ordinal, case-sensitive order. That is why CNS comes before Cache
    /// and Cch, and why DB.Functions comes before DB2117_c.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Cache
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Cch
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Classic.BrowserModelProvider
{
    /// <summary>
    /// Importing Quest.Toad.DB2.Classic does not bring in the types of
    /// Classic.BrowserModelProvider. Each namespace level needs its own using directive.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.ClientTypes
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Common.Highlighting
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Common.PropGrid
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.CommonControls
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Constraint.Table
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Controls
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Conversion
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Cor.Constraints
{
    /// <summary>
    /// Cor.Constraints, DashboardWidgets.Constraints and Constraint.Table are three unrelated
    /// namespaces. If two of them are imported and both hold a type with the same simple name, an
    /// unqualified use of that name is ambiguous and will not compile.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DB.Functions
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DB.Procedures
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DB2117_c
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DB2117_z
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DB2912_c
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DB2DBModel
{
    /// <summary>
    /// DB2DBModel and DBModel are distinct namespaces despite their similar names. Importing one
    /// gives no access to the other's types.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DB2Database
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DB2Database.DB2Schema
{
    /// <summary>
    /// This nested declaration also declares Quest.Toad.DB2.DB2Database. Removing only the
    /// DB2Database marker above would therefore still leave an import of that namespace compiling.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DB2Database.DB2Schema.SubroutineZOS
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DBDescription
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DBModel
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DBObj
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Dal
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DashboardWidgets.ConnectionsWidget
{
    /// <summary>
    /// Reflection that lists the assembly's types, or the types of one namespace, finds a
    /// NamespaceMarker in each namespace declared here, alongside any real types.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DashboardWidgets.Constraints
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DashboardWidgets.Constraints.Views
{
    /// <summary>
    /// Code inside Constraints.Views sees the types of DashboardWidgets.Constraints and its other
    /// enclosing namespaces without a using directive. Code in the parent namespace does not see
    /// Views' types unless it imports Views.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DashboardWidgets.DataSets
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DashboardWidgets.FullSelectWidget
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DashboardWidgets.MembersWidget
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DashboardWidgets.NonEnforcedConstraintsWidget
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DashboardWidgets.NonEnforcedConstraintsWidgetSummary
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DashboardWidgets.ResourceUsageWidget
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DashboardWidgets.SimpleSelectWidget
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DashboardWidgets.SpaceUsageWidget
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Dlgs
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doc
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.BufferPool
{
    /// <summary>
    /// Every Doe.* marker also declares Quest.Toad.DB2.Doe, which has no marker of its own in this
    /// list.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.Components
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.Controller
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.DatabaseCommon
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.DatabaseLUW.ReorgCommand
{
    /// <summary>
    /// This marker declares both Quest.Toad.DB2.Doe.DatabaseLUW and its ReorgCommand child, so
    /// either level can be imported.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.DbQueries
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.Dialogs
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.DistinctType
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.DoeCommon.GenericControls
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.Function.Reports
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.FunctionZOS
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.IndexZOS
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.Module
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.Schema
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.SchemaObject
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.Storage.Path
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.Subroutine
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.SubroutineCommon
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.SynEdit
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.SynEdit.Completion
{
    /// <summary>
    /// This nested declaration also declares Doe.SynEdit, which has its own marker just above.
    /// Either of the two can be removed alone without breaking an import of the other.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.Tablespace.AutoStorage
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.Tablespace.DMS
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.TemplateColumnDiffViewer
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.UIElements
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.WorkAreaSupportExtentions.RenameSchema
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Doe.ZOSTable
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.DoeWrappers
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Dov.DBPartitionGroups
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Dov.ScriptHelper
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Editor.Viewing.Dialogs
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Exceptions
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.General
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Grids.DbObjectExplorer
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Gui
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Gui.ComponentTypeInfoDialogs
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Gui.DatabaseObject
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Gui.Resources
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Gui.Trl.Tasks
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Hover.Doe.DatabaseLUW
{
    /// <summary>
    /// This declares Quest.Toad.DB2.Hover.Doe, a namespace separate from Quest.Toad.DB2.Doe. Inside
    /// Quest.Toad.DB2.Hover code, a bare Doe resolves to Hover.Doe first, because the nearest
    /// enclosing namespace is searched before outer ones.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.ImpactedControl
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Interface
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Lib
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Main.Debugger
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Map
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Metadata
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Model
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Navigator
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.ObjectActions
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.ObjectActions.Schema.Preserve
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Objects
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.OptionControllers
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Overview
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Parse
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.ParseWrapper
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Parsing
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.PlSqlParser.Parser
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.PlSqlParser.SyntaxTree
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.PlSqlParser.SyntaxTree.Statements
{
    /// <summary>
    /// SyntaxTree.Statements also declares PlSqlParser.SyntaxTree, which has its own marker above,
    /// and PlSqlParser, which has none.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Printing
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Proc
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Property
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Providers
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Rewrite
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Run
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.SchemaWizard
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.ScriptQueries
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Scripters
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Sec
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Shared
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Shortcuts
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Source
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Source.Utilities
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions.ST
{
    /// <summary>
    /// The SpaceAdmin.* markers also declare Quest.Toad.DB2.SpaceAdmin. The CaptureSpace classes
    /// further down are declared in that namespace too, so it does not rely on these markers.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.SpaceAdmin.LogSpaceUsage
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.SpaceAdmin.Reorg
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.SpaceAdmin.Runstats
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.SpaceManager
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.SyntaxParsing
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.TabPages.OTCMonitor.SlowStatements
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Tcl.TablespaceZOS
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.ToadUtilities
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Alter
{
    /// <summary>
    /// Every Trl.* marker also declares Quest.Toad.DB2.Trl, which the Columns class further down
    /// declares as well.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Archive
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Base
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.BuiltInType
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Command
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Create
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.DB2v75
{
    /// <summary>
    /// To the compiler, a namespace segment with digits in it is only a name. The markers carry no
    /// logic of their own.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Databases
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Domain
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.InstanceObject
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Jar
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.LUW
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.LogicalModel
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.MasterDetail
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Metadata
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.NodeGroup
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.ObjectHelper
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.PL.Content
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.PLType
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Partition
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.PartitionTableSpace
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.QualifiedName
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Run
{
    /// <summary>
    /// Both Trl.Run and Quest.Toad.DB2.Run are declared here. Inside Quest.Toad.DB2.Trl code, the
    /// bare name Run means Trl.Run.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.ScriptHistory
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Security.Authorizations
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Statistics
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Subroutine.SubroutineProcedure
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.TableGeneral
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.TableSpace
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Tableset.Index
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.UDF
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.VersionHistory
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Views
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.Wrapper
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Trl.ZOS
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.UDF
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Utilities.DB2Specific
{
    /// <summary>
    /// Utilities.Interface and Quest.Toad.DB2.Interface are both declared here. Inside
    /// Quest.Toad.DB2.Utilities code, the bare name Interface resolves to Utilities.Interface
    /// before the outer one.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Utilities.Interface
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Utilities.Rebind
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Utilities.TableSpace
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Utilities.Templates.Dialog
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Utilities.Tuning
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Utilities.WlmSchedule
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Version95
{
    /// <summary>
    /// The markers have no fields and no static constructor, so no type initializer ever runs for
    /// them.
    /// </summary>
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.VersionControl
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.WarehouseSql
{
    internal static class NamespaceMarker { }
}
namespace Quest.Toad.DB2.Wizards.PartitioningWizard
{
    internal static class NamespaceMarker { }
}
