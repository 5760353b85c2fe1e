/*
 * Lists the tables offered by every M2.Table.*.dll file beside the executing assembly. For the DLL
 * of the currently selected table it asks the live TableControl, so that DLL's trunk is not loaded
 * a second time. Every other DLL is loaded, its trunk is created and its MOTOR_CONTROLLER is asked
 * to enumerate. All results are concatenated in the order GetFiles returns the files, and each
 * step is logged when a logger factory is available.
 */
using M2.Shared;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using EvsaLix.Diagnostics;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces.Logger;
using Fenreria.Shared;
using Fenreria.TreePattern.Interfaces;

namespace M2.TableControl
{
    public class TableEnumerator : ITableEnumerator
    {
        private readonly IAppLoggerFactory _loggerFactory;
        private readonly ISupportGetInterfaceX _trunk;
        private readonly IAppLogger _logger;

        public TableEnumerator(ISupportGetInterfaceX trunk)
        {
            _trunk = trunk;

            _loggerFactory = _trunk.GetInterfaceX(nameof(IAppLoggerFactory)) as IAppLoggerFactory;
            _logger = _loggerFactory?.CreateLogger("TableEnumeration");
        }

        #region ITableEnumerator Members
        public IList<ITInfo> Enumerate()
        {
            _logger?.Information("TableEnumerator::Enumerate()");

            // Fallback used when the assembly location cannot be read; the exception is swallowed.
            var assyLoc = "./";
            try
            {
                assyLoc = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
            catch { }

            ITInfo currentdllName = new TInfo();

            // With TableControlCLT as the trunk, this lookup creates the HARDWARE and
            // TABLE_CONTROL entries if they are absent, which also connects the manual table.
            if ((_trunk.GetInterfaceX(TableControlInterfaces.HARDWARE.ToString()) as ITableSelectConnect)?.CurrentTable != null)
            {
                currentdllName = (_trunk.GetInterfaceX(TableControlInterfaces.HARDWARE.ToString()) as ITableSelectConnect)?.CurrentTable;
            }

            DirectoryInfo dir = new DirectoryInfo(assyLoc);
            FileInfo[] filesInDir = dir.GetFiles("M2.Table.*.dll", SearchOption.TopDirectoryOnly);
            IList<ITInfo> tableList = new List<ITInfo>();

            foreach (FileInfo file in filesInDir)
            {
                IList<ITInfo> subList = new List<ITInfo>();

                // Matching is by exact file name, so only the connected table's DLL takes the live
                // path.
                if (file.Name == currentdllName.DLLname)
                {
                    if (_trunk.GetInterfaceX(TableControlInterfaces.TABLE_CONTROL.ToString()) is ITableControl orig)
                    {
                        subList = orig.Enumerate();
                    }
                }
                else
                {
                    subList = EnumerateSingleDll(file);
                }

                // Merge subList and tableList
                foreach (var x in subList)
                {
                    // For example, three DLLs returning 2, 0 and 1 tables give a list of 3.
                    tableList.Add(x);
                }
            }

            _logger?.Information("TableEnumerator::Enumerate() return tableList.Count=" + tableList.Count);
            return tableList;
        }


        public IList<ITInfo> EnumerateSingleDll(FileInfo file)
        {
            _logger?.Information("TableEnumerator::EnumerateSingleDll(" + file.FullName + ")");

            // Have to enumerate each specific type of dll, since we don't know what specific dll classes exist
            IList<ITInfo> tableList = new List<ITInfo>();

            try
            {
                var asm = Assembly.LoadFrom(file.FullName);

                // Same rule as TableControl.LoadTable: there must be exactly one
                // NamedObjectAttribute, and its ObjectName names the trunk type to create.
                if (asm?.GetCustomAttributes(typeof(NamedObjectAttribute), false) is { Length: 1 } objects)
                {
                    NamedObjectAttribute attr = objects[0] as NamedObjectAttribute;
                    ICoreLogicTrunk trunk = asm.CreateInstance(attr?.ObjectName) as ICoreLogicTrunk; // Load the trunk in the DLL

                    if (_loggerFactory != null)
                    {
                        trunk?.AddInterfaceX(nameof(IAppLoggerFactory), _loggerFactory);
                    }

                    IMotorController motorController = trunk?.GetInterfaceX("MOTOR_CONTROLLER") as IMotorController; // Get the motor controller out of that trunk

                    _logger?.Information("tableList = motorController.Enumerate()");
                    // If the trunk cannot be created or has no MOTOR_CONTROLLER, this call throws;
                    // the catch below turns that into a logged error and an empty result.
                    tableList = motorController.Enumerate();
                    _logger?.Information("tableList.Count=" + tableList.Count);
                }
            }
            catch (Exception ex)
            {
                // An error in one DLL does not stop Enumerate; that file simply contributes no
                // tables.
                _logger?.Error(ex, "An error occurred while enumerating tables");
            }

            _logger?.Information("TableEnumerator::EnumerateSingleDll() return");
            return tableList;
        }
        #endregion
    }
}
