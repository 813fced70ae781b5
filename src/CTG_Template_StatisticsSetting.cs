namespace CTG_Template_EDC
{
    using CTG_Statistics_RDC;

    using System.IO;
    using System.Runtime.Serialization;

    /// <summary>
    /// This class is the data class of the statistics setting template.
    /// It also includes the serialize and deserialize method.
    /// This class implements ITemplateStatisticsSetting interface.
    /// </summary>
    internal class CTG_Template_StatisticsSetting : CTG_Template_EDC.ITemplateStatisticsSetting
    {
        public TemplateStatisticsSettingInfo TemplateStatisticsSettingInfo { get; set; }

        /// <summary>
        /// This is the construct function for CTG_Template_StatisticsSetting class.
        /// </summary>
        public CTG_Template_StatisticsSetting()
        {
        }

        /// <summary>
        /// This is the destruct function for CTG_Template_StatisticsSetting class.
        /// </summary>
        ~CTG_Template_StatisticsSetting()
        {
        }

        /// <summary>
        /// This method serializes the object to the stream.
        /// </summary>
        /// <param name="formatter">parameter that used to serialize</param>
        /// <param name="stream">the stream writes to</param>
        public void Serialize(IFormatter formatter, Stream stream)
        {
            this.TemplateStatisticsSettingInfo.Serialize(formatter, stream);
        }

        /// <summary>
        /// This method deserializes from the stream.
        /// </summary>
        /// <param name="formatter">parameter that used to deserialize</param>
        /// <param name="stream">the stream read from</param>
        public void Deserialize(IFormatter formatter, Stream stream)
        {
            this.TemplateStatisticsSettingInfo.Deserialize(formatter, stream);
        }

        /// <summary>
        /// This method sets the status of the object to the new status.
        /// </summary>
        public void New()
        {
            this.TemplateStatisticsSettingInfo.ListStatisticsSetting.Clear();
        }
    }
}
