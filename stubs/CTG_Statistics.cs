// Stand-in for the application's statistics modules (CTG_Statistics_EDC, CTG_Statistics_RDC), which are not part of
// this library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using CMN_DataManage;
using CTG_Plot_EDC;
using CTG_Tube_EDC;

namespace CTG_Statistics_EDC
{
    /// <summary>
    /// The statistics setting of a tube.
    /// </summary>
    [Serializable]
    public class StatisticsTubeSetting : DataItem
    {
    }

    /// <summary>
    /// The statistics setting of a plot view.
    /// </summary>
    [Serializable]
    public class StatisticsPlotViewSetting : DataItem
    {
    }

    /// <summary>
    /// The manage of the statistics tube settings.
    /// </summary>
    public interface IStatisticsTubeSettingManage : IDataManage<StatisticsTubeSetting>
    {
        ITubeManage TubeManage { get; set; }
    }

    /// <summary>
    /// The manage of the statistics plot view settings.
    /// </summary>
    public interface IStatisticsPlotViewSettingManage : IDataManage<StatisticsPlotViewSetting>
    {
        IPlotViewManage PlotViewManage { get; set; }
    }

    internal class StatisticsTubeSettingManage : DataManage<StatisticsTubeSetting>, IStatisticsTubeSettingManage
    {
        public ITubeManage TubeManage { get; set; }
    }

    internal class StatisticsPlotViewSettingManage : DataManage<StatisticsPlotViewSetting>, IStatisticsPlotViewSettingManage
    {
        public IPlotViewManage PlotViewManage { get; set; }
    }

    /// <summary>
    /// The factory of the statistics objects.
    /// </summary>
    public class CTG_Statistics_EDC_Factory
    {
        public static IStatisticsTubeSettingManage CreateStatisticsTubeSettingManage()
        {
            return new StatisticsTubeSettingManage();
        }

        public static IStatisticsPlotViewSettingManage CreateStatisticsPlotViewSettingManage()
        {
            return new StatisticsPlotViewSettingManage();
        }
    }
}

namespace CTG_Statistics_RDC
{
    /// <summary>
    /// The statistics setting of a template: the statistics a table shows.
    /// </summary>
    public class TemplateStatisticsSettingInfo
    {
        /// <summary>
        /// Gets the names of the statistics the table shows.
        /// </summary>
        public List<string> ListStatisticsSetting { get; private set; } = new List<string>();

        /// <summary>
        /// Writes the data version, then the statistics.
        /// </summary>
        public void Serialize(IFormatter formatter, Stream stream)
        {
            formatter.Serialize(stream, 1);
            formatter.Serialize(stream, ListStatisticsSetting);
        }

        /// <summary>
        /// Reads the data version, then the statistics.
        /// </summary>
        public void Deserialize(IFormatter formatter, Stream stream)
        {
            int version = (int)formatter.Deserialize(stream);
            switch (version)
            {
                case 1:
                    ListStatisticsSetting = (List<string>)formatter.Deserialize(stream);
                    break;
                default:
                    throw new SerializationException("Unreadable data version.");
            }
        }
    }
}
