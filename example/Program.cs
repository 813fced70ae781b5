/*
 * Builds a tube-to-well assignment manage with its own tube and carrier manages, puts one 24-well
 * plate in it and adds a tube to each of two of its wells. It then saves that plate as a sample
 * carrier template at the given path and opens the file again into the same manage. Finally it
 * prints each carrier, each assignment with its tube settings, and each audit trail log. The
 * manages must be set before the commands run, because every command reads them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommonDefinition;
using CTG_AuditTrail_EDC;
using CTG_AuditTrail_EDC.RecordInfo;
using CTG_CarrierTubeAssign_EDC;
using CTG_Cytometer_RDC;
using CTG_SampleCarrier_EDC;
using CTG_SampleCarrier_RDC;
using CTG_Template_EDC;
using CTG_Tube_EDC;
using CTG_Tube_RDC;

namespace CTG_Template_Example
{
    /// <summary>
    /// Saves a 24-well plate with two tubes as a sample carrier template, opens it again and prints what results.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // A single argument, the template path, is required; anything else exits with code 2.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: CTG_Template_Example <template path>");
                return 2;
            }
            // Any extension on the argument is replaced by the sample carrier template extension,
            // so "run" and "run.txt" both name the same file.
            string templateFilePath = Path.ChangeExtension(args[0], CTG_Template_FileExtName.TemplateExtFileName_SampleCarrier);

            // the application's manages
            ICarrierTubeAssignManage assignManage = CTG_CarrierTubeAssign_EDC_Factory.CreateCarrierTubeAssignManage();
            // The batch add and the save and open commands all reach the tubes and carriers
            // through these two properties.
            assignManage.TubeManage = CTG_Tube_EDC_Factory.CreateTubeManage();
            assignManage.CarrierManage = CTG_SampleCarrier_EDC_Factory.CreateSampleCarrierManage();

            ISampleCarrier plate = CTG_SampleCarrier_EDC_Factory.CreateSampleCarrier(EnumSampleCarrierType.T_24WELL);
            plate.Name = "Plate1";
            assignManage.CarrierManage.Add(plate);
            // Setting Current raises DataStatusChangeEvent.
            assignManage.CarrierManage.Current = plate;

            // Unless conditions are pending for this plate, each new tube copies the command's
            // settings below. It is named from SampleCarrierName and the well's Index, as in
            // "Plate1_5".
            ICommand_BatchAddTubesByWellList batchAdd = CTG_CarrierTubeAssign_EDC.CommandFactory.CreateBatchAddTubesByWellList();
            batchAdd.TubeManage = assignManage.TubeManage;
            batchAdd.AssignManage = assignManage;
            batchAdd.SampleCarrier = plate;
            batchAdd.SampleCarrierName = plate.Name;
            // The command makes one tube and one assignment per well in this list and marks each
            // well as a sample.
            batchAdd.WellList = new List<SampleWell> { plate.FindWellByIndex(0), plate.FindWellByIndex(5) };
            batchAdd.TubeLocation = "Bench 1";
            batchAdd.CytometerInfo = new CytometerInfo { FlowRate = 2 };
            batchAdd.CompensationInfoArea = new CompensationInfo(2);
            batchAdd.CompensationInfoHeight = new CompensationInfo(2);
            batchAdd.UseCompensation = true;
            // UnNotifyFlg is left false, so each tube and assignment is added with Add, which
            // notifies observers.
            batchAdd.Do();
            assignManage.CarrierManage.SetCurrentWell(plate, plate.FindWellByIndex(5));

            ICommand_SaveSampleCarrierTemplate save = CTG_Template_EDC.CommandFactory.CreateSaveSampleCarrierTemplate();
            save.TemplateFilePath = templateFilePath;
            save.CarrierTubeAssignManage = assignManage;
            save.SavedAsSampleCarrierTemplateEvent = ex => Console.WriteLine("Save failed: " + ex.Message);
            save.Do();
            Console.WriteLine("Saved " + CTG_Template_FileExtName.TemplateFileType_SampleCarrier + " " + templateFilePath);

            ICommand_OpenSampleCarrierTemplate open = CTG_Template_EDC.CommandFactory.CreateOpenSampleCarrierTemplate();
            open.TemplateFilePath = templateFilePath;
            open.CarrierTubeAssignManage = assignManage;
            // Tube counts up to 96 are accepted; larger counts are refused.
            open.CheckTubeCount = tubeCount => tubeCount <= 96;
            open.OpenedFromSampleCarrierTemplate = ex => Console.WriteLine("Open failed: " + ex.Message);
            open.Do();

            // CopyDataList returns a new list, so the loop reads a snapshot of the carriers.
            foreach (ISampleCarrier carrier in assignManage.CarrierManage.CopyDataList())
            {
                SampleCarrierInfo info = carrier.SampleCarrierInfo;
                Console.WriteLine("Carrier '{0}' {1} {2}, current well {3}", info.Name, info.UID, info.SampleCarrierType, info.CurrentWellIndex);
            }
            foreach (ICarrierTubeAssign assign in assignManage.CopyDataList())
            {
                ITube tube = assign.Tube;
                Console.WriteLine("  Tube '{0}' {1} in well {2} of '{3}', location '{4}', flow rate {5}, compensation {6}",
                    tube.Name, tube.UID, assign.Well.Index, assign.SampleCarrier.Name, tube.Location, tube.CytometerInfo.FlowRate, tube.UseCompensation);
            }
            // The log list is a copy, in the order the logs were added.
            foreach (IAuditTrailLog log in CTG_AuditTrail_EDC_Factory.AuditTrailManage.AuditTrailLogList)
            {
                RecordKeySampleCarrier recordKey = (RecordKeySampleCarrier)log.RecordKey;
                Console.WriteLine("Audit trail: {0} {1} '{2}' {3}", log.OperateID, string.Join(",", log.Index), recordKey.CarrierName, recordKey.CarrierType);
            }
            return 0;
        }
    }
}
