/*
 * xUnit tests that write each template kind through a BinaryFormatter into a memory stream and
 * read it back into a separate instance made by CTG_Template_EDC_Factory, then compare the fields.
 * TemplateStream does the writing and reading, and the helpers here build the tubes, compensation
 * matrices and filled plot-gate templates. Some tests write older stream layouts by hand to check
 * how they are read, and others check New, InitCompensation and Refresh, a truncated stream, and
 * the refusal of an unknown version. Subject.AllowNotify is static, so one test checks it after a
 * failed read.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using CMN_Patterns.Observer;
using CommonDefinition;
using CTG_Cytometer_RDC;
using CTG_Gate_EDC;
using CTG_Layout;
using CTG_Plot_EDC;
using CTG_PlotGateOwner_EDC;
using CTG_PlotTubeGateRelation_EDC;
using CTG_Statistics_EDC;
using CTG_Statistics_RDC;
using CTG_Tube_EDC;
using CTG_Tube_RDC;
using CTG_TubeGateVisible_EDC;
using Xunit;

namespace CTG_Template_EDC.Tests
{
    public class TemplateTests
    {
        /// <summary>
        /// Flow rate 4 differs from the 3 used in the cytometer tests, so a round trip shows that
        /// the nested CytometerInfo came from this tube. isFCSImport decides whether the tube
        /// template keeps the tube at all.
        /// </summary>
        private static ITube CreateTube(string location, bool isSelected, bool isFCSImport)
        {
            ITube tube = CTG_Tube_EDC_Factory.CreateTube();
            tube.Location = location;
            tube.IsSelected = isSelected;
            tube.IsFCSImport = isFCSImport;
            tube.CytometerInfo = new CytometerInfo { FlowRate = 4 };
            return tube;
        }

        /// <summary>
        /// Only cell [0,1] is set, over channels FL1 and FL2, so the distinct spillovers used by
        /// the callers (0.1, 0.2, 0.3, 0.4) show which matrix ended up in which property after
        /// reading.
        /// </summary>
        private static CompensationInfo CreateCompensation(double spillover)
        {
            CompensationInfo compensationInfo = new CompensationInfo(0);
            compensationInfo.InitMatrix(new List<string> { "FL1", "FL2" });
            compensationInfo.CompensationMatrix[0, 1] = spillover;
            return compensationInfo;
        }

        [Fact]
        public void CytometerParameterTemplate_RoundTrip()
        {
            ITemplateCytometerParameter source = CTG_Template_EDC_Factory.CreateTemplateCytometerParameter();
            source.CytometerInfo = new CytometerInfo { FlowRate = 3 };
            ITemplateCytometerParameter target = CTG_Template_EDC_Factory.CreateTemplateCytometerParameter();

            // Target is a separate instance, so the assert below can only pass if the value came
            // through the stream.
            TemplateStream.RoundTrip(source, target);

            Assert.Equal(3, target.CytometerInfo.FlowRate);
        }

        [Fact]
        public void CompensateTemplate_RoundTripsVersion3()
        {
            ITemplateCompensate source = CTG_Template_EDC_Factory.CreatTemplateCompensate();
            source.UseCompensation = true;
            source.AHCompSync = true;
            source.CompensationInfoHeight = CreateCompensation(0.1);
            source.CompensationInfoArea = CreateCompensation(0.2);
            // Gains 300 and 400 are the fields that the hand-written version 1 and 2 streams below
            // lack, and here they must survive the round trip.
            source.GainFSC = 300;
            source.GainSSC = 400;
            ITemplateCompensate target = CTG_Template_EDC_Factory.CreatTemplateCompensate();

            TemplateStream.RoundTrip(source, target);

            Assert.True(target.UseCompensation);
            Assert.True(target.AHCompSync);
            Assert.Equal(0.1, target.CompensationInfoHeight.CompensationMatrix[0, 1]);
            Assert.Equal(0.2, target.CompensationInfoArea.CompensationMatrix[0, 1]);
            // Checks the channel labels as well as the matrix values, since both come from
            // CreateCompensation.
            Assert.Equal(new[] { "FL1", "FL2" }, target.CompensationInfoArea.ArrayChannelName);
            Assert.Equal(300, target.GainFSC);
            Assert.Equal(400, target.GainSSC);
        }

        [Fact]
        public void CompensateTemplate_ReadsVersions1And2WithoutGains()
        {
            using (MemoryStream version1 = TemplateStream.Write((formatter, stream) =>
            {
                // The version 1 layout is the version number, then UseCompensation, then the
                // height and area matrices, with no AHCompSync and no gains.
                formatter.Serialize(stream, 1);
                formatter.Serialize(stream, true);
                formatter.Serialize(stream, CreateCompensation(0.1));
                formatter.Serialize(stream, CreateCompensation(0.2));
            }))
            using (MemoryStream version2 = TemplateStream.Write((formatter, stream) =>
            {
                // Version 2 adds AHCompSync after UseCompensation. False then true is the reverse
                // of version 1's single true, so a swapped read order would fail the asserts.
                formatter.Serialize(stream, 2);
                formatter.Serialize(stream, false);
                formatter.Serialize(stream, true);
                formatter.Serialize(stream, CreateCompensation(0.3));
                formatter.Serialize(stream, CreateCompensation(0.4));
            }))
            {
                ITemplateCompensate template = CTG_Template_EDC_Factory.CreatTemplateCompensate();
                // The gains are preset to non-zero values so that the zero asserts after reading
                // version 1 prove the read clears them rather than leaving the old values.
                template.GainFSC = 300;
                template.GainSSC = 400;

                template.Deserialize(new BinaryFormatter(), version1);
                Assert.True(template.UseCompensation);
                // Version 1 carries no AHCompSync, and the test expects false after reading it.
                Assert.False(template.AHCompSync);
                Assert.Equal(0.1, template.CompensationInfoHeight.CompensationMatrix[0, 1]);
                Assert.Equal(0.2, template.CompensationInfoArea.CompensationMatrix[0, 1]);
                Assert.Equal(0, template.GainFSC);
                Assert.Equal(0, template.GainSSC);

                // The same template is reused, so version 2 must overwrite every field that the
                // version 1 read set. The gains are not checked again here.
                template.Deserialize(new BinaryFormatter(), version2);
                Assert.False(template.UseCompensation);
                Assert.True(template.AHCompSync);
                Assert.Equal(0.3, template.CompensationInfoHeight.CompensationMatrix[0, 1]);
                Assert.Equal(0.4, template.CompensationInfoArea.CompensationMatrix[0, 1]);
            }
        }

        [Fact]
        public void CompensateTemplate_InitCompensationResetsToIdentityOverOwnChannels()
        {
            ITemplateCompensate template = CTG_Template_EDC_Factory.CreatTemplateCompensate();
            template.UseCompensation = true;
            template.GainFSC = 300;
            template.GainSSC = 400;
            template.CompensationInfoHeight = CreateCompensation(0.1);
            template.CompensationInfoArea = CreateCompensation(0.2);

            // The expected result is UseCompensation false, both gains 0, and both matrices reset
            // to identity over the channel names they already held (FL1, FL2), not emptied.
            template.InitCompensation();

            Assert.False(template.UseCompensation);
            Assert.Equal(0, template.GainFSC);
            Assert.Equal(0, template.GainSSC);
            foreach (CompensationInfo compensationInfo in new[] { template.CompensationInfoHeight, template.CompensationInfoArea })
            {
                Assert.Equal(new[] { "FL1", "FL2" }, compensationInfo.ArrayChannelName);
                // The 2x2 identity means the earlier spillovers of 0.1 and 0.2 are gone.
                Assert.Equal(new double[,] { { 1, 0 }, { 0, 1 } }, compensationInfo.CompensationMatrix);
            }
        }

        [Fact]
        public void StatisticsSettingTemplate_RoundTripAndNew()
        {
            ITemplateStatisticsSetting source = CTG_Template_EDC_Factory.CreateTemplateStatisticsSetting();
            source.TemplateStatisticsSettingInfo = new TemplateStatisticsSettingInfo();
            source.TemplateStatisticsSettingInfo.ListStatisticsSetting.AddRange(new[] { "Mean", "CV" });
            ITemplateStatisticsSetting target = CTG_Template_EDC_Factory.CreateTemplateStatisticsSetting();
            // The target also gets an info object before reading, and the unknown-version test
            // sets up its statistics template the same way.
            target.TemplateStatisticsSettingInfo = new TemplateStatisticsSettingInfo();

            TemplateStream.RoundTrip(source, target);
            Assert.Equal(new[] { "Mean", "CV" }, target.TemplateStatisticsSettingInfo.ListStatisticsSetting);

            // After New, the list is expected to be empty but still reachable through the same
            // info property.
            target.New();
            Assert.Empty(target.TemplateStatisticsSettingInfo.ListStatisticsSetting);
        }

        [Fact]
        public void TubeTemplate_RoundTrip()
        {
            ITemplateTube source = CTG_Template_EDC_Factory.CreateTemplateTube();
            // Not selected and not FCS-imported, so this tube passes the filter tested next.
            ITube tube = CreateTube("Rack 1", false, false);
            source.TubeManage.Add(tube);
            source.StatisticsTubeSettingManage.Add(new StatisticsTubeSetting { Name = "Mean" });
            ITemplateTube target = CTG_Template_EDC_Factory.CreateTemplateTube();

            TemplateStream.RoundTrip(source, target);

            ITube read = Assert.Single(target.TubeManage.CopyDataList());
            // The UID is compared to show that the read tube keeps the identity of the written
            // one.
            Assert.Equal(tube.UID, read.UID);
            Assert.Equal("Rack 1", read.Location);
            Assert.Equal(4, read.CytometerInfo.FlowRate);
            Assert.Equal("Mean", Assert.Single(target.StatisticsTubeSettingManage.CopyDataList()).Name);
        }

        [Fact]
        public void TubeTemplate_LeavesOutFCSImportedTubesAndUnselectsTheOthers()
        {
            ITemplateTube source = CTG_Template_EDC_Factory.CreateTemplateTube();
            // One FCS-imported tube and one selected measured tube. The expected result is that
            // only the measured tube comes back, with IsSelected cleared.
            source.TubeManage.Add(CreateTube("Imported", false, true));
            source.TubeManage.Add(CreateTube("Measured", true, false));
            ITemplateTube target = CTG_Template_EDC_Factory.CreateTemplateTube();

            TemplateStream.RoundTrip(source, target);

            // Assert.Single fails if the imported tube was also read.
            ITube read = Assert.Single(target.TubeManage.CopyDataList());
            Assert.Equal("Measured", read.Location);
            Assert.False(read.IsSelected);
        }

        /// <summary>
        /// Puts one item with the same name into each of the seven managers and sets ColumnCount to
        /// 3, so a single name checks every manager and the layout.
        /// </summary>
        private static ITemplatePlotGate CreateFilledPlotGate(string name)
        {
            ITemplatePlotGate template = CTG_Template_EDC_Factory.CreateTemplatePlotGate();
            template.PlotManage.Add(new Plot { Name = name });
            template.PlotViewManage.Add(new PlotView { Name = name });
            template.GateManage.Add(new Gate { Name = name });
            template.PlotGateOwnerManage.Add(new PlotGateOwner { Name = name });
            template.PlotTubeGateRelationManage.Add(new PlotTubeGateRelation { Name = name });
            template.TubeGateVisibleManage.Add(new TubeGateVisible { Name = name });
            template.StatisticsPlotViewSettingManage.Add(new StatisticsPlotViewSetting { Name = name });
            template.LayoutInfo = new LayoutManagerInfo { ColumnCount = 3 };
            return template;
        }

        /// <summary>
        /// Joins the names from the seven managers in a fixed order. A fully read template yields
        /// the name seven times, and an emptied one yields nothing.
        /// </summary>
        private static IEnumerable<string> PlotGateNames(ITemplatePlotGate template)
        {
            return template.PlotManage.CopyDataList().Select(item => item.Name)
                .Concat(template.PlotViewManage.CopyDataList().Select(item => item.Name))
                .Concat(template.GateManage.CopyDataList().Select(item => item.Name))
                .Concat(template.PlotGateOwnerManage.CopyDataList().Select(item => item.Name))
                .Concat(template.PlotTubeGateRelationManage.CopyDataList().Select(item => item.Name))
                .Concat(template.TubeGateVisibleManage.CopyDataList().Select(item => item.Name))
                .Concat(template.StatisticsPlotViewSettingManage.CopyDataList().Select(item => item.Name));
        }

        [Fact]
        public void PlotGateTemplate_RoundTrip()
        {
            ITemplatePlotGate target = CTG_Template_EDC_Factory.CreateTemplatePlotGate();

            TemplateStream.RoundTrip(CreateFilledPlotGate("CD4"), target);

            // Seven copies of "CD4", one for each manager in the order PlotGateNames uses.
            Assert.Equal(Enumerable.Repeat("CD4", 7), PlotGateNames(target));
            Assert.Equal(3, target.LayoutInfo.ColumnCount);

            // A truncated template fails, and the managers notify their observers again.
            using (MemoryStream stream = TemplateStream.Write(CreateFilledPlotGate("CD4").Serialize))
            {
                // Halving the length cuts the stream partway through the serialized data. Write
                // already left the position at 0.
                stream.SetLength(stream.Length / 2);
                // ThrowsAny also accepts types derived from SerializationException, unlike the
                // exact-type check in the version test.
                Assert.ThrowsAny<SerializationException>(() => target.Deserialize(new BinaryFormatter(), stream));
            }
            // Subject.AllowNotify is static, so a false value left here would also affect later
            // tests. TestSupport turns off parallel runs for this reason.
            Assert.True(Subject.AllowNotify);
        }

        [Fact]
        public void PlotGateTemplate_NewEmptiesEveryManageAndRefreshInitializesThePlotViews()
        {
            ITemplatePlotGate template = CreateFilledPlotGate("CD4");
            MessageRecorder recorder = new MessageRecorder();
            // The recorder is attached only to PlotViewManage, so it sees messages from that
            // manager alone.
            template.PlotViewManage.Attach(recorder);

            template.New();
            template.Refresh();

            Assert.Empty(PlotGateNames(template));
            // The recorder must hold exactly one NINITIALIZE, so New sends this observer nothing
            // and Refresh sends this single message.
            Assert.Equal(new[] { (int)IED.HD_PlotView.NINITIALIZE }, recorder.Messages);
        }

        [Fact]
        public void ExperimentTemplate_RoundTrip()
        {
            ITemplateExperiment source = CTG_Template_EDC_Factory.CreateTemplateExperiment();
            // Sub-templates are set through the experiment's properties, and both plot-gate
            // templates are replaced whole with filled fixtures that carry distinct names.
            source.CytometerParameterTemplate.CytometerInfo.FlowRate = 3;
            source.CollectTubeTemplate.TubeManage.Add(CreateTube("Collect", false, false));
            source.AnalyzeTubeTemplate.TubeManage.Add(CreateTube("Analyze", false, false));
            source.CollectPlotGateTemplate = CreateFilledPlotGate("Collect");
            source.AnalyzePlotGateTemplate = CreateFilledPlotGate("Analyze");
            source.TemplateCompensate.GainFSC = 300;
            ITemplateExperiment target = CTG_Template_EDC_Factory.CreateTemplateExperiment();

            // One stream carries every sub-template, and each is checked separately on the target.
            TemplateStream.RoundTrip(source, target);

            Assert.Equal(3, target.CytometerParameterTemplate.CytometerInfo.FlowRate);
            Assert.Equal("Collect", Assert.Single(target.CollectTubeTemplate.TubeManage.CopyDataList()).Location);
            Assert.Equal("Analyze", Assert.Single(target.AnalyzeTubeTemplate.TubeManage.CopyDataList()).Location);
            Assert.Equal(Enumerable.Repeat("Collect", 7), PlotGateNames(target.CollectPlotGateTemplate));
            Assert.Equal(Enumerable.Repeat("Analyze", 7), PlotGateNames(target.AnalyzePlotGateTemplate));
            Assert.Equal(300, target.TemplateCompensate.GainFSC);
        }

        [Fact]
        public void EveryTemplate_RefusesAnUnknownVersion()
        {
            ITemplateStatisticsSetting statisticsSetting = CTG_Template_EDC_Factory.CreateTemplateStatisticsSetting();
            statisticsSetting.TemplateStatisticsSettingInfo = new TemplateStatisticsSettingInfo();
            // All seven template kinds are listed, including the sample-carrier template, which no
            // other test here exercises.
            ITemplateBase[] templates =
            {
                CTG_Template_EDC_Factory.CreateTemplateExperiment(),
                CTG_Template_EDC_Factory.CreateTemplateTube(),
                CTG_Template_EDC_Factory.CreateTemplateCytometerParameter(),
                CTG_Template_EDC_Factory.CreateTemplatePlotGate(),
                statisticsSetting,
                CTG_Template_EDC_Factory.CreatTemplateCompensate(),
                CTG_Template_EDC_Factory.CreateTemplateSampleCarrier(),
            };

            foreach (ITemplateBase template in templates)
            {
                // The stream holds only the version number 99. Assert.Throws needs
                // SerializationException exactly, not a subclass.
                using (MemoryStream stream = TemplateStream.Write((formatter, s) => formatter.Serialize(s, 99)))
                {
                    Assert.Throws<SerializationException>(() => template.Deserialize(new BinaryFormatter(), stream));
                }
            }
        }
    }
}
