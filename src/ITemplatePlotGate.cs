namespace CTG_Template_EDC
{
    using CTG_Cytometer_EDC;
    using CTG_Gate_EDC;
    using CTG_Layout;
    using CTG_Plot_EDC;
    using CTG_PlotGateOwner_EDC;
    using CTG_PlotTubeGateRelation_EDC;
    using CTG_Statistics_EDC;
    using CTG_Tube_EDC;
    using CTG_TubeGateVisible_EDC;

    using global::System;
    using global::System.Collections.Generic;
    using global::System.Globalization;
    using global::System.IO;
    using global::System.Linq;
    using global::System.Runtime.Serialization;
    using global::System.Text;

    /// <summary>
    /// This interface defines several manages and other interfaces that are needed by the
    /// PlotGate template.
    /// It also inherits ITemplateBase interface.
    /// </summary>
    public interface ITemplatePlotGate : ITemplateBase
    {
        /// <summary>
        /// Gets and sets the plot manage which collects all plot.
        /// </summary>
        IPlotManage PlotManage { get; set; }

        /// <summary>
        /// Gets and sets the plotView manage which collects all current plotView.
        /// </summary>
        IPlotViewManage PlotViewManage { get; set; }

        /// <summary>
        /// Gets and sets the plotGateOwner manage which collects all plotGateOwner.
        /// </summary>
        IPlotGateOwnerManage PlotGateOwnerManage { get; set; }

        /// <summary>
        /// Gets and sets the gate manage which collects all gate.
        /// </summary>
        IGateManage GateManage { get; set; }

        /// <summary>
        /// Gets and sets the plotTubeGateRelation manage which collects all plotTubeGateRelation.
        /// </summary>
        IPlotTubeGateRelationManage PlotTubeGateRelationManage { get; set; }

        /// <summary>
        /// Gets and sets the cytometer interface.
        /// </summary>
        ICytometer Cytometer { get; set; }

        /// <summary>
        /// Gets and sets the tube manage which collects all tube.
        /// </summary>
        ITubeManage TubeManage { get; set; }

        /// <summary>
        /// Gets and sets the statistics plotView setting manage which collects all statistics plotView setting.
        /// </summary>
        IStatisticsPlotViewSettingManage StatisticsPlotViewSettingManage { get; set; }

        /// <summary>
        /// Gets and sets the tube gate visible manage which collects all tube gate visible information.
        /// </summary>
        ITubeGateVisibleManage TubeGateVisibleManage { get; set; }

        /// <summary>
        /// Gets and sets the layout manager info struct which records all layout information.
        /// </summary>
        LayoutManagerInfo LayoutInfo { get; set; }

        /// <summary>
        /// This method refresh all the plots.
        /// </summary>
        void Refresh();
    }
}
