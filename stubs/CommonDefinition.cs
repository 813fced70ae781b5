// Stand-in for the application's CommonDefinition module (its shared message ids and enums), which is not part of this library.
namespace CommonDefinition
{
    /// <summary>
    /// The message ids that the subjects send.
    /// </summary>
    public static class IED
    {
        /// <summary>
        /// Messages of the sample carrier manage.
        /// </summary>
        public enum HD_SampleCarrier
        {
            NSUBJECTSTART = 1,
            NSUBJECTEND,
            NNEWADDCGATE9
        }

        /// <summary>
        /// Messages of the plot view manage.
        /// </summary>
        public enum HD_PlotView
        {
            NINITIALIZE = 101
        }
    }

    /// <summary>
    /// The kinds of sample carrier: tube racks and well plates.
    /// </summary>
    public enum EnumSampleCarrierType
    {
        Carrier_PCRTube,
        Carrier_126_2ml,
        Carrier_12_6ml,
        Carrier_24_5ml,
        T_24WELL
    }

    /// <summary>
    /// The operating modes of the plot tube gate relations.
    /// </summary>
    public enum OperateMode
    {
        TubeSettings
    }

    /// <summary>
    /// The operations that the audit trail records.
    /// </summary>
    public enum EnumOperateID
    {
        SampleCarrierOpenTemplate
    }
}
