/*
 * Runs the LIST UTILITIES SHOW DETAIL command in the background to fill a utilities view. The
 * constructor fixes the command text and turns on background processing. BackgroundData splits
 * that text into parser chunks and picks one. It runs the chosen chunk through the connection's
 * special-execute path and returns the result as a FastTable. Show invalidates the cached data
 * before binding the view to this object, and the help properties name the page for that view.
 */
using Quest.Toad.ActionManagement;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
	public sealed class UtilityDetailTrlV8 : BackgroundCachedTrl, ITrlShowExtended, ITrlShow, ITrlHelpTopic
	{
		/// <summary>
		/// Command text that BackgroundData parses and that Command exposes; it is assigned once,
		/// in the constructor.
		/// </summary>
		private readonly string command = string.Empty;

		public UtilityDetailTrlV8(string trl, IConnection conn) : base(trl, conn)
		{
			command = "LIST UTILITIES SHOW DETAIL";
			Name = DB2Captions.Utilities;
			Description = DB2Captions.Utilities;
			BackgroundProcessing = true;
		}

		protected override object BackgroundData
		{
			get
			{
				Quest.FastData.FastTable fastTable = null;
				// The raw connection taken here is handed back through Connection.Release in the
				// finally block, whether or not parsing or execution throws.
				System.Data.IDbConnection idbConnection = Connection.Db();
				try
				{
					SpecialExecuteContext specialExecuteContext = new SpecialExecuteContext((Quest.Toad.Db.Connection)Connection);
					specialExecuteContext.DbConnection = idbConnection;
					specialExecuteContext.Processing = SpecialExecuteContext.SpecialExecuteProcessing.GetResult;
					specialExecuteContext.AllowProcessing = true;
					// Holds the last chunk seen. The loop stops at the first chunk of the wanted
					// type; if there is none, the final chunk is used.
					Parser.IParserChunk parserChunk = null;
					foreach (Parser.IParserChunk chunk in ((DB2ToadConnection)Connection).Parser.Chunks(command))
					{
						parserChunk = chunk;
						if (((QP5.IParsable)parserChunk).ChunkType == (QP5.ChunkTypes)596)
						{
							break;
						}
					}
					// With no chunks at all, nothing is executed and the property returns null.
					if (parserChunk != null)
					{
						specialExecuteContext.Chunk = global::Quest.Toad.Parser.ParserShell.ToChunk(parserChunk);
						specialExecuteContext.SetSql(((QP5.IParsable)parserChunk).Text);
						((Quest.Toad.Db.Connection)Connection).SpecialExecute(specialExecuteContext);
						// The as-cast yields null when the result is not a FastTable, so callers
						// can get null here too.
						fastTable = (specialExecuteContext.Result as Quest.FastData.FastTable);
					}
				}
				finally
				{
					Connection.Release(idbConnection);
				}
				return fastTable;
			}
		}

		public string Command => command;

		public Control Show(Control previous)
		{
			((CachedTrl)this).InvalidateCache();
			// A previous control is reused only when it is already a UtilitiesViewControl;
			// otherwise a new one is created and wrapped in a SimpleExtensible for this
			// connection.
			UtilitiesViewControl utilitiesViewControl = previous as UtilitiesViewControl;
			if (utilitiesViewControl == null)
			{
				utilitiesViewControl = new UtilitiesViewControl();
				ContainerControl containerControl = utilitiesViewControl;
				if ((object)utilitiesViewControl != previous && containerControl != null && utilitiesViewControl != null)
				{
					new SimpleExtensible(containerControl, Connection);
				}
			}
			if (utilitiesViewControl != null)
			{
				utilitiesViewControl.Trl = this;
			}
			return utilitiesViewControl;
		}

		public Control Show() => Show((Control)null);

		public string HelpTopic
		{
			get
			{
				// Help is offered only for connections whose type is DB2; other types get null.
				if (Connection.Type == "DB2")
				{
					return "Utilities\\Utilities.htm";
				}
				return null;
			}
		}

		public string HelpFile => "TS90.chm";
	}
}
