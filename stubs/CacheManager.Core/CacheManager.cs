// Stand-in for CacheManager.Core (not served): only the members the parts call, handing on to System.Runtime.Caching.
using System;
using System.Runtime.Caching;

namespace CacheManager.Core
{
    public enum ExpirationMode
    {
        Default = 0,
        None = 1,
        Sliding = 2,
        Absolute = 3
    }

    public interface ICacheManager<T> : IDisposable
    {
        string Name { get; }
        bool Add(string key, T value);
        void Put(string key, T value);
        T Get(string key);
        bool Exists(string key);
        bool Remove(string key);
        void Clear();
    }

    public class ConfigurationBuilderCachePart
    {
        internal ExpirationMode Mode = ExpirationMode.None;
        internal TimeSpan Timeout = TimeSpan.Zero;

        /// <summary>
        /// Adds no handle, and the stub always caches in one MemoryCache even when this is never
        /// called, unlike CacheManager, whose cache is built from the handles configured.
        /// </summary>
        public ConfigurationBuilderCachePart WithSystemRuntimeCacheHandle()
        {
            return this;
        }

        public ConfigurationBuilderCachePart WithExpiration(ExpirationMode mode, TimeSpan timeout)
        {
            Mode = mode;
            Timeout = timeout;
            return this;
        }
    }

    public static class CacheFactory
    {
        public static ICacheManager<T> Build<T>(string cacheName, Action<ConfigurationBuilderCachePart> settings)
        {
            var part = new ConfigurationBuilderCachePart();
            settings?.Invoke(part);
            return new MemoryCacheManager<T>(cacheName, part.Mode, part.Timeout);
        }
    }

    internal class MemoryCacheManager<T> : ICacheManager<T>
    {
        private readonly MemoryCache _cache;
        private readonly ExpirationMode _mode;
        private readonly TimeSpan _timeout;

        public MemoryCacheManager(string name, ExpirationMode mode, TimeSpan timeout)
        {
            Name = name;
            _cache = new MemoryCache(name);
            _mode = mode;
            _timeout = timeout;
        }

        public string Name { get; }

        private CacheItemPolicy Policy()
        {
            var policy = new CacheItemPolicy();
            if (_mode == ExpirationMode.Sliding)
                policy.SlidingExpiration = _timeout;
            else if (_mode == ExpirationMode.Absolute)
                policy.AbsoluteExpiration = DateTimeOffset.Now.Add(_timeout);
            return policy;
        }

        public bool Add(string key, T value) => _cache.Add(key, value, Policy());

        public void Put(string key, T value) => _cache.Set(key, value, Policy());

        public T Get(string key)
        {
            var value = _cache.Get(key);
            return value is T t ? t : default(T);
        }

        public bool Exists(string key) => _cache.Contains(key);

        public bool Remove(string key) => _cache.Remove(key) != null;

        public void Clear()
        {
            foreach (var item in _cache)
                _cache.Remove(item.Key);
        }

        public void Dispose() => _cache.Dispose();
    }
}
