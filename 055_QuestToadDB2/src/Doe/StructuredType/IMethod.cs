/*
 * Contract for a method of a structured type: its identity, return type, parameters, SQL behaviour
 * and external-routine options, plus a definition clause built from a schema string and a type
 * name string.
 */
using System.ComponentModel;

using Quest.Toad.Trl;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Doe.StructuredType
{
	public interface IMethod
	{
		// Begin properties
		string Name { get; set; }
		string SpecificName { get; set; }
		MethodLanguages Language { get; set; }
		bool IsOverridden { get; set; }
		string OwnerTypeSchema { get; set; }
		string OwnerTypeName { get; set; }
		bool IsSelfAsResult { get; set; }

		/// <summary>
		/// ReturnTypeOptions, ReturnTypeIsAsLocator and ReturnTypeTrl are settable, while
		/// ReturnTypeExpression and ReturnTypePropertyTrl are get-only.
		/// </summary>
		DBTypeOptions ReturnTypeOptions { get; set; }
		string ReturnTypeExpression { get; }
		BoolOptionValues ReturnTypeIsAsLocator { get; set; }
		ITrl ReturnTypeTrl { get; set; }
		ITrl ReturnTypePropertyTrl { get; }

		bool ExternalAction { get; set; }
		/// <summary>
		/// Get-only: callers change the parameter list in place rather than replacing it.
		/// </summary>
		BindingList<DBMethodParam> Parameters { get; }
		SQLActions SQLAction { get; set; }
		bool IsDeterministic { get; set; }
		bool IsNullCall { get; set; }

		ParameterCCSIDs ParameterCCSID { get; set; }
		bool InheritSpecialRegisters { get; set; }
		ParameterStyles ParameterStyle { get; set; }
		bool IsInherited { get; set; }

		bool Fenced { get; set; }
		bool ThreadSafe { get; set; }
		bool Scratchpad { get; set; }
		int ScratchpadLength { get; set; }
		bool FinalCall { get; set; }
		bool AllowParallel { get; set; }
		bool DBInfo { get; set; }

		string FullName { get; }
		string Overridden { get; set; }

		// End properties

		string GetDefinitionClause( string schemaStr, string typeNameStr );
	}
}
