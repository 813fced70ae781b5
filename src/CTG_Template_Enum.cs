namespace CTG_Template_EDC
{
    /// <summary>
    /// This class holds the data versions of the template files.
    /// </summary>
    public class CTG_Template_Enum
    {
        /// <summary>
        /// Data versions of the compensation template.
        /// </summary>
        public enum Compensate
        {
            Ver1 = 1,
            Ver2,
            Ver3
        }

        /// <summary>
        /// Data versions of the cytometer parameter template.
        /// </summary>
        public enum Cytometer
        {
            Ver1 = 1
        }

        /// <summary>
        /// Data versions of the plot gate template.
        /// </summary>
        public enum PlotGate
        {
            Ver1 = 1
        }
    }
}
