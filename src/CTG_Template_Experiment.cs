namespace CTG_Template_EDC
{
    using CommonDefinition;

    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// This class is used as the TemplateExperiment object. Including serialize and deserialize, clear operations.
    /// It also implements ITemplateExperiment interface.
    /// </summary>
    internal class CTG_Template_Experiment : CTG_Template_EDC.ITemplateExperiment
    {
        private string m_cytometerType = string.Empty;
        private ITemplateCytometerParameter m_cytometerParaTemplate = CTG_Template_EDC_Factory.CreateTemplateCytometerParameter();
        private ITemplatePlotGate m_collectPlotGateTemplate = CTG_Template_EDC_Factory.CreateTemplatePlotGate();
        private ITemplatePlotGate m_analyzePlotGateTemplate = CTG_Template_EDC_Factory.CreateTemplatePlotGate();
        private ITemplateCompensate m_TemplateCompensate = CTG_Template_EDC_Factory.CreatTemplateCompensate();
        private ITemplateTube m_collectTubeTemplate = CTG_Template_EDC_Factory.CreateTemplateTube();
        private ITemplateTube m_analyzeTubeTemplate = CTG_Template_EDC_Factory.CreateTemplateTube();

        /// <summary>
        /// Gets and sets the template tube information of the collect tube.
        /// </summary>
        public ITemplateTube CollectTubeTemplate
        {
            get
            {
                return this.m_collectTubeTemplate;
            }

            set
            {
                this.m_collectTubeTemplate = value;
            }
        }

        /// <summary>
        /// Gets and sets the template tube information of the analyze tube.
        /// </summary>
        public ITemplateTube AnalyzeTubeTemplate
        {
            get
            {
                return this.m_analyzeTubeTemplate;
            }

            set
            {
                this.m_analyzeTubeTemplate = value;
            }
        }

        /// <summary>
        /// Gets and sets the template cytometer parameter.
        /// </summary>
        public ITemplateCytometerParameter CytometerParameterTemplate
        {
            get
            {
                return this.m_cytometerParaTemplate;
            }

            set
            {
                this.m_cytometerParaTemplate = value;
            }
        }

        /// <summary>
        /// Gets and sets the template plot gate of the collect plot.
        /// </summary>
        public ITemplatePlotGate CollectPlotGateTemplate
        {
            get
            {
                return this.m_collectPlotGateTemplate;
            }

            set
            {
                this.m_collectPlotGateTemplate = value;
            }
        }

        /// <summary>
        /// Gets and sets the template plot gate of the analzye plot.
        /// </summary>
        public ITemplatePlotGate AnalyzePlotGateTemplate
        {
            get
            {
                return this.m_analyzePlotGateTemplate;
            }

            set
            {
                this.m_analyzePlotGateTemplate = value;
            }
        }

        public ITemplateCompensate TemplateCompensate
        {
            get
            {
                return this.m_TemplateCompensate;
            }

            set
            {
                this.m_TemplateCompensate = value;
            }
        }

        /// <summary>
        /// This method serializes the object to the stream.
        /// </summary>
        /// <param name="formatter">parameter that used to serialize</param>
        /// <param name="stream">the stream writes to</param>
        public void Serialize(IFormatter formatter, Stream stream)
        {
            Int32 i_version = 1;

            formatter.Serialize(stream, i_version);

            this.m_cytometerParaTemplate.Serialize(formatter, stream);
            this.m_collectTubeTemplate.Serialize(formatter, stream);
            this.m_analyzeTubeTemplate.Serialize(formatter, stream);

            this.m_collectPlotGateTemplate.Serialize(formatter, stream);
            this.m_analyzePlotGateTemplate.Serialize(formatter, stream);
            this.m_TemplateCompensate.Serialize(formatter, stream);
        }

        /// <summary>
        /// This method deserializes from the stream.
        /// </summary>
        /// <param name="formatter">parameter that used to deserialize</param>
        /// <param name="stream">the stream read from</param>
        public void Deserialize(IFormatter formatter, Stream stream)
        {
            Int32 i_version = 0;

            i_version = (Int32)formatter.Deserialize(stream);

            switch (i_version)
            {
                case 1:

                    this.m_cytometerParaTemplate.Deserialize(formatter, stream);
                    this.m_collectTubeTemplate.Deserialize(formatter, stream);
                    this.m_analyzeTubeTemplate.Deserialize(formatter, stream);

                    this.m_collectPlotGateTemplate.Deserialize(formatter, stream);
                    this.m_analyzePlotGateTemplate.Deserialize(formatter, stream);
                    this.m_TemplateCompensate.Deserialize(formatter, stream);
                    break;
                default:
                    throw new SerializationException("Unreadable data version.");
            }
        }

        /// <summary>
        /// This method sets the status of the object to the new status.
        /// </summary>
        public void New()
        {
        }

        /// <summary>
        /// This is the construct function for CTG_Template_Experiment class.
        /// </summary>
        public CTG_Template_Experiment()
        {
        }
    }
}
