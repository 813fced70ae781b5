// Stand-in for the application's CTG_Plot_EDC module (plots and plot views), which is not part of this library.
using System;
using CMN_DataManage;

namespace CTG_Plot_EDC
{
    /// <summary>
    /// A plot.
    /// </summary>
    [Serializable]
    public class Plot : DataItem
    {
    }

    /// <summary>
    /// A plot view: a window that shows a plot.
    /// </summary>
    [Serializable]
    public class PlotView : DataItem
    {
    }

    /// <summary>
    /// The manage of the plots.
    /// </summary>
    public interface IPlotManage : IDataManage<Plot>
    {
    }

    /// <summary>
    /// The manage of the plot views.
    /// </summary>
    public interface IPlotViewManage : IDataManage<PlotView>
    {
        IPlotManage PlotManage { get; set; }
    }

    internal class PlotManage : DataManage<Plot>, IPlotManage
    {
    }

    internal class PlotViewManage : DataManage<PlotView>, IPlotViewManage
    {
        public IPlotManage PlotManage { get; set; }
    }

    /// <summary>
    /// The factory of the plot objects.
    /// </summary>
    public class CTG_Plot_EDC_Factory
    {
        public static IPlotManage CreatePlotDataManage()
        {
            return new PlotManage();
        }

        public static IPlotViewManage CreatePlotViewDataManage()
        {
            return new PlotViewManage();
        }
    }
}
