// Stand-in for the application's sample carrier modules (CTG_SampleCarrier_RDC, CTG_SampleCarrier_EDC): tube racks and
// well plates, which are not part of this library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using CMN_DataManage;
using CommonDefinition;

namespace CTG_SampleCarrier_RDC
{
    /// <summary>
    /// The information of a sample carrier.
    /// </summary>
    [Serializable]
    public class SampleCarrierInfo
    {
        public string UID { get; set; } = Guid.NewGuid().ToString();

        public string Name { get; set; } = String.Empty;

        public EnumSampleCarrierType SampleCarrierType { get; set; }

        public int CurrentWellIndex { get; set; }
    }

    /// <summary>
    /// A well of a sample carrier: a tube position of a rack, or a well of a plate.
    /// </summary>
    [Serializable]
    public class SampleWell
    {
        public int Index { get; set; }

        /// <summary>
        /// Gets and sets whether the well holds a sample.
        /// </summary>
        public bool IsSample { get; set; }

        /// <summary>
        /// Gets and sets whether the well is a target of the auto record.
        /// </summary>
        public bool IsAutoRecord { get; set; }

        /// <summary>
        /// Gets and sets the place of the well in the auto record sequence, from 1.
        /// </summary>
        public int AutoRecordSeq { get; set; }
    }
}

namespace CTG_SampleCarrier_EDC
{
    using CTG_SampleCarrier_RDC;

    /// <summary>
    /// A sample carrier and its wells.
    /// </summary>
    public interface ISampleCarrier : IDataItem
    {
        SampleCarrierInfo SampleCarrierInfo { get; }

        void ChangeUID(string uid);

        SampleWell FindWellByIndex(int index);

        /// <summary>
        /// Gets the wells that hold a sample, by index.
        /// </summary>
        List<SampleWell> GetSampleWellList();

        /// <summary>
        /// Makes every sample well a target of the auto record.
        /// </summary>
        void SetAllSampleWellToAutoRecord();

        /// <summary>
        /// Numbers the auto record targets 1..n in index order.
        /// </summary>
        void UpdateAutoRecordTargetSeq();
    }

    /// <summary>
    /// The manage of the sample carriers.
    /// </summary>
    public interface ISampleCarrierManage : IDataManage<ISampleCarrier>
    {
        /// <summary>
        /// Gets the current well.
        /// </summary>
        SampleWell CurrentWell { get; }

        /// <summary>
        /// Makes the well of the carrier the current one.
        /// </summary>
        void SetCurrentWell(ISampleCarrier sampleCarrier, SampleWell well);

        /// <summary>
        /// Writes the information and the wells of the carrier.
        /// </summary>
        void SerializeAsSampleCarrierTemplate(IFormatter formatter, Stream stream, ISampleCarrier sampleCarrier);

        /// <summary>
        /// Reads an information and wells into the carrier, in place of its own.
        /// </summary>
        void DeserializeFromSampleCarrierTemplate(IFormatter formatter, Stream stream, ISampleCarrier sampleCarrier);
    }

    internal class SampleCarrier : ISampleCarrier
    {
        public SampleCarrierInfo SampleCarrierInfo { get; set; } = new SampleCarrierInfo();

        public List<SampleWell> WellList { get; set; } = new List<SampleWell>();

        public string UID
        {
            get { return SampleCarrierInfo.UID; }
        }

        public string Name
        {
            get { return SampleCarrierInfo.Name; }
            set { SampleCarrierInfo.Name = value; }
        }

        public void ChangeUID(string uid)
        {
            SampleCarrierInfo.UID = uid;
        }

        public SampleWell FindWellByIndex(int index)
        {
            return WellList.Find(well => well.Index == index);
        }

        public List<SampleWell> GetSampleWellList()
        {
            return WellList.Where(well => well.IsSample).OrderBy(well => well.Index).ToList();
        }

        public void SetAllSampleWellToAutoRecord()
        {
            foreach (SampleWell well in GetSampleWellList())
            {
                well.IsAutoRecord = true;
            }
        }

        public void UpdateAutoRecordTargetSeq()
        {
            int seq = 0;
            foreach (SampleWell well in WellList.Where(well => well.IsAutoRecord).OrderBy(well => well.Index))
            {
                well.AutoRecordSeq = ++seq;
            }
        }
    }

    internal class SampleCarrierManage : DataManage<ISampleCarrier>, ISampleCarrierManage
    {
        public SampleWell CurrentWell { get; private set; }

        public void SetCurrentWell(ISampleCarrier sampleCarrier, SampleWell well)
        {
            CurrentWell = well;
            sampleCarrier.SampleCarrierInfo.CurrentWellIndex = well.Index;
        }

        public void SerializeAsSampleCarrierTemplate(IFormatter formatter, Stream stream, ISampleCarrier sampleCarrier)
        {
            formatter.Serialize(stream, sampleCarrier.SampleCarrierInfo);
            formatter.Serialize(stream, ((SampleCarrier)sampleCarrier).WellList);
        }

        public void DeserializeFromSampleCarrierTemplate(IFormatter formatter, Stream stream, ISampleCarrier sampleCarrier)
        {
            SampleCarrier carrier = (SampleCarrier)sampleCarrier;
            carrier.SampleCarrierInfo = (SampleCarrierInfo)formatter.Deserialize(stream);
            carrier.WellList = (List<SampleWell>)formatter.Deserialize(stream);
        }
    }

    /// <summary>
    /// The factory of the sample carrier objects.
    /// </summary>
    public class CTG_SampleCarrier_EDC_Factory
    {
        public static ISampleCarrierManage CreateSampleCarrierManage()
        {
            return new SampleCarrierManage();
        }

        /// <summary>
        /// Creates a carrier of the type, with as many wells as the type's name says.
        /// </summary>
        public static ISampleCarrier CreateSampleCarrier(EnumSampleCarrierType sampleCarrierType)
        {
            SampleCarrier sampleCarrier = new SampleCarrier();
            sampleCarrier.SampleCarrierInfo.SampleCarrierType = sampleCarrierType;
            int wellCount = sampleCarrierType switch
            {
                EnumSampleCarrierType.Carrier_PCRTube => 96,
                EnumSampleCarrierType.Carrier_126_2ml => 126,
                EnumSampleCarrierType.Carrier_12_6ml => 12,
                _ => 24
            };
            for (int i = 0; i < wellCount; i++)
            {
                sampleCarrier.WellList.Add(new SampleWell { Index = i });
            }
            return sampleCarrier;
        }
    }
}
