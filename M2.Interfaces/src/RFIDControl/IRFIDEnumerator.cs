/*
 * Returns a list of IRFIDInfo entries, each of which carries a DLL name.
 */
using System.Collections.Generic;

namespace M2.Interfaces.RFIDControl
{
    public interface IRFIDEnumerator
    {
        IList<IRFIDInfo> Enumerate();
    }
}
