// Stand-in for the application's CTG_Gate_EDC module (gates), which is not part of this library.
using System;
using CMN_DataManage;

namespace CTG_Gate_EDC
{
    /// <summary>
    /// A gate.
    /// </summary>
    [Serializable]
    public class Gate : DataItem
    {
    }

    /// <summary>
    /// The manage of the gates.
    /// </summary>
    public interface IGateManage : IDataManage<Gate>
    {
    }

    internal class GateManage : DataManage<Gate>, IGateManage
    {
    }

    /// <summary>
    /// The factory of the gate objects.
    /// </summary>
    public class CTG_Gate_EDC_Foctory
    {
        public static IGateManage CreateGateManage()
        {
            return new GateManage();
        }
    }
}
