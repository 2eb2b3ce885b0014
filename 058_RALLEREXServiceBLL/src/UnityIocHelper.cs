/*
 * Builds one Unity container per process from the IOC/Unity.IOC.config file next to the
 * application and hands out services from it. DALInstance creates it lazily on first access
 * through Lazy<T>, which runs the constructor once even under concurrent access. If the
 * constructor throws, Lazy<T> rethrows that same exception on every later access. GetService
 * resolves the types registered under the DALContainer element.
 */
using log4net;
using Microsoft.Practices.Unity.Configuration;
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using Unity;

namespace RALLEREXService.BLL
{
    public class UnityIocHelper
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly string _configFile = Path.Combine("IOC", "Unity.IOC.config");

        private readonly IUnityContainer _container;

        private static readonly Lazy<UnityIocHelper> _dalInstance = new Lazy<UnityIocHelper>(() =>
        {
            return new UnityIocHelper("DALContainer");
        });

        private UnityIocHelper(string containerName)
        {
            log.InfoFormat(string.Format("Init container [{0}].", containerName));
            try
            {
                var unityConfigFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _configFile);
                // Reads the mapped file instead of the application's own config. If that file has
                // no unity section, the cast yields null and Configure below fails; the error is
                // logged and rethrown.
                var config = (UnityConfigurationSection)ConfigurationManager.OpenMappedExeConfiguration(
                        new ExeConfigurationFileMap { ExeConfigFilename = unityConfigFilePath }, ConfigurationUserLevel.None)
                    .GetSection(UnityConfigurationSection.SectionName);
                _container = new UnityContainer();
                config.Configure(_container, containerName);
                if (config.Containers.Count > 1)
                {
                    _container = new UnityContainer();
                    config.Configure(_container, containerName);
                }
            }
            catch (Exception e)
            {
                log.Error("Init container error", e);
                throw e;
            }
        }

        public static UnityIocHelper DALInstance
        {
            get { return _dalInstance.Value; }
        }

        public T GetService<T>()
        {
            return _container.Resolve<T>();
        }
    }
}
