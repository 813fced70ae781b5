namespace CTG_Template_EDC
{
    /// <summary>
    /// This interface defines properties the Experiment needs for template usage.
    /// It also inherits ITemplateBase interface.
    /// </summary>
    public interface ITemplateExperiment : ITemplateBase
    {
        /// <summary>
        /// Gets and sets the template plot gate of the collect plot.
        /// </summary>
        ITemplatePlotGate CollectPlotGateTemplate { get; set; }

        /// <summary>
        /// Gets and sets the template plot gate of the analyze plot.
        /// </summary>
        ITemplatePlotGate AnalyzePlotGateTemplate { get; set; }

        /// <summary>
        /// Gets and sets the template cytometer parameter.
        /// </summary>
        ITemplateCytometerParameter CytometerParameterTemplate { get; set; }

        ITemplateCompensate TemplateCompensate { get; set; }

        /// <summary>
        /// Gets and sets the template tube of the collect tubes.
        /// </summary>
        ITemplateTube CollectTubeTemplate { get; set; }

        /// <summary>
        /// Gets and sets the template tube of the analyze tubes.
        /// </summary>
        ITemplateTube AnalyzeTubeTemplate { get; set; }
    }
}
