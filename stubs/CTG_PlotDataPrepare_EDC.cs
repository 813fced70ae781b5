// Stand-in for the application's CTG_PlotDataPrepare_EDC module. It prepares plot data for drawing, a renderer's part,
// which is not part of this library: this plain stand-in holds the references the templates set and does nothing more.
using CMN_Patterns.Observer;
using CTG_Cytometer_EDC;
using CTG_Gate_EDC;
using CTG_Plot_EDC;
using CTG_PlotGateOwner_EDC;
using CTG_PlotTubeGateRelation_EDC;
using CTG_Tube_EDC;

namespace CTG_PlotDataPrepare_EDC
{
    /// <summary>
    /// Prepares the plot data for drawing.
    /// </summary>
    public interface IPlotDataPrepare : IObserver
    {
        IGateManage GateManage { get; set; }

        ITubeManage TubeManage { get; set; }

        IPlotViewManage PlotViewManage { get; set; }

        IPlotManage PlotManage { get; set; }

        IPlotGateOwnerManage PlotGateOwnerManage { get; set; }

        IPlotTubeGateRelationManage PlotTubeGateRelationManage { get; set; }

        ICytometer Cytometer { get; set; }
    }

    internal class PlotDataPrepare : IPlotDataPrepare
    {
        public IGateManage GateManage { get; set; }

        public ITubeManage TubeManage { get; set; }

        public IPlotViewManage PlotViewManage { get; set; }

        public IPlotManage PlotManage { get; set; }

        public IPlotGateOwnerManage PlotGateOwnerManage { get; set; }

        public IPlotTubeGateRelationManage PlotTubeGateRelationManage { get; set; }

        public ICytometer Cytometer { get; set; }

        public void Update(Subject subject, int message)
        {
        }
    }

    /// <summary>
    /// The factory of the plot data prepare object.
    /// </summary>
    public class CTG_PlotDataPrepare_EDC_Factory
    {
        public static IPlotDataPrepare CreatePlotDataPrepare()
        {
            return new PlotDataPrepare();
        }
    }
}
