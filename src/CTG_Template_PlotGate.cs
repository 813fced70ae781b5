/*
 * Owns its own set of plot, plot view, gate, tube and related managers for a template, plus the
 * template's layout information. The constructor creates every manager and wires their references
 * to one another. ObserverAttach and ObserverDetach separately connect and disconnect the managers
 * as observers of each other. Serialize and Deserialize move the managers and the layout through
 * one stream in a fixed order under a single version number. New clears the managers but not the
 * layout.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using CMN_DataManage;
using CMN_Patterns.Observer;
using CTG_Cytometer_EDC;
using CTG_Gate_EDC;
using CTG_Layout;
using CTG_Plot_EDC;
using CTG_PlotDataPrepare_EDC;
using CTG_PlotGateOwner_EDC;
using CTG_PlotTubeGateRelation_EDC;
using CTG_Statistics_EDC;
using CTG_Tube_EDC;
using CTG_TubeGateVisible_EDC;

using CommonDefinition;


namespace CTG_Template_EDC
{
    internal class CTG_Template_PlotGate : ITemplatePlotGate
    {
        /// <summary>
        /// plot对象管理类，被存储的对象为Plot。
        /// </summary>
        private IPlotManage m_plotManage = null;

        /// <summary>
        /// plot对象管理类，被存储的对象为PlotView。
        /// </summary>
        private IPlotViewManage m_plotViewManage = null;

        /// <summary>
        /// plotGateOwner管理对象
        /// </summary>
        private IPlotGateOwnerManage m_plotGateOwnerManage = null;

        /// <summary>
        /// gate管理对象，该类管理对象中的item存储的为Gate类。
        /// </summary>
        private IGateManage m_gateManage = null;

        /// <summary>
        /// The relation manager is created in TubeSettings mode and linked to the gate, tube and
        /// plot view managers.
        /// </summary>
        private IPlotTubeGateRelationManage m_PlotTubeGateRelationManage = null;

        /// <summary>
        /// Data preparation is given references to the six other plot, gate and tube related
        /// managers and to the cytometer.
        /// </summary>
        private IPlotDataPrepare m_PlotDataPrepare = null;

        private ITubeManage m_tubeManage =  null;

        /// <summary>
        /// This stays null until the Cytometer property is set, so data preparation starts without
        /// a cytometer.
        /// </summary>
        private ICytometer m_cytometer = null;

        /// <summary>
        /// 统计图管理
        /// </summary>
        private IStatisticsPlotViewSettingManage m_StatisticsPlotViewSettingManage = null;

        /// <summary>
        /// 布局设置管理
        /// </summary>
        private LayoutManagerInfo m_layoutInfo = null;

        /// <summary>
        /// This is linked to the gate and tube managers and, after ObserverAttach, observes both of
        /// them.
        /// </summary>
        private ITubeGateVisibleManage m_TubeGateVisibleManage = null;

        #region 属性

        /// <summary>
        /// 统计图管理
        /// </summary>
        public IStatisticsPlotViewSettingManage StatisticsPlotViewSettingManage
        {
            get
            {
                return this.m_StatisticsPlotViewSettingManage;
            }
            set
            {
                this.m_StatisticsPlotViewSettingManage = value;
            }
        }

        /// <summary>
        /// This setter and the other manager setters only replace the field. They do not redo the
        /// links made in SetManageReference or move observer registrations, so the other managers
        /// keep using the old instance.
        /// </summary>
        public IPlotManage PlotManage
        {
            get { return m_plotManage; }
            set { m_plotManage = value; }
        }

        public IPlotViewManage PlotViewManage
        {
            get { return m_plotViewManage; }
            set { m_plotViewManage = value; }
        }

        public IPlotGateOwnerManage PlotGateOwnerManage
        {
            get { return m_plotGateOwnerManage; }
            set { m_plotGateOwnerManage = value; }
        }

        public IGateManage GateManage
        {
            get { return m_gateManage; }
            set { m_gateManage = value; }
        }

        public IPlotTubeGateRelationManage PlotTubeGateRelationManage
        {
            get { return m_PlotTubeGateRelationManage; }
            set { m_PlotTubeGateRelationManage = value; }
        }


        public ITubeManage TubeManage
        {
            get { return m_tubeManage; }
            set { m_tubeManage = value; }
        }

        public ICytometer Cytometer
        {
            get { return m_cytometer; }
            // This is the only property setter that passes its value on: data preparation receives
            // the new cytometer at once.
            set
            {
                m_cytometer = value;
                this.m_PlotDataPrepare.Cytometer = m_cytometer;
            }
        }

        /// <summary>
        /// 布局设置管理
        /// </summary>
        public LayoutManagerInfo LayoutInfo
        {
            get { return m_layoutInfo; }
            set { m_layoutInfo = value; }
        }
        #endregion

        public ITubeGateVisibleManage TubeGateVisibleManage
        {
            get { return m_TubeGateVisibleManage; }
            set { m_TubeGateVisibleManage = value; }
        }


        /// <summary>
        /// 构造器
        /// </summary>
        public CTG_Template_PlotGate()
        {
            // 创建业务
            Construct_Manage();
            // 建立管理器之间的相互联系
            SetManageReference();
        }
        ~CTG_Template_PlotGate()
        {
        }

        /// <summary>
        /// 创建业务
        /// </summary>
        private void Construct_Manage()
        {
            // Every manager must exist before SetManageReference links them, which is why the
            // constructor calls this first.
            m_plotManage = CTG_Plot_EDC_Factory.CreatePlotDataManage();
            m_plotViewManage = CTG_Plot_EDC_Factory.CreatePlotViewDataManage();
            m_gateManage = CTG_Gate_EDC_Foctory.CreateGateManage();
            m_plotGateOwnerManage = CTG_PlotGateOwner_EDC_Factory.CreatePlotGateOwnerManage();
            m_PlotTubeGateRelationManage = CTG_PlotTubeGateRelation_EDC_Factory.CreatePlotTubeGateRelationManage();
            m_PlotTubeGateRelationManage.OperateMode = OperateMode.TubeSettings;
            m_PlotDataPrepare = CTG_PlotDataPrepare_EDC_Factory.CreatePlotDataPrepare();
            m_tubeManage = CTG_Tube_EDC_Factory.CreateTubeManage();
            m_StatisticsPlotViewSettingManage = CTG_Statistics_EDC_Factory.CreateStatisticsPlotViewSettingManage();
            m_TubeGateVisibleManage = CTG_TubeGateVisible_EDC_Factory.CreateTubeGateVisibleManage();
        }

        /// <summary>
        /// 设置各个管理对象之间相互关联
        /// </summary>
        private void SetManageReference()
        {
            // Links are one-way assignments. For example, the owner manager receives the gate,
            // plot and plot view managers, while data preparation receives six managers plus the
            // cytometer.
            m_plotViewManage.PlotManage = m_plotManage;
            m_PlotTubeGateRelationManage.GateManage = m_gateManage;
            m_PlotTubeGateRelationManage.TubeManage = m_tubeManage;
            m_PlotTubeGateRelationManage.PlotViewManage = m_plotViewManage;
            m_plotGateOwnerManage.GateManage = m_gateManage;
            m_plotGateOwnerManage.PlotManage = m_plotManage;
            m_plotGateOwnerManage.PlotViewManage = m_plotViewManage;
            m_PlotDataPrepare.GateManage = m_gateManage;
            m_PlotDataPrepare.TubeManage = m_tubeManage;
            m_PlotDataPrepare.PlotViewManage = m_plotViewManage;
            m_PlotDataPrepare.PlotManage = m_plotManage;
            m_PlotDataPrepare.PlotGateOwnerManage = m_plotGateOwnerManage;
            m_PlotDataPrepare.PlotTubeGateRelationManage = m_PlotTubeGateRelationManage;
            // m_cytometer is still null when the constructor reaches this line.
            m_PlotDataPrepare.Cytometer = m_cytometer;
            m_StatisticsPlotViewSettingManage.PlotViewManage = m_plotViewManage;
            m_TubeGateVisibleManage.GateManage = m_gateManage;
            m_TubeGateVisibleManage.TubeManage = m_tubeManage;
        }

        /// <summary>
        /// 建立观察者
        /// </summary>
        public void ObserverAttach()
        {
            // The constructor does not attach anything, so callers must call this before the
            // managers react to one another's changes. It registers three observers on the tube
            // manager, three on the plot manager, four on the plot view manager and four on the
            // gate manager.
            m_tubeManage.Attach(this.m_PlotTubeGateRelationManage);
            m_tubeManage.Attach(this.m_TubeGateVisibleManage);
            m_tubeManage.Attach(this.m_PlotDataPrepare);
            m_plotManage.Attach(m_plotGateOwnerManage);
            m_plotManage.Attach(m_PlotTubeGateRelationManage);
            m_plotManage.Attach(m_PlotDataPrepare);
            m_plotViewManage.Attach(m_plotGateOwnerManage);
            m_plotViewManage.Attach(m_PlotTubeGateRelationManage);
            m_plotViewManage.Attach(m_PlotDataPrepare);
            m_plotViewManage.Attach(m_StatisticsPlotViewSettingManage);
            m_gateManage.Attach(m_plotGateOwnerManage);
            m_gateManage.Attach(m_PlotTubeGateRelationManage);
            m_gateManage.Attach(m_TubeGateVisibleManage);
            m_gateManage.Attach(m_PlotDataPrepare);
        }
        
        /// <summary>
        /// 解除观察者
        /// </summary>
        public void ObserverDetach()
        {
            // This detaches exactly the fourteen pairs that ObserverAttach registers, and the two
            // lists must be changed together.
            m_tubeManage.Detach(this.m_PlotTubeGateRelationManage);
            m_tubeManage.Detach(this.m_TubeGateVisibleManage);
            m_tubeManage.Detach(this.m_PlotDataPrepare);
            m_plotManage.Detach(m_plotGateOwnerManage);
            m_plotManage.Detach(m_PlotTubeGateRelationManage);
            m_plotManage.Detach(m_PlotDataPrepare);
            m_plotViewManage.Detach(m_plotGateOwnerManage);
            m_plotViewManage.Detach(m_PlotTubeGateRelationManage);
            m_plotViewManage.Detach(m_PlotDataPrepare);
            m_plotViewManage.Detach(m_StatisticsPlotViewSettingManage);
            m_gateManage.Detach(m_plotGateOwnerManage);
            m_gateManage.Detach(m_PlotTubeGateRelationManage);
            m_gateManage.Detach(m_TubeGateVisibleManage);
            m_gateManage.Detach(m_PlotDataPrepare);
        }

        #region ITemplate 成员

        /// <summary>
        /// 模板数据向流输出
        /// </summary>
        /// <param name="formatter">格式规则</param>
        /// <param name="stream">流对象</param>
        public void Serialize(IFormatter formatter, Stream stream)
        {
            // A single Ver1 number covers the whole block.
            Int32 version = (int)CTG_Template_Enum.PlotGate.Ver1;

            formatter.Serialize(stream, version);
            // The seven managers are written in this order followed by the layout object, and
            // Deserialize reads them in the same order; reordering either side makes earlier files
            // unreadable.
            this.m_plotManage.Serialize(formatter, stream);
            this.m_plotViewManage.Serialize(formatter, stream);
            this.m_gateManage.Serialize(formatter, stream);
            this.m_plotGateOwnerManage.Serialize(formatter, stream);
            this.m_PlotTubeGateRelationManage.Serialize(formatter, stream);
            // Tube-gate visibility is written with SerializeForTemplate but read back with its
            // ordinary Deserialize, so those two must agree on the data layout.
            this.m_TubeGateVisibleManage.SerializeForTemplate(formatter, stream);
            this.m_StatisticsPlotViewSettingManage.Serialize(formatter, stream);
            formatter.Serialize(stream, this.m_layoutInfo);
        }

        /// <summary>
        /// 模板从流向输入数据
        /// </summary>
        /// <param name="formatter">格式规则</param>
        /// <param name="stream">流对象</param>
        public void Deserialize(IFormatter formatter, Stream stream)
        {
            Int32 version = 0;
            version = (int)formatter.Deserialize(stream);

            switch (version)
            {
                case ((int)CTG_Template_Enum.PlotGate.Ver1):
                    // Notifications are off while the managers load so that observers are not told
                    // about partly loaded data.
                    Subject.AllowNotify = false;
                    try
                    {
                        this.m_plotManage.Deserialize(formatter, stream);
                        this.m_plotViewManage.Deserialize(formatter, stream);
                        this.m_gateManage.Deserialize(formatter, stream);
                        this.m_plotGateOwnerManage.Deserialize(formatter, stream);
                        this.m_PlotTubeGateRelationManage.Deserialize(formatter, stream);
                        this.m_TubeGateVisibleManage.Deserialize(formatter, stream);
                        this.StatisticsPlotViewSettingManage.Deserialize(formatter, stream);
                        m_layoutInfo = (LayoutManagerInfo)formatter.Deserialize(stream);
                    }
                    finally
                    {
                        // This sets AllowNotify to true whatever its value was before the call,
                        // including when loading throws.
                        Subject.AllowNotify = true;
                    }
                    break;

                default:
                    // Any version other than Ver1 throws before anything else is read or
                    // notifications are touched.
                    throw new SerializationException("Unreadable data version.");
            }
        }

        /// <summary>
        /// 数据更新
        /// </summary>
        public void Refresh()
        {
            // NINITIALIZE reaches the other managers only if ObserverAttach has registered them on
            // the plot view manager.
            m_plotViewManage.Notify((int)IED.HD_PlotView.NINITIALIZE);
        }

        /// <summary>
        /// 创建一个细胞分养信息
        /// </summary>
        public void New()
        {
            // 全部清空plot相关信息
            m_plotManage.DeleteAll();

            // 全部清空plotView相关信息
            m_plotViewManage.DeleteAll();

            // 全部清空gate相关信息
            m_gateManage.DeleteAll();

            // 全部清空plotGateOwner相关信息
            m_plotGateOwnerManage.DeleteAll();

            // 全部清空PlotTubeGateRelation相关信息
            m_PlotTubeGateRelationManage.DeleteAll();

            // 全部清空TubeGateVisible相关信息
            m_TubeGateVisibleManage.DeleteAll();

            // 全部清空StatisticsPlotViewSetting相关信息
            m_StatisticsPlotViewSettingManage.DeleteAll();
        }
        #endregion
    }
}
