/*
 * Serves as a cross-process lock by opening a shared lock file with no sharing allowed, creating
 * its directory if needed. The constructor tries once, and on failure waits the full timeout and
 * tries exactly one more time; if both fail it throws TimeoutException. Holding the instance holds
 * the lock, and Dispose releases it, so it is meant to be used in a using block.
 */
using System;
using System.IO;
using System.Threading;
using Quest.Reactive.Utils;

namespace Quest.Reactive
{
    internal class SingleGlobalInstance : IDisposable
    {
        private FileStream lockFileStream;

        private FileStream TryCreateOrOpenLockFile()
        {
            var path = PathUtils.GetLockFileFullPath();

            if (!Directory.Exists(PathUtils.GetCommonApplicationPath()))
            {
                Directory.CreateDirectory(PathUtils.GetCommonApplicationPath());
            }

            // FileShare.None makes any other open of the file fail while this stream is held,
            // which is what excludes other writers.
            return File.Open(
                path, FileMode.OpenOrCreate, FileAccess.Read, FileShare.None);
        }

        public SingleGlobalInstance(int timeOut)
        {
            try
            {
                lockFileStream = TryCreateOrOpenLockFile();
            }
            catch (Exception)
            {
                // A timeout of zero or less means a single attempt with no wait.
                if (timeOut > 0)
                {
                    // One sleep and one retry, not polling, so a lock freed early is still only
                    // picked up after the whole timeout.
                    Thread.Sleep(timeOut);
                    try
                    {
                        lockFileStream = TryCreateOrOpenLockFile();
                    }
                    catch
                    {

                    }
                }
            }
            // Null here means both attempts failed.
            if (lockFileStream == null)
            {
                throw new TimeoutException("Timeout waiting for exclusive access on SingleInstance");
            }
        }

        /// <summary>
        /// Closing the stream releases the lock for other processes.
        /// </summary>
        public void Dispose()
        {
            if (lockFileStream != null)
            {
                lockFileStream.Dispose();
            }
        }
    }
}
