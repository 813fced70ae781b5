// Stand-in for the application's cytometer modules (CTG_Cytometer_RDC, CTG_Cytometer_EDC), which are not part of this library.
// ICytometer is the instrument, a device: a plain stand-in with no members.
using System;

namespace CTG_Cytometer_RDC
{
    /// <summary>
    /// The instrument settings a tube is measured with.
    /// </summary>
    [Serializable]
    public class CytometerInfo
    {
        /// <summary>
        /// Gets and sets the sample flow rate.
        /// </summary>
        public int FlowRate { get; set; }
    }
}

namespace CTG_Cytometer_EDC
{
    /// <summary>
    /// The flow cytometer instrument.
    /// </summary>
    public interface ICytometer
    {
    }
}
