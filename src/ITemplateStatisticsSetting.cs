namespace CTG_Template_EDC
{
    using CTG_Statistics_RDC;


    /// <summary>
    /// This interface definds statistics setting template's properties.
    /// </summary>
    public interface ITemplateStatisticsSetting : ITemplateBase
    {
        /// <summary>
        /// Gets and sets the statistics setting template information.
        /// </summary>
        TemplateStatisticsSettingInfo TemplateStatisticsSettingInfo { get; set; }
    }
}
