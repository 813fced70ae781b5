/*
 * Checks that a sample carrier with its tube assignments survives a save to a template file and an
 * open into a freshly built set of manages. Each test builds a carrier, adds tubes to chosen wells
 * through the batch-add command, and saves through the save command to its own temporary path. It
 * then opens through the open command, with a message recorder attached to the carrier manage and
 * a tube-count callback. The open command hands failures to a callback that collects them, so
 * tests assert on that list, the recorded messages, the manages' contents and the last audit-trail
 * log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using CommonDefinition;
using CTG_AuditTrail_EDC;
using CTG_AuditTrail_EDC.RecordInfo;
using CTG_CarrierTubeAssign_EDC;
using CTG_Cytometer_RDC;
using CTG_SampleCarrier_EDC;
using CTG_SampleCarrier_RDC;
using CTG_Tube_EDC;
using CTG_Tube_RDC;
using Xunit;

namespace CTG_Template_EDC.Tests
{
    public class SampleCarrierTemplateTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so a fresh GUID gives each test its own
        /// file and tests never read each other's templates.
        /// </summary>
        private readonly string m_templateFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + CTG_Template_FileExtName.TemplateExtFileName_SampleCarrier);

        public void Dispose()
        {
            // File.Delete does not throw for an absent file, so cleanup also works after tests
            // that delete the file or never create it.
            File.Delete(m_templateFilePath);
        }

        /// <summary>
        /// Creates the manages of an application, as it joins them.
        /// </summary>
        private static ICarrierTubeAssignManage CreateApplication()
        {
            // Later steps reach the tube and carrier manages only through the assign manage, so
            // both are set on it here.
            ICarrierTubeAssignManage assignManage = CTG_CarrierTubeAssign_EDC_Factory.CreateCarrierTubeAssignManage();
            assignManage.TubeManage = CTG_Tube_EDC_Factory.CreateTubeManage();
            assignManage.CarrierManage = CTG_SampleCarrier_EDC_Factory.CreateSampleCarrierManage();
            return assignManage;
        }

        /// <summary>
        /// flowRate sets the flow rate and the channel count of both compensations, and turns
        /// compensation on above 1. Flow rate 5 gives 5 channels with compensation on; flow rate 1
        /// gives 1 channel with it off, so the two tubes stay distinguishable after reopening.
        /// </summary>
        private static void AddTube(ICarrierTubeAssignManage assignManage, ISampleCarrier carrier, int wellIndex, string location, int flowRate)
        {
            ICommand_BatchAddTubesByWellList batchAdd = CTG_CarrierTubeAssign_EDC.CommandFactory.CreateBatchAddTubesByWellList();
            batchAdd.TubeManage = assignManage.TubeManage;
            batchAdd.AssignManage = assignManage;
            batchAdd.SampleCarrier = carrier;
            batchAdd.SampleCarrierName = carrier.Name;
            batchAdd.WellList = new List<SampleWell> { carrier.FindWellByIndex(wellIndex) };
            batchAdd.TubeLocation = location;
            batchAdd.CytometerInfo = new CytometerInfo { FlowRate = flowRate };
            batchAdd.CompensationInfoArea = new CompensationInfo(flowRate);
            batchAdd.CompensationInfoHeight = new CompensationInfo(flowRate);
            batchAdd.UseCompensation = flowRate > 1;
            batchAdd.Do();
        }

        /// <summary>
        /// The tube for well 7 is added before the one for well 2, so the order 2, 7 the open test
        /// expects is not just insertion order. The name "Saved" and current well 7 let that test
        /// check what is reset and what is kept.
        /// </summary>
        private ICarrierTubeAssignManage SaveCarrier(EnumSampleCarrierType sampleCarrierType)
        {
            ICarrierTubeAssignManage assignManage = CreateApplication();
            ISampleCarrier carrier = CTG_SampleCarrier_EDC_Factory.CreateSampleCarrier(sampleCarrierType);
            carrier.Name = "Saved";
            assignManage.CarrierManage.Add(carrier);
            assignManage.CarrierManage.Current = carrier;
            AddTube(assignManage, carrier, 7, "Rack B", 5);
            AddTube(assignManage, carrier, 2, "Rack A", 1);
            assignManage.CarrierManage.SetCurrentWell(carrier, carrier.FindWellByIndex(7));

            ICommand_SaveSampleCarrierTemplate save = CommandFactory.CreateSaveSampleCarrierTemplate();
            save.TemplateFilePath = m_templateFilePath;
            save.CarrierTubeAssignManage = assignManage;
            // Rethrowing from the callback makes any save failure fail the calling test at once.
            save.SavedAsSampleCarrierTemplateEvent = ex => throw ex;
            save.Do();
            return assignManage;
        }

        /// <summary>
        /// The recorder is attached before Do so it captures every message the open sends; the
        /// returned list holds whatever the open command passed to its callback.
        /// </summary>
        private List<Exception> Open(ICarrierTubeAssignManage assignManage, MessageRecorder recorder, CheckTubeCountEventHandel checkTubeCount)
        {
            List<Exception> exceptions = new List<Exception>();
            assignManage.CarrierManage.Attach(recorder);
            ICommand_OpenSampleCarrierTemplate open = CommandFactory.CreateOpenSampleCarrierTemplate();
            open.TemplateFilePath = m_templateFilePath;
            open.CarrierTubeAssignManage = assignManage;
            open.CheckTubeCount = checkTubeCount;
            open.OpenedFromSampleCarrierTemplate = exceptions.Add;
            open.Do();
            return exceptions;
        }

        /// <summary>
        /// Asserting the operation id before the cast makes a wrong last entry fail with a clear
        /// assertion rather than a cast error.
        /// </summary>
        private static RecordKeySampleCarrier LastRecordKey()
        {
            IAuditTrailLog log = CTG_AuditTrail_EDC_Factory.AuditTrailManage.AuditTrailLogList.Last();
            Assert.Equal(EnumOperateID.SampleCarrierOpenTemplate, log.OperateID);
            return (RecordKeySampleCarrier)log.RecordKey;
        }

        [Fact]
        public void SaveAndOpen_InAFreshApplication_MakesANewCarrierWithTheSavedTubeSettings()
        {
            ICarrierTubeAssignManage saved = SaveCarrier(EnumSampleCarrierType.T_24WELL);
            ICarrierTubeAssignManage assignManage = CreateApplication();
            MessageRecorder recorder = new MessageRecorder();

            // The callback accepts only 2, the number of tubes saved; the failure test shows that
            // a refusal ends the open with an exception.
            Assert.Empty(Open(assignManage, recorder, tubeCount => tubeCount == 2));

            ISampleCarrier carrier = Assert.Single(assignManage.CarrierManage.CopyDataList());
            // The carrier gets a new UID and an empty name but keeps its type; T_24WELL falls to
            // the factory's default arm, so wells 0 to 23 exist and 24 does not.
            Assert.NotEqual(saved.CarrierManage.Current.UID, carrier.UID);
            Assert.Same(carrier, assignManage.CarrierManage.Current);
            Assert.Equal(String.Empty, carrier.SampleCarrierInfo.Name);
            Assert.Equal(EnumSampleCarrierType.T_24WELL, carrier.SampleCarrierInfo.SampleCarrierType);
            Assert.NotNull(carrier.FindWellByIndex(23));
            Assert.Null(carrier.FindWellByIndex(24));
            List<SampleWell> sampleWells = carrier.GetSampleWellList();
            Assert.Equal(new[] { 2, 7 }, sampleWells.Select(well => well.Index));
            Assert.All(sampleWells, well => Assert.True(well.IsAutoRecord));
            // Both sample wells are auto-record targets, numbered 1 and 2 in index order.
            Assert.Equal(new[] { 1, 2 }, sampleWells.Select(well => well.AutoRecordSeq));
            Assert.Equal(7, assignManage.CarrierManage.CurrentWell.Index);

            List<ICarrierTubeAssign> assigns = assignManage.CopyDataList();
            Assert.Equal(new[] { 2, 7 }, assigns.Select(assign => assign.Well.Index));
            Assert.All(assigns, assign => Assert.Same(carrier, assign.SampleCarrier));
            // The tube manage holds exactly the assigned tubes, and none of their UIDs match a
            // saved tube's UID.
            Assert.Equal(assigns.Select(assign => assign.Tube), assignManage.TubeManage.CopyDataList());
            Assert.Empty(assigns.Select(assign => assign.Tube.UID).Intersect(saved.TubeManage.CopyDataList().Select(tube => tube.UID)));
            Assert.Equal(new[] { "Rack A", "Rack B" }, assigns.Select(assign => assign.Tube.Location));
            // Values follow well order: well 2 has "Rack A" and flow rate 1, well 7 has "Rack B"
            // and flow rate 5.
            Assert.Equal(new[] { 1, 5 }, assigns.Select(assign => assign.Tube.CytometerInfo.FlowRate));
            Assert.Equal(new[] { 1, 5 }, assigns.Select(assign => assign.Tube.CompensationInfoArea.ArrayChannelName.Length));
            Assert.Equal(new[] { false, true }, assigns.Select(assign => assign.Tube.UseCompensation));

            RecordKeySampleCarrier recordKey = LastRecordKey();
            Assert.Equal(new[] { carrier.SampleCarrierInfo.UID }, CTG_AuditTrail_EDC_Factory.AuditTrailManage.AuditTrailLogList.Last().Index);
            Assert.Equal(String.Empty, recordKey.CarrierName);
            Assert.Equal(RecordKeySampleCarrier.EnumCarrierType.CarrierType_Plate, recordKey.CarrierType);
            // A successful open sends the middle message between start and end; a failed one sends
            // only start and end.
            Assert.Equal(new[] { (int)IED.HD_SampleCarrier.NSUBJECTSTART, (int)IED.HD_SampleCarrier.NNEWADDCGATE9, (int)IED.HD_SampleCarrier.NSUBJECTEND }, recorder.Messages);
        }

        [Fact]
        public void Open_LogsARackOfTubesAsTubeType()
        {
            // A 12-position rack is logged as the tube type, unlike the 24-well plate logged as
            // the plate type in the first test.
            SaveCarrier(EnumSampleCarrierType.Carrier_12_6ml);

            Open(CreateApplication(), new MessageRecorder(), tubeCount => true);

            Assert.Equal(RecordKeySampleCarrier.EnumCarrierType.CarrierType_Tube, LastRecordKey().CarrierType);
        }

        [Fact]
        public void Open_RefusedCountMissingOrUnreadableFile_ReachesTheCallbackAndAddsNothing()
        {
            SaveCarrier(EnumSampleCarrierType.T_24WELL);
            // Failures run in order on the same path, each replacing the file state left by the
            // one before: first the valid file is left as it is, then deleted, then plain text,
            // then a stream holding an unrelated object.
            Action[] failures =
            {
                () => { },
                () => File.Delete(m_templateFilePath),
                () => File.WriteAllText(m_templateFilePath, "no template"),
                () => File.WriteAllBytes(m_templateFilePath, TemplateStream.Write((formatter, stream) => formatter.Serialize(stream, new Version(1, 0))).ToArray()),
            };
            // Indexed in step with the failures above.
            Type[] exceptionTypes = { typeof(ArgumentOutOfRangeException), typeof(FileNotFoundException), typeof(SerializationException), typeof(SerializationException) };

            for (int i = 0; i < failures.Length; i++)
            {
                failures[i]();
                ICarrierTubeAssignManage assignManage = CreateApplication();
                MessageRecorder recorder = new MessageRecorder();

                // tubeCount < 2 refuses the saved count of 2, so the first case fails only because
                // of this callback.
                Exception exception = Assert.Single(Open(assignManage, recorder, tubeCount => tubeCount < 2));

                Assert.IsType(exceptionTypes[i], exception);
                Assert.Equal(new[] { (int)IED.HD_SampleCarrier.NSUBJECTSTART, (int)IED.HD_SampleCarrier.NSUBJECTEND }, recorder.Messages);
                Assert.Empty(assignManage.CarrierManage.CopyDataList());
                Assert.Empty(assignManage.TubeManage.CopyDataList());
                Assert.Empty(assignManage.CopyDataList());
            }
        }

        [Fact]
        public void Save_ToAPathThatCannotBeWritten_ReachesTheCallback()
        {
            List<Exception> exceptions = new List<Exception>();
            // An existing file at this path makes the combined path's parent a file, so the save
            // cannot create its target; IsAssignableFrom accepts IOException or any subtype, such
            // as DirectoryNotFoundException.
            File.WriteAllText(m_templateFilePath, "a file, not a folder");

            ICommand_SaveSampleCarrierTemplate save = CommandFactory.CreateSaveSampleCarrierTemplate();
            save.TemplateFilePath = Path.Combine(m_templateFilePath, "plate.sctm");
            save.CarrierTubeAssignManage = CreateApplication();
            save.SavedAsSampleCarrierTemplateEvent = exceptions.Add;
            save.Do();

            Assert.IsAssignableFrom<IOException>(Assert.Single(exceptions));
        }
    }
}
