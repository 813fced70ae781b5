// Stand-in for the application's CTG_CarrierTubeAssign_EDC module (which tube stands in which well of a sample carrier),
// which is not part of this library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using CMN_Command;
using CMN_DataManage;
using CTG_Cytometer_RDC;
using CTG_SampleCarrier_EDC;
using CTG_SampleCarrier_RDC;
using CTG_Tube_EDC;
using CTG_Tube_RDC;

namespace CTG_CarrierTubeAssign_EDC
{
    /// <summary>
    /// The saved form of an assignment: the tube and the well it stands in.
    /// </summary>
    [Serializable]
    public class CarrierTubeAssignInfo
    {
        public string TubeUID { get; set; }

        public int WellIndex { get; set; }
    }

    /// <summary>
    /// The assignment of a tube to a well of a sample carrier.
    /// </summary>
    public interface ICarrierTubeAssign : IDataItem
    {
        ITube Tube { get; set; }

        ISampleCarrier SampleCarrier { get; set; }

        SampleWell Well { get; set; }
    }

    /// <summary>
    /// The manage of the assignments, with the tube and carrier manages they refer to.
    /// </summary>
    public interface ICarrierTubeAssignManage : IDataManage<ICarrierTubeAssign>
    {
        ITubeManage TubeManage { get; set; }

        ISampleCarrierManage CarrierManage { get; set; }

        /// <summary>
        /// Gets the tubes assigned to the carrier, in assignment order.
        /// </summary>
        List<ITube> GetCarrierTubeListByCarrierID(ISampleCarrier sampleCarrier);

        /// <summary>
        /// Writes one CarrierTubeAssignInfo per assignment of the carrier.
        /// </summary>
        void SerializeAsSampleCarrierTemplate(IFormatter formatter, Stream stream, ISampleCarrier sampleCarrier);

        /// <summary>
        /// Reads the saved assignments into the given list.
        /// </summary>
        void DeserializeFromSampleCarrierTemplate(IFormatter formatter, Stream stream, List<CarrierTubeAssignInfo> listCarrierTubeAssignInfo);
    }

    /// <summary>
    /// The conditions that a batch add follows to make a new sample carrier after another one.
    /// </summary>
    public interface ICreateNewSampleCarrierConditions
    {
        /// <summary>
        /// Gets and sets the carrier that the assignments of ListCarrierTubeAssign belong to.
        /// </summary>
        ISampleCarrier SampleCarrier { get; set; }

        /// <summary>
        /// Gets and sets the carrier that is made.
        /// </summary>
        ISampleCarrier NewSampleCarrier { get; set; }

        List<ITube> ListTube { get; set; }

        List<ICarrierTubeAssign> ListCarrierTubeAssign { get; set; }

        /// <summary>
        /// Makes these the conditions that the next batch add on NewSampleCarrier follows, once.
        /// </summary>
        void SetNewSampleCarrierConditions();
    }

    /// <summary>
    /// The command that adds one new tube per well of a list.
    /// </summary>
    public interface ICommand_BatchAddTubesByWellList : ICommand
    {
        bool AHCompSync { get; set; }

        CompensationInfo CompensationInfoArea { get; set; }

        CompensationInfo CompensationInfoHeight { get; set; }

        CytometerInfo CytometerInfo { get; set; }

        string TubeLocation { get; set; }

        ITubeManage TubeManage { get; set; }

        bool UseCompensation { get; set; }

        ICarrierTubeAssignManage AssignManage { get; set; }

        ISampleCarrier SampleCarrier { get; set; }

        string SampleCarrierName { get; set; }

        List<SampleWell> WellList { get; set; }

        /// <summary>
        /// Gets and sets whether the new tubes and assignments are added without notifying.
        /// </summary>
        bool UnNotifyFlg { get; set; }
    }

    internal class CarrierTubeAssign : DataItem, ICarrierTubeAssign
    {
        public ITube Tube { get; set; }

        public ISampleCarrier SampleCarrier { get; set; }

        public SampleWell Well { get; set; }
    }

    internal class CarrierTubeAssignManage : DataManage<ICarrierTubeAssign>, ICarrierTubeAssignManage
    {
        public ITubeManage TubeManage { get; set; }

        public ISampleCarrierManage CarrierManage { get; set; }

        public List<ITube> GetCarrierTubeListByCarrierID(ISampleCarrier sampleCarrier)
        {
            return GetCarrierAssignList(sampleCarrier).ConvertAll(assign => assign.Tube);
        }

        public void SerializeAsSampleCarrierTemplate(IFormatter formatter, Stream stream, ISampleCarrier sampleCarrier)
        {
            List<CarrierTubeAssignInfo> listInfo = GetCarrierAssignList(sampleCarrier).ConvertAll(assign => new CarrierTubeAssignInfo { TubeUID = assign.Tube.UID, WellIndex = assign.Well.Index });
            formatter.Serialize(stream, listInfo);
        }

        public void DeserializeFromSampleCarrierTemplate(IFormatter formatter, Stream stream, List<CarrierTubeAssignInfo> listCarrierTubeAssignInfo)
        {
            listCarrierTubeAssignInfo.AddRange((List<CarrierTubeAssignInfo>)formatter.Deserialize(stream));
        }

        private List<ICarrierTubeAssign> GetCarrierAssignList(ISampleCarrier sampleCarrier)
        {
            return CopyDataList().FindAll(assign => assign.SampleCarrier.UID == sampleCarrier.UID);
        }
    }

    internal class CreateNewSampleCarrierConditions : ICreateNewSampleCarrierConditions
    {
        /// <summary>
        /// The conditions that the next batch add on their NewSampleCarrier follows.
        /// </summary>
        internal static CreateNewSampleCarrierConditions Pending;

        public ISampleCarrier SampleCarrier { get; set; }

        public ISampleCarrier NewSampleCarrier { get; set; }

        public List<ITube> ListTube { get; set; }

        public List<ICarrierTubeAssign> ListCarrierTubeAssign { get; set; }

        public void SetNewSampleCarrierConditions()
        {
            Pending = this;
        }
    }

    internal class CTG_Command_BatchAddTubesByWellList : CMN_Command.CMN_Command, ICommand_BatchAddTubesByWellList
    {
        public bool AHCompSync { get; set; }

        public CompensationInfo CompensationInfoArea { get; set; }

        public CompensationInfo CompensationInfoHeight { get; set; }

        public CytometerInfo CytometerInfo { get; set; }

        public string TubeLocation { get; set; }

        public ITubeManage TubeManage { get; set; }

        public bool UseCompensation { get; set; }

        public ICarrierTubeAssignManage AssignManage { get; set; }

        public ISampleCarrier SampleCarrier { get; set; }

        public string SampleCarrierName { get; set; }

        public List<SampleWell> WellList { get; set; }

        public bool UnNotifyFlg { get; set; }

        /// <summary>
        /// Makes one new tube per well, with the settings of the template tube that the conditions assign to that well,
        /// else with the command's settings, and assigns it to the well.
        /// </summary>
        public override void Do()
        {
            CreateNewSampleCarrierConditions conditions = CreateNewSampleCarrierConditions.Pending;
            if (conditions != null && conditions.NewSampleCarrier == SampleCarrier)
            {
                CreateNewSampleCarrierConditions.Pending = null;
            }
            else
            {
                conditions = null;
            }

            ITube commandSettings = CTG_Tube_EDC_Factory.CreateTube();
            commandSettings.Location = TubeLocation;
            commandSettings.CytometerInfo = CytometerInfo;
            commandSettings.CompensationInfoArea = CompensationInfoArea;
            commandSettings.CompensationInfoHeight = CompensationInfoHeight;
            commandSettings.UseCompensation = UseCompensation;
            commandSettings.AHCompSync = AHCompSync;

            foreach (SampleWell well in WellList)
            {
                ICarrierTubeAssign templateAssign = conditions?.ListCarrierTubeAssign.Find(assign => assign.Well.Index == well.Index);
                ITube settings = templateAssign?.Tube ?? commandSettings;

                ITube tube = CTG_Tube_EDC_Factory.CreateTube();
                tube.Name = String.Format("{0}_{1}", SampleCarrierName, well.Index);
                tube.Location = settings.Location;
                tube.CytometerInfo = new CytometerInfo { FlowRate = settings.CytometerInfo.FlowRate };
                tube.CompensationInfoArea = new CompensationInfo(settings.CompensationInfoArea);
                tube.CompensationInfoHeight = new CompensationInfo(settings.CompensationInfoHeight);
                tube.UseCompensation = settings.UseCompensation;
                tube.AHCompSync = settings.AHCompSync;
                well.IsSample = true;

                ICarrierTubeAssign assign = CTG_CarrierTubeAssign_EDC_Factory.CreateCarrierTubeAssign();
                assign.Tube = tube;
                assign.SampleCarrier = SampleCarrier;
                assign.Well = well;
                if (UnNotifyFlg)
                {
                    TubeManage.AddWithoutNotify(tube);
                    AssignManage.AddWithoutNotify(assign);
                }
                else
                {
                    TubeManage.Add(tube);
                    AssignManage.Add(assign);
                }
            }
        }
    }

    /// <summary>
    /// The factory of the assignment objects.
    /// </summary>
    public class CTG_CarrierTubeAssign_EDC_Factory
    {
        public static ICarrierTubeAssignManage CreateCarrierTubeAssignManage()
        {
            return new CarrierTubeAssignManage();
        }

        public static ICarrierTubeAssign CreateCarrierTubeAssign()
        {
            return new CarrierTubeAssign();
        }

        public static ICreateNewSampleCarrierConditions CreateNewSampleCarrierConditions()
        {
            return new CreateNewSampleCarrierConditions();
        }
    }

    /// <summary>
    /// The factory of the assignment commands.
    /// </summary>
    public class CommandFactory
    {
        public static ICommand_BatchAddTubesByWellList CreateBatchAddTubesByWellList()
        {
            return new CTG_Command_BatchAddTubesByWellList();
        }
    }
}
