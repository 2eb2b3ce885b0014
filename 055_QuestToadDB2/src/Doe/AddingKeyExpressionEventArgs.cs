namespace Quest.Toad.DB2.Doe
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Contains the event arguments for adding a key expression.
	/// </summary>
	internal class AddingKeyExpressionEventArgs: CancelEventArgs
	{
		/// <summary>
		/// Gets the key expression.
		/// </summary>
		public string KeyExpression { get; private set; }

		/// <summary>
		/// Gets or sets the cancel message.
		/// </summary>
		public string CancelMessage { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddingKeyExpressionEventArgs"/> class.
        /// </summary>
        /// <param name="keyExpression">The key expression.</param>
        /// <exception cref="ArgumentNullException"><paramref name="keyExpression"/> is <see langword="null"/>.</exception>
        public AddingKeyExpressionEventArgs(string keyExpression)
		{
			// Only null is rejected; an empty or whitespace expression is accepted and passed
			// through unchanged.
			if (keyExpression == null)
				throw new ArgumentNullException("keyExpression");

			// Private setter keeps the expression fixed for all listeners, while Cancel and
			// CancelMessage stay writable for them to fill in.
			this.KeyExpression = keyExpression;
		}
	}
}
