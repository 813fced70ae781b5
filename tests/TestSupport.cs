using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using CMN_Patterns.Observer;
using CTG_Template_EDC;
using Xunit;

// Subject.AllowNotify and the audit trail are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CTG_Template_EDC.Tests
{
    /// <summary>
    /// Writes templates to memory streams and reads them back.
    /// </summary>
    internal static class TemplateStream
    {
        public static MemoryStream Write(Action<IFormatter, Stream> write)
        {
            MemoryStream stream = new MemoryStream();
            write(new BinaryFormatter(), stream);
            stream.Position = 0;
            return stream;
        }

        public static void RoundTrip(ITemplateBase source, ITemplateBase target)
        {
            using (MemoryStream stream = Write(source.Serialize))
            {
                target.Deserialize(new BinaryFormatter(), stream);
            }
        }
    }

    /// <summary>
    /// Records the messages of the subjects it is attached to.
    /// </summary>
    internal class MessageRecorder : IObserver
    {
        public List<int> Messages { get; } = new List<int>();

        public void Update(Subject subject, int message)
        {
            Messages.Add(message);
        }
    }
}
