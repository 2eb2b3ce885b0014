/*
 * Declares the plugin's initialization steps. Each InitStep pairs a priority with the static Init
 * method of a SQL helper, an object or object-list TRL type, the exception wrapper or the SQL
 * function implementation. The property builds a new InitSteps each time it is read, so adding a
 * type to the plugin means adding one more entry to the array.
 */
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.Loading;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.Column;
using Quest.Toad.SAPHana.Trl.SAPHana.ColumnView;
using Quest.Toad.SAPHana.Trl.SAPHana.FTIndex;
using Quest.Toad.SAPHana.Trl.SAPHana.Function;
using Quest.Toad.SAPHana.Trl.SAPHana.ForeignKey;
using Quest.Toad.SAPHana.Trl.SAPHana.Index;
using Quest.Toad.SAPHana.Trl.SAPHana.Language;
using Quest.Toad.SAPHana.Trl.SAPHana.Privilege;
using Quest.Toad.SAPHana.Trl.SAPHana.Procedure;
using Quest.Toad.SAPHana.Trl.SAPHana.Role;
using Quest.Toad.SAPHana.Trl.SAPHana.SamlProvider;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.SAPHana.Trl.SAPHana.Sequence;
using Quest.Toad.SAPHana.Trl.SAPHana.Statistic;
using Quest.Toad.SAPHana.Trl.SAPHana.Synonym;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.Trigger;
using Quest.Toad.SAPHana.Trl.SAPHana.User;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.SAPHana.Trl.SAPHana.Granted;

namespace Quest.Toad.SAPHana.Loading
{
	/// <summary>
	/// Unique Initialization to Toad database plugin
	/// </summary>
	internal sealed class SAPHanaInit : IAssemblyInit 
	{
		/// <summary>
		/// See <see cref="IAssemblyInit" /> member documentation
		/// </summary>
		public InitSteps GetInitializationSteps
		{
			// All but two steps use Normal priority: SAPHanaExceptionWrapper is Low and
			// SAPHanaSqlFunctionImplementation is High.
			get
			{
				// The entries pass the Init methods as method groups rather than calling them
				// here. Single-object and list types, such as IndexTrl and IndexListTrl, are
				// registered as separate steps.
				return new InitSteps(new[]
													{
														new InitStep(InitPriority.Normal, InitSql.Init),
														new InitStep(InitPriority.Normal, SchemaListTrl.Init),
														new InitStep(InitPriority.Normal, TableListTrl.Init),
														new InitStep(InitPriority.Normal, TableTrl.Init),
														new InitStep(InitPriority.Normal, ViewListTrl.Init),
														new InitStep(InitPriority.Normal, ProcedureListTrl.Init),
														new InitStep(InitPriority.Normal, TriggerListTrl.Init),
														new InitStep(InitPriority.Normal, IndexTrl.Init),
														new InitStep(InitPriority.Normal, IndexListTrl.Init),
														new InitStep(InitPriority.Normal, FTIndexTrl.Init),
														new InitStep(InitPriority.Normal, FTIndexListTrl.Init),
														new InitStep(InitPriority.Normal, DataTypeListTrl.Init),
														new InitStep(InitPriority.Normal, TableTypeListTrl.Init),
														new InitStep(InitPriority.Normal, ColumnListTrl.Init),
														new InitStep(InitPriority.Normal, ForeignKeyListTrl.Init),
														new InitStep(InitPriority.Normal, FunctionListTrl.Init),
														new InitStep(InitPriority.Normal, FunctionTrl.Init),
														new InitStep(InitPriority.Normal, SequenceListTrl.Init),
														new InitStep(InitPriority.Normal, SynonymListTrl.Init),
														new InitStep(InitPriority.Normal, StatisticListTrl.Init),
														new InitStep(InitPriority.Normal, RoleListTrl.Init),
														new InitStep(InitPriority.Normal, UserListTrl.Init),
														new InitStep(InitPriority.Normal, SamlProviderListTrl.Init),
														new InitStep(InitPriority.Normal, ColumnViewListTrl.Init),
														new InitStep(InitPriority.Normal, GranteeTrlList.Init),
														new InitStep(InitPriority.Normal, GrantedPrivilegeListTrl.Init),
														new InitStep(InitPriority.Normal, PrivilegeListTrl.Init),
														new InitStep(InitPriority.Normal, AnalysisLanguageListTrl.Init),
														new InitStep(InitPriority.Normal, AnalysisLanguageTrl.Init),
														new InitStep(InitPriority.Low, SAPHanaExceptionWrapper.Init),
														new InitStep(InitPriority.High, SAPHanaSqlFunctionImplementation.Init),
													});
			}
		}
	}
}
