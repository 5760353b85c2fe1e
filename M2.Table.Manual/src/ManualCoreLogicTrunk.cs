/*
 * Creates a ManualTable and registers it as "MOTOR_CONTROLLER" the first time that name is
 * requested, then hands every lookup to the base class.
 */
using Fenreria.TreePattern;

namespace M2.Table.Manual
{
    public class ManualCoreLogicTrunk : CoreLogicTrunk
    {
        public override object GetInterfaceX(string interfaceX)
        {
            // A new ManualTable is made only when the name is absent from the dictionary; any
            // other unknown name falls through unchanged to the base lookup.
            if (!_interfaceDict.ContainsKey(interfaceX))
            {
                switch (interfaceX)
                {
                    case "MOTOR_CONTROLLER":
                        AddInterfaceX(interfaceX, new ManualTable());
                        break;
                }
            }
            return base.GetInterfaceX(interfaceX);
        }
    }
}
