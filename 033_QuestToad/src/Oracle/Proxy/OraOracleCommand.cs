/*
 * Plain-connection command wrapper: it fills in the members OraCommand leaves open by forwarding
 * to OracleCommand, and exposes its parameters as OracleOraDataParameter wrappers.
 */
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy
{
	internal sealed class OraOracleCommand : OraCommand<OracleConnection, OracleCommand>
	{
		private readonly OraDataParameterCollection<OracleParameter> _parameters;

		public OraOracleCommand(OraConnection<OracleConnection> oraConnection, OracleCommand command) 
			: base(oraConnection, command)
		{
			// Wraps the parameters already on the command; later changes stay in step only when
			// made through this collection.
			_parameters = new OraDataParameterCollection<OracleParameter>(command.Parameters, 
				p => new OracleOraDataParameter(p));
		}

		public override IOraDataParameterCollection Parameters => _parameters;

		public override bool ParameterCheck
		{
			get => Command.ParameterCheck;
			set => Command.ParameterCheck = value;
		}

		public override int FetchSize
		{
			get => Command.FetchSize;
			set => Command.FetchSize = value;
		}

		public override int ExecuteArray(int iters)
		{
			return Command.ExecuteArray(iters);
		}
	}
}
