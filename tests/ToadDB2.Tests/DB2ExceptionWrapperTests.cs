/*
 * Checks that the DB2 exception handler swaps a DB2 client error in the event arguments for a
 * DatabaseException carrying its SQL code, even when the error is wrapped in a
 * TargetInvocationException, and leaves other errors alone. Each test disposes its wrapper in a
 * finally block, even when an assertion fails.
 */
using System;
using System.Reflection;
using IBM.Data.DB2;
using Quest.Toad.DB2;
using Quest.Toad.Exceptions;
using Xunit;

namespace ToadDB2.Tests
{
    public class DB2ExceptionWrapperTests
    {
        [Fact]
        public void ClientErrorBecomesDatabaseErrorWithItsSqlCode()
        {
            var wrapper = new DB2ExceptionWrapper();
            try
            {
                // The only source of the expected NativeError -30081 is the SQL30081N prefix of
                // this message.
                var client = new DB2Exception("SQL30081N  A communication error has been detected.");
                var args = new ExceptionEventArgs(client);

                // The handler works by replacing args.Exception in place; the original client
                // error is kept as the InnerException.
                wrapper.HandleException(this, args);

                var converted = Assert.IsType<DatabaseException>(args.Exception);
                Assert.Equal(-30081, converted.NativeError);
                Assert.Same(client, converted.InnerException);
            }
            finally
            {
                wrapper.Dispose();
            }
        }

        [Fact]
        public void ClientErrorInsideInvocationIsFound()
        {
            var wrapper = new DB2ExceptionWrapper();
            try
            {
                var client = new DB2Exception("SQL30081N");
                var args = new ExceptionEventArgs(new TargetInvocationException(client));

                wrapper.HandleException(this, args);

                // The inner exception is the DB2 error itself, not the TargetInvocationException
                // that wrapped it.
                Assert.Same(client, Assert.IsType<DatabaseException>(args.Exception).InnerException);
            }
            finally
            {
                wrapper.Dispose();
            }
        }

        [Fact]
        public void OtherErrorsAreLeftAsTheyAre()
        {
            var wrapper = new DB2ExceptionWrapper();
            try
            {
                var other = new InvalidOperationException("not a database error");
                var args = new ExceptionEventArgs(other);

                wrapper.HandleException(this, args);

                // The very same instance must remain, not a copy or a wrapper.
                Assert.Same(other, args.Exception);
            }
            finally
            {
                wrapper.Dispose();
            }
        }
    }
}
