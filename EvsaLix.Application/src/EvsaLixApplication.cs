/*
 * Locates, loads and instantiates the IApplicationInfo implementation for the running program, and
 * caches it for the process. The public FindApplicationInfo reads a static Lazy. Its factory scans
 * this assembly's running directory for a matching DLL, loads it, and creates the first exported
 * type that implements IApplicationInfo.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace EvsaLix.Application
{
    public static class EvsaLixApplication
    {
        private const string APPLICATION_DLL_MATCH = "*.Application.dll";

        /// <summary>
        /// If the factory throws, the Lazy caches that exception and rethrows it on every later
        /// call.
        /// </summary>
        private static readonly Lazy<IApplicationInfo> LazyApplicationInfo = new Lazy<IApplicationInfo>(() => FindApplicationInfo(Assembly.GetExecutingAssembly().GetRunningDirectory()));

        public static IApplicationInfo FindApplicationInfo()
        {
            return LazyApplicationInfo.Value;
        }


        private static IApplicationInfo FindApplicationInfo(string runningDirectory)
        {
            // The exclusion test runs on the full path, not just the file name. Directory.GetFiles
            // does not specify an order, so when several files qualify, the first one returned is
            // used.
            var implementingDllPath = Directory.GetFiles(runningDirectory, APPLICATION_DLL_MATCH).FirstOrDefault(a => !a.CaseInsensitiveContains("evsalix.application"));
            if (implementingDllPath is null)
            {
                throw new InvalidOperationException("The application info definition assembly was not found.");
            }

            try
            {
                var assembly = Assembly.LoadFrom(implementingDllPath);
                var appInfoType = assembly.ExportedTypes.FirstOrDefault(t => t.ImplementsInterface<IApplicationInfo>());

                var appInfoTypeName = appInfoType?.FullName;
                if (appInfoTypeName is null)
                {
                    throw new InvalidOperationException("A valid application info implementation was not found. Ensure a public type that implements IApplicationInfo is in the assembly.");
                }

                // CreateInstance needs a public parameterless constructor and throws
                // MissingMethodException without one, which the catch below rewraps.
                var info = assembly.CreateInstance(appInfoTypeName) as IApplicationInfo;

                return info;
            }
            catch (MissingMethodException ex)
            {
                throw new InvalidOperationException("The application info definition implementation must have a parameterless constructor.", ex);
            }
            catch (FileLoadException ex)
            {
                throw new InvalidOperationException("The application info definition assembly failed to load.", ex);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("The application info definition failed to load.", ex);
            }
        }
    }
}
