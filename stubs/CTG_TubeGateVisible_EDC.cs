// Stand-in for the application's CTG_TubeGateVisible_EDC module (which gates of a tube are shown), which is not part of
// this library.
using System;
using System.IO;
using System.Runtime.Serialization;
using CMN_DataManage;
using CTG_Gate_EDC;
using CTG_Tube_EDC;

namespace CTG_TubeGateVisible_EDC
{
    /// <summary>
    /// The visibility of a gate on a tube.
    /// </summary>
    [Serializable]
    public class TubeGateVisible : DataItem
    {
    }

    /// <summary>
    /// The manage of the tube gate visibilities.
    /// </summary>
    public interface ITubeGateVisibleManage : IDataManage<TubeGateVisible>
    {
        IGateManage GateManage { get; set; }

        ITubeManage TubeManage { get; set; }

        /// <summary>
        /// Writes what Deserialize reads.
        /// </summary>
        void SerializeForTemplate(IFormatter formatter, Stream stream);
    }

    internal class TubeGateVisibleManage : DataManage<TubeGateVisible>, ITubeGateVisibleManage
    {
        public IGateManage GateManage { get; set; }

        public ITubeManage TubeManage { get; set; }

        public void SerializeForTemplate(IFormatter formatter, Stream stream)
        {
            Serialize(formatter, stream);
        }
    }

    /// <summary>
    /// The factory of the tube gate visible objects.
    /// </summary>
    public class CTG_TubeGateVisible_EDC_Factory
    {
        public static ITubeGateVisibleManage CreateTubeGateVisibleManage()
        {
            return new TubeGateVisibleManage();
        }
    }
}
