// Stand-in for the application's CTG_PlotGateOwner_EDC module (which plot owns which gate), which is not part of this library.
using System;
using CMN_DataManage;
using CTG_Gate_EDC;
using CTG_Plot_EDC;

namespace CTG_PlotGateOwner_EDC
{
    /// <summary>
    /// The ownership of a gate by a plot.
    /// </summary>
    [Serializable]
    public class PlotGateOwner : DataItem
    {
    }

    /// <summary>
    /// The manage of the plot gate owners.
    /// </summary>
    public interface IPlotGateOwnerManage : IDataManage<PlotGateOwner>
    {
        IGateManage GateManage { get; set; }

        IPlotManage PlotManage { get; set; }

        IPlotViewManage PlotViewManage { get; set; }
    }

    internal class PlotGateOwnerManage : DataManage<PlotGateOwner>, IPlotGateOwnerManage
    {
        public IGateManage GateManage { get; set; }

        public IPlotManage PlotManage { get; set; }

        public IPlotViewManage PlotViewManage { get; set; }
    }

    /// <summary>
    /// The factory of the plot gate owner objects.
    /// </summary>
    public class CTG_PlotGateOwner_EDC_Factory
    {
        public static IPlotGateOwnerManage CreatePlotGateOwnerManage()
        {
            return new PlotGateOwnerManage();
        }
    }
}
