/*
 * Wraps CacheManager to build the credential cache in System.Runtime.Caching memory, under the
 * name "USER_CREDENTIALS".
 */
using System;
using CacheManager.Core;

namespace RALLEREXService.Common.Extensions
{
    public static class CacheFactory
    {
        public static ICacheManager<T> CreateCredentialCache<T>()
        {
            return CacheManager.Core.CacheFactory.Build<T>("USER_CREDENTIALS", settings =>
            {
                // The sliding expiry removes an entry five minutes after it was last read or
                // written.
                settings.WithSystemRuntimeCacheHandle()
                    .WithExpiration(ExpirationMode.Sliding, TimeSpan.FromMinutes(5));
            });
        }
    }
}
