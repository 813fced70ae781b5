namespace CTG_Template_EDC
{
    /// <summary>
    /// This class is the definition of the extend name.
    /// </summary>
    public static class CTG_Template_FileExtName
    {
        #region =====EXPERIMENT  XITM======

        /// <summary>
        /// Gets the experiment extension name.
        /// </summary> 
        public static string TemplateExtFileName_Experiment
        {
            get { return ".xitm"; }
        }

        /// <summary>
        /// Gets the experiment file type.
        /// </summary>
        public static string TemplateFileType_Experiment
        {
            get { return "Experiment Template"; }
        }

        #endregion

        #region =====COLLECT PLOT CLTPLOTTEMPLATE======

        /// <summary>
        /// Gets the collect plot extension name.
        /// </summary> 
        public static string TemplateExtFileName_CollectPlot
        {
            get { return ".cltplottemplate"; }
        }

        /// <summary>
        /// Gets the collect plot file type.
        /// </summary>
        public static string TemplateFileType_CollectPlot
        {
            get { return "Collect Plot Template"; }
        }

        #endregion

        #region =====ANALYZE PLOT ANLYZPLOTTEMPLATE======

        /// <summary>
        /// Gets the analyze plot extension name.
        /// </summary> 
        public static string TemplateExtFileName_AnalyzePlot
        {
            get { return ".anlyzplottemplate"; }
        }

        /// <summary>
        /// Gets the analyze plot file type.
        /// </summary>
        public static string TemplateFileType_AnalyzePlot
        {
            get { return "Analyze Plot Template"; }
        }
        #endregion

        #region =====Statistics STATISTEMPLATE======

        /// <summary>
        /// Gets the statistics extension name.
        /// </summary> 
        public static string TemplateExtFileName_StatisticsSetting
        {
            get { return ".statistemplate"; }
        }

        /// <summary>
        /// Gets the statistics file type.
        /// </summary>
        public static string TemplateFileType_StatisticsSetting
        {
            get { return "Statistics Setting Template"; }
        }
        #endregion

        #region =====CYTOMETER CYTPTEMPLATE======

        /// <summary>
        /// Gets the cytometer parameter extension name.
        /// </summary> 
        public static string TemplateExtFileName_CytometerParameter
        {
            get { return ".cytptemplate"; }
        }

        /// <summary>
        /// Gets the cytometer parameter file type.
        /// </summary>
        public static string TemplateFileType_CytometerParameter
        {
            get { return "Cytometer Parameter Template"; }
        }
        #endregion

        #region =====COMPENSATI COMPTEMPLATE======

        /// <summary>
        /// Gets the compensate extension name.
        /// </summary> 
        public static string TemplateExtFileName_Compensate
        {
            get { return ".comptemplate"; }
        }

        /// <summary>
        /// Gets the compensate file type.
        /// </summary>
        public static string TemplateFileType_Compensate
        {
            get { return "Compensate Template"; }
        }
        #endregion

        #region =====SAMPLECARRIER SCTM======

        /// <summary>
        /// Gets the sample carrier extension name.
        /// </summary> 
        public static string TemplateExtFileName_SampleCarrier
        {
            get { return ".sctm"; }
        }

        /// <summary>
        /// Gets the sample carrier file type.
        /// </summary>
        public static string TemplateFileType_SampleCarrier
        {
            get { return "Sample Carrier Template"; }
        }
        #endregion

        /// <summary>
        /// Gets the Panel extension name.
        /// </summary> 
        public static string TemplateExtFileName_PanelExperiment
        {
            get { return ".xitpm"; }
        }
    }
}
