/*
 * Declares a disposable host that loads assemblies by file path or by assembly name.
 */
using System;
using System.Reflection;

namespace EvsaLix.Extensions
{
   public interface IPluginHost : IDisposable
   {
      Assembly LoadAssembly(FilePath assemblyPath);
      Assembly LoadAssembly(AssemblyName assemblyName);
   }
}
