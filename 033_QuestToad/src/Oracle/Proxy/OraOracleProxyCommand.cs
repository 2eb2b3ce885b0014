/*
 * Proxy counterpart of OraOracleCommand: it forwards the members OraCommand leaves open to
 * OracleProxyCommand and wraps its parameters as OracleProxyOraDataParameter.
 */
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy
{
	internal sealed class OraOracleProxyCommand : OraCommand<OracleProxyConnection, OracleProxyCommand>
	{
		private readonly OraDataParameterCollection<OracleProxyParameter> _parameters;

		public OraOracleProxyCommand(OraConnection<OracleProxyConnection> oraConnection,
			OracleProxyCommand command) : base(oraConnection, command)
		{
			// Parameters already on the raw command are wrapped once here; the collection follows
			// later changes only when they are made through it.
			_parameters = new OraDataParameterCollection<OracleProxyParameter>(command.Parameters, 
				p => new OracleProxyOraDataParameter(p));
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
