// Stand-in for the application's CTG_PlotTubeGateRelation_EDC module (which gates of which tube a plot view shows),
// which is not part of this library.
using System;
using CMN_DataManage;
using CommonDefinition;
using CTG_Gate_EDC;
using CTG_Plot_EDC;
using CTG_Tube_EDC;

namespace CTG_PlotTubeGateRelation_EDC
{
    /// <summary>
    /// A relation of a plot view, a tube and a gate.
    /// </summary>
    [Serializable]
    public class PlotTubeGateRelation : DataItem
    {
    }

    /// <summary>
    /// The manage of the plot tube gate relations.
    /// </summary>
    public interface IPlotTubeGateRelationManage : IDataManage<PlotTubeGateRelation>
    {
        OperateMode OperateMode { get; set; }

        IGateManage GateManage { get; set; }

        ITubeManage TubeManage { get; set; }

        IPlotViewManage PlotViewManage { get; set; }
    }

    internal class PlotTubeGateRelationManage : DataManage<PlotTubeGateRelation>, IPlotTubeGateRelationManage
    {
        public OperateMode OperateMode { get; set; }

        public IGateManage GateManage { get; set; }

        public ITubeManage TubeManage { get; set; }

        public IPlotViewManage PlotViewManage { get; set; }
    }

    /// <summary>
    /// The factory of the plot tube gate relation objects.
    /// </summary>
    public class CTG_PlotTubeGateRelation_EDC_Factory
    {
        public static IPlotTubeGateRelationManage CreatePlotTubeGateRelationManage()
        {
            return new PlotTubeGateRelationManage();
        }
    }
}
