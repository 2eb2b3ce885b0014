using Quest.Toad.Loading;
using Quest.Toad.SAP.Trl;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Loading
{
	/// <summary>
	/// Registers the TRL schemes under the providers' scheme names: "Sybase" (ASE) and "IQ" and
	/// "SQLAnywhere" (both browsed by the SQL Anywhere scheme). The SQL builders and the browser
	/// find the scheme by that name.
	/// </summary>
	public sealed class SybaseSchemeRegistration : IAssemblyInit
	{
		public InitSteps GetInitializationSteps
		{
			get { return new InitSteps( new InitStep( InitPriority.High, Register ) ); }
		}

		public static void Register()
		{
			TrlScheme.RegisterSchemeHandler( "Sybase", new SybaseScheme() );
			TrlScheme.RegisterSchemeHandler( "IQ", new SAScheme() );
			TrlScheme.RegisterSchemeHandler( "SQLAnywhere", new SAScheme() );
		}
	}
}
