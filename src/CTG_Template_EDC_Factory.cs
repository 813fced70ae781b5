namespace CTG_Template_EDC
{
    /// <summary>
    /// This is the factory class which create template objects in the project.
    /// </summary>
    public class CTG_Template_EDC_Factory
    {
        /// <summary>
        /// This method creates template experiment object.
        /// </summary>
        /// <returns>the template object</returns>
        public static ITemplateExperiment CreateTemplateExperiment()
        {
            return new CTG_Template_Experiment();
        }

        /// <summary>
        /// This method creates template tube object.
        /// </summary>
        /// <returns>the template tube object</returns>
        public static ITemplateTube CreateTemplateTube()
        {
            return new CTG_Template_Tube();
        }

        /// <summary>
        /// This method creates template cytometer parameters object.
        /// </summary>
        /// <returns>the template cytometer parameters object</returns>
        public static ITemplateCytometerParameter CreateTemplateCytometerParameter()
        {
            return new CTG_Template_CytometerParameter();
        }

        /// <summary>
        /// This method creates template plotGate object.
        /// </summary>
        /// <returns>the template plotGate object</returns>
        public static ITemplatePlotGate CreateTemplatePlotGate()
        {
            return new CTG_Template_PlotGate();
        }

        /// <summary>
        /// This method creates template statistics setting object.
        /// </summary>
        /// <returns>the template statistics setting object</returns>
        public static ITemplateStatisticsSetting CreateTemplateStatisticsSetting()
        {
            return new CTG_Template_StatisticsSetting();
        }

        public static ITemplateCompensate CreatTemplateCompensate()
        {
            return new CTG_Template_Compensate();
        }

        /// <summary>
        /// This method creates ITemplateSampleCarrier interface object.
        /// </summary>
        /// <returns>the ITemplateSampleCarrier object</returns>
        public static ITemplateSampleCarrier CreateTemplateSampleCarrier()
        {
            return new CTG_Template_SampleCarrier();
        }
    }
}
