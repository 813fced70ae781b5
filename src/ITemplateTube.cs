namespace CTG_Template_EDC
{
    using CTG_Statistics_EDC;
    using CTG_Tube_EDC;


    /// <summary>
    /// This interface defines tube's properties.
    /// It also inherits ITemplateBase interface.
    /// </summary>
    public interface ITemplateTube : ITemplateBase
    {
        /// <summary>
        /// Gets and sets tube manage.
        /// </summary>
        ITubeManage TubeManage { get; set; }

        /// <summary>
        /// Gets and sets statistics tube setting manage.
        /// </summary>
        IStatisticsTubeSettingManage StatisticsTubeSettingManage { get; set; }
    }
}
