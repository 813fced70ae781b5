namespace CTG_Template_EDC
{
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// This interface defines several base operations for template classes.
    /// </summary>
    public interface ITemplateBase
    {
        /// <summary>
        /// This method serializes the object to the stream.
        /// </summary>
        /// <param name="formatter">parameter that used to serialize</param>
        /// <param name="stream">the stream writes to</param>
        void Serialize(IFormatter formatter, Stream stream);

        /// <summary>
        /// This method deserializes from the stream.
        /// </summary>
        /// <param name="formatter">parameter that used to deserialize</param>
        /// <param name="stream">the stream read from</param>
        void Deserialize(IFormatter formatter, Stream stream);

        /// <summary>
        /// This method sets the status of the object to the new status.
        /// </summary>
        void New();
    }
}
