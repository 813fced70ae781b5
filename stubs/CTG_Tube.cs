// Stand-in for the application's tube modules (CTG_Tube_RDC, CTG_Tube_EDC), which are not part of this library.
// A tube here holds its settings only, no measured events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using CMN_DataManage;
using CTG_Cytometer_RDC;

namespace CTG_Tube_RDC
{
    /// <summary>
    /// The compensation of a tube: its channels and their spillover matrix.
    /// </summary>
    [Serializable]
    public class CompensationInfo
    {
        /// <summary>
        /// Creates a compensation over the given count of unnamed channels, with no spillover.
        /// </summary>
        public CompensationInfo(int channelCount)
        {
            InitMatrix(new List<string>(new string[channelCount]));
        }

        /// <summary>
        /// Creates a deep copy of a compensation.
        /// </summary>
        public CompensationInfo(CompensationInfo compensationInfo)
        {
            ArrayChannelName = (string[])compensationInfo.ArrayChannelName.Clone();
            CompensationMatrix = (double[,])compensationInfo.CompensationMatrix.Clone();
        }

        /// <summary>
        /// Gets the channel names.
        /// </summary>
        public string[] ArrayChannelName { get; private set; }

        /// <summary>
        /// Gets the spillover matrix, channel by channel.
        /// </summary>
        public double[,] CompensationMatrix { get; private set; }

        /// <summary>
        /// Sets the channels and an identity matrix over them: no spillover.
        /// </summary>
        public void InitMatrix(List<string> listChannelName)
        {
            ArrayChannelName = listChannelName.ToArray();
            CompensationMatrix = new double[ArrayChannelName.Length, ArrayChannelName.Length];
            for (int i = 0; i < ArrayChannelName.Length; i++)
            {
                CompensationMatrix[i, i] = 1;
            }
        }
    }
}

namespace CTG_Tube_EDC
{
    using CTG_Tube_RDC;

    /// <summary>
    /// A sample tube and its settings.
    /// </summary>
    public interface ITube : IDataItem
    {
        bool IsSelected { get; set; }

        bool IsFCSImport { get; set; }

        string Location { get; set; }

        CytometerInfo CytometerInfo { get; set; }

        CompensationInfo CompensationInfoArea { get; set; }

        CompensationInfo CompensationInfoHeight { get; set; }

        bool UseCompensation { get; set; }

        bool AHCompSync { get; set; }

        void Serialize_NoEventData(IFormatter formatter, Stream stream);

        void Deserialize_NoEventData(IFormatter formatter, Stream stream);
    }

    /// <summary>
    /// The manage of the tubes.
    /// </summary>
    public interface ITubeManage : IDataManage<ITube>
    {
        /// <summary>
        /// Writes the count of the given tubes, then each tube.
        /// </summary>
        void Serialize_TemplateTubeNoEventData(List<ITube> listTube, IFormatter formatter, Stream stream);

        /// <summary>
        /// Reads the tubes into the given list only.
        /// </summary>
        void Deserialize_TemplateTubeNoEventData(List<ITube> listTube, IFormatter formatter, Stream stream);
    }

    [Serializable]
    internal class Tube : DataItem, ITube
    {
        public bool IsSelected { get; set; }

        public bool IsFCSImport { get; set; }

        public string Location { get; set; } = String.Empty;

        public CytometerInfo CytometerInfo { get; set; } = new CytometerInfo();

        public CompensationInfo CompensationInfoArea { get; set; } = new CompensationInfo(0);

        public CompensationInfo CompensationInfoHeight { get; set; } = new CompensationInfo(0);

        public bool UseCompensation { get; set; }

        public bool AHCompSync { get; set; }

        public void Serialize_NoEventData(IFormatter formatter, Stream stream)
        {
            formatter.Serialize(stream, 1);
            formatter.Serialize(stream, UID);
            formatter.Serialize(stream, Name);
            formatter.Serialize(stream, IsSelected);
            formatter.Serialize(stream, IsFCSImport);
            formatter.Serialize(stream, Location);
            formatter.Serialize(stream, CytometerInfo);
            formatter.Serialize(stream, CompensationInfoArea);
            formatter.Serialize(stream, CompensationInfoHeight);
            formatter.Serialize(stream, UseCompensation);
            formatter.Serialize(stream, AHCompSync);
        }

        public void Deserialize_NoEventData(IFormatter formatter, Stream stream)
        {
            int version = (int)formatter.Deserialize(stream);
            switch (version)
            {
                case 1:
                    UID = (string)formatter.Deserialize(stream);
                    Name = (string)formatter.Deserialize(stream);
                    IsSelected = (bool)formatter.Deserialize(stream);
                    IsFCSImport = (bool)formatter.Deserialize(stream);
                    Location = (string)formatter.Deserialize(stream);
                    CytometerInfo = (CytometerInfo)formatter.Deserialize(stream);
                    CompensationInfoArea = (CompensationInfo)formatter.Deserialize(stream);
                    CompensationInfoHeight = (CompensationInfo)formatter.Deserialize(stream);
                    UseCompensation = (bool)formatter.Deserialize(stream);
                    AHCompSync = (bool)formatter.Deserialize(stream);
                    break;
                default:
                    throw new SerializationException("Unreadable data version.");
            }
        }
    }

    internal class TubeManage : DataManage<ITube>, ITubeManage
    {
        public void Serialize_TemplateTubeNoEventData(List<ITube> listTube, IFormatter formatter, Stream stream)
        {
            formatter.Serialize(stream, listTube.Count);
            foreach (ITube tube in listTube)
            {
                tube.Serialize_NoEventData(formatter, stream);
            }
        }

        public void Deserialize_TemplateTubeNoEventData(List<ITube> listTube, IFormatter formatter, Stream stream)
        {
            int count = (int)formatter.Deserialize(stream);
            for (int i = 0; i < count; i++)
            {
                ITube tube = CTG_Tube_EDC_Factory.CreateTube();
                tube.Deserialize_NoEventData(formatter, stream);
                listTube.Add(tube);
            }
        }
    }

    /// <summary>
    /// The factory of the tube objects.
    /// </summary>
    public class CTG_Tube_EDC_Factory
    {
        public static ITubeManage CreateTubeManage()
        {
            return new TubeManage();
        }

        public static ITube CreateTube()
        {
            return new Tube();
        }
    }
}
