/*
 * Acts as the table component's trunk, creating its services lazily on first request and caching
 * them in the inherited interface dictionary. Each logger request gets a new logger named Table,
 * or an EmptyAppLogger when no factory is registered. Persistent state is empty in both
 * directions.
 */
using EvsaLix.Configuration;
using EvsaLix.Diagnostics;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces.Logger;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.TableControl
{
    public class TableControlCLT : CoreLogicTrunk, IPersistent
    {
        private readonly ISupportGetInterfaceX _m2Trunk;

        public TableControlCLT(ISupportGetInterfaceX m2Trunk)
        {
            _m2Trunk = m2Trunk;
        }

        public IPersistentStateDictionary GetState()
        {
            var nodes = new PersistentStateDictionary();

            return nodes;
        }

        public void SetState(IPersistentStateDictionary nodes)
        {
        }

        public override object GetInterfaceX(string interfaceX)
        {
            if (interfaceX == LoggerInterfaces.IAppLogger.ToString() || interfaceX == "IAppLogger")
            {
                return GetInterfaceX(LoggerInterfaces.IAppLoggerFactory.ToString()) is IAppLoggerFactory fac
                    ? fac.CreateLogger("Table")
                    : new EmptyAppLogger();
            }

            if (!_interfaceDict.ContainsKey(interfaceX))
            {
                if (interfaceX == TableControlInterfaces.HARDWARE.ToString())
                {
                    // Building HARDWARE first resolves TABLE_CONTROL through this same method, so
                    // a request for HARDWARE also creates and connects the TableControl.
                    _interfaceDict[interfaceX] = new TableSelectConnect(GetInterfaceX(TableControlInterfaces.TABLE_CONTROL.ToString()) as ITableControl);
                }
                if (interfaceX == TableControlInterfaces.TABLE_CONTROL.ToString())
                {
                    _interfaceDict[interfaceX] = new TableControl(this, _m2Trunk);
                }
                if (interfaceX == TableControlInterfaces.TABLE_ENUMERATOR.ToString())
                {
                    _interfaceDict[interfaceX] = new TableEnumerator(this);
                }
            }

            // Keys not handled above reach the base lookup unchanged.
            return base.GetInterfaceX(interfaceX);
        }
    }
}
