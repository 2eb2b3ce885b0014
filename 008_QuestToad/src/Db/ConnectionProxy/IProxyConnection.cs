using System.Data;
using Quest.FastData;

namespace Quest.Toad.Db.ConnectionProxy
{
	/// <summary>
	/// Interface for a Toad 'proxied' connection object
	/// </summary>
	public interface IProxyConnection : IDbConnection
	{
		/// <summary>
		/// Create a proxied command object
		/// </summary>
		/// <param name="objectId">The proxied source <see cref="IDbConnection"/> object id provided by the SmartFileManager. </param>
		/// <returns>A new proxied <see cref="IDbCommand"/> object.</returns>
		IProxyConnectionCommand CreateCommand(int objectId);
	}

    /// <summary>
    /// Interface for a Toad 'proxied' command object.
    /// </summary>
    public interface IProxyConnectionCommand : IDbCommand
    {
        /// <summary>
        /// A synchronization object used when preventing concurrent execute calls.
        /// </summary>
        object LockObject { get; }


        /// <summary>
        /// The object Id given by the Smartfile manager.
        /// </summary>
        int ObjectID { get; }

        /// <summary>
        /// Helper method to call the <see cref="IDataReader.Read"/> method indirectly and parse the row into an array of values.
        /// </summary>
        /// <param name="reader">The <see cref="IDataReader"/> instance.</param>
        /// <param name="columns">Fastdata column definition.</param>
        /// <param name="readLobs">True when large objects should be read back.</param>
        /// <returns>Array of values</returns>
        object[] ReadRow(IDataReader reader, FastColumn[] columns, bool readLobs);


        /// <summary>
        /// Helper method to extract a <see cref="FastColumn"/> array from the result dataset returned by the underlying command.
        /// </summary>
        /// <param name="reader">The <see cref="IDataReader"/> containing the resultset.</param>
        /// <param name="readLobs">True when large objects should be read back.</param>
        /// <returns>Array of resultset column definitions.</returns>
        FastColumn[] GetColumnDefinition(IDataReader reader, bool readLobs);

        /// <summary>
        /// Create a new <see cref="IDbDataParameter"/> instance.
        /// </summary>
        /// <param name="objectId">The proxied source <see cref="IDbConnection"/> object id provided by the SmartFileManager. </param>
        /// <returns>A new 'proxied' <see cref="IDbDataParameter"/> instance. </returns>
        IDbDataParameter CreateParameter(int objectId);
    }

    /// <summary>
    /// Interface for a Toad 'proxied' result set reader.
    /// </summary>
    public interface IProxyConnectionReader : IDataReader
	{
		/// <summary>
		/// Method to extract a <see cref="FastColumn"/> array from the result dataset.
		/// </summary>
		/// <returns>Array of resultset column definitions.</returns>
		FastColumn[] GetColumns();
	}
}
