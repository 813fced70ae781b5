/*
 * Loads a sample carrier template from a binary file and turns it into a new live carrier with its
 * tubes and tube assignments. The CarrierTubeAssignManage setter caches the tube and carrier
 * managers that Do uses, so it must be given a non-null manager before Do runs. Do sends a start
 * notification and then silences observers through the shared Subject.AllowNotify flag while it
 * deserializes and rebuilds. On each of its three exits (failed read, carrier read, no carrier) it
 * turns notifications back on and sends the end notification. A failure while reading the file is
 * passed to the OpenedFromSampleCarrierTemplate callback instead of being thrown.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using CMN_Command;
using CMN_Patterns.Observer;
using CommonDefinition;
using CTG_AuditTrail_EDC;
using CTG_AuditTrail_EDC.RecordInfo;
using CTG_Cytometer_RDC;
using CTG_CarrierTubeAssign_EDC;
using CTG_SampleCarrier_EDC;
using CTG_Tube_EDC;
using CTG_Tube_RDC;
using RecordKeySampleCarrier = CTG_AuditTrail_EDC.RecordInfo.RecordKeySampleCarrier;

namespace CTG_Template_EDC
{
    /// <summary> 
    /// 开启样品架模板的Command
    /// </summary>
    internal class CTG_Command_OpenSampleCarrierTemplate : CMN_Command.CMN_Command, ICommand_OpenSampleCarrierTemplate
    {
        /// <summary>
        /// 模板样品架管样关联的样品管的管理对象
        /// </summary>
        private ITubeManage m_tubeManage = null;
        /// <summary>
        /// 模板样品架的管理对象
        /// </summary>
        private ISampleCarrierManage m_sampleCarrierManage = null;
        /// <summary>
        /// 模板样品管样关联的管理对象
        /// </summary>
        private ICarrierTubeAssignManage m_carrierTubeAssignManage = null;

        /// <summary>
        /// 模板文件路径属性
        /// </summary>
        public String TemplateFilePath { get; set; }

        /// <summary>
        /// 创建模板样品架时，需要的样品管理、样品架管理和样品管样关联管理三个对象存储起来
        /// </summary>
        public ICarrierTubeAssignManage CarrierTubeAssignManage
        {
            get
            {
                    return m_carrierTubeAssignManage;
            }
            set
            {
                    // Setting null stores null but leaves the previously cached tube and carrier
                    // managers in place.
                    m_carrierTubeAssignManage = value;
                    if (m_carrierTubeAssignManage != null)
                    {
                        // The tube and carrier managers are taken from the assignment manager
                        // itself, so Do works with the managers it holds.
                        m_tubeManage = m_carrierTubeAssignManage.TubeManage;
                        m_sampleCarrierManage = m_carrierTubeAssignManage.CarrierManage;
                    }
            }
        }

        /// <summary>
        /// 开启模板事件
        /// </summary>
        public Action<Exception> OpenedFromSampleCarrierTemplate { get; set; }

        /// <summary>
        /// 检查样品管数量有效性时间
        /// </summary>
        public CheckTubeCountEventHandel CheckTubeCount { get; set; }

        /// <summary>
        /// 开启样品架模板的Command
        /// </summary>
        public override void Do()
        {
            //设置多个集合中新ITEM的选择状态
            m_sampleCarrierManage.Notify((int)IED.HD_SampleCarrier.NSUBJECTSTART);
            // NSUBJECTSTART is sent before notifications are switched off so observers still
            // receive it; from here until AllowNotify is set back to true, everything is silent.
            Subject.AllowNotify = false;

            //开始读取保存的模板信息。
            ITemplateSampleCarrier templateSampleCarrierTmp = CTG_Template_EDC_Factory.CreateTemplateSampleCarrier();
            // The template reader gets the same assignment manager and tube-count check that this
            // command was given.
            templateSampleCarrierTmp.CarrierTubeAssignManage = m_carrierTubeAssignManage;
            templateSampleCarrierTmp.CheckTubeCount = CheckTubeCount;

            Stream stream = null;
            try
            {
                // FileMode.Open requires an existing file; a missing file or a null or invalid
                // path throws here and takes the catch path.
                stream = new FileStream(TemplateFilePath, FileMode.Open, FileAccess.Read);
                // Deserialization resolves types through CTG_Template_SerializationBinder instead
                // of the formatter's default type binding.
                IFormatter formatter = new BinaryFormatter { Binder = new CTG_Template_SerializationBinder() };
                templateSampleCarrierTmp.Deserialize(formatter, stream);
            }
            catch (Exception ex)
            {
                // Notifications are turned back on first so that the end notification and the tube
                // refresh below actually reach observers.
                Subject.AllowNotify = true;
                //恢复IED.HD_SampleCarrier.NSUBJECTEND消息（即初期的选择状态）
                m_sampleCarrierManage.Notify((int)IED.HD_SampleCarrier.NSUBJECTEND);
                // Assigning Current to itself is what raises the change event, and it is skipped
                // when there is no current tube.
                if (m_tubeManage.Current != null)
                {
                    //执行DataStatusChangeEvent事件，为使界面显示的更新。
                    m_tubeManage.Current = m_tubeManage.Current;
                }
                //开启模板失败时触发界面的异常处理
                if (OpenedFromSampleCarrierTemplate != null)
                {
                    OpenedFromSampleCarrierTemplate(ex);
                }
                // The finally block still closes the stream before this return leaves Do, and
                // every post-load step below is skipped.
                return;
            }
            finally
            {
                // The stream is null only when the FileStream constructor itself threw.
                if (stream != null)
                {
                    stream.Close();
                }
            }
            // A read that succeeds can still yield no carrier; that case falls to the else branch,
            // which only restores notifications.
            ISampleCarrier sampleCarrier = templateSampleCarrierTmp.TemplateSampleCarrier;
            if (sampleCarrier != null)
            {
                //将读入样品架的UID替换成毫不相干的UID，以防止和链接关系中的UID出现重复。
                sampleCarrier.ChangeUID(Guid.NewGuid().ToString());
                //为了防止显示和初期样品架同名，因此将显示的模板样品架的名称置为空。
                sampleCarrier.SampleCarrierInfo.Name = String.Empty;

                //将自动分配目标检索类型修改为AutoRecord，对自动分配的步骤进行保存
                sampleCarrier.SetAllSampleWellToAutoRecord();

                //对保存的自动分配步骤进行修改追加。
                sampleCarrier.UpdateAutoRecordTargetSeq();
                // By this point the carrier has a fresh UID and an empty name, so it is added as a
                // new carrier. It then becomes current, and its current well is set from the
                // CurrentWellIndex stored in the template.
                m_sampleCarrierManage.Add(sampleCarrier);
                m_sampleCarrierManage.Current = sampleCarrier;
                m_sampleCarrierManage.SetCurrentWell(sampleCarrier, sampleCarrier.FindWellByIndex(sampleCarrier.SampleCarrierInfo.CurrentWellIndex));

                //作成审计追踪
                IAuditTrailLog auditTrailLog = CTG_AuditTrail_EDC_Factory.CreateAuditTrailLog(EnumOperateID.SampleCarrierOpenTemplate);
                // The audit entry is indexed by the new UID, and the carrier name recorded below
                // is the empty string assigned earlier.
                auditTrailLog.Index.Add(sampleCarrier.SampleCarrierInfo.UID);
                // Only a RecordKeySampleCarrier key receives the name and carrier type; a key of
                // any other type is logged with only the UID index.
                if (auditTrailLog.RecordKey is RecordKeySampleCarrier recordKeySampleCarrier)
                {
                    recordKeySampleCarrier.CarrierName = sampleCarrier.SampleCarrierInfo.Name;
                    // For example, a Carrier_12_6ml carrier is logged as CarrierType_Tube, while
                    // every type outside these four cases falls to CarrierType_Plate.
                    switch (sampleCarrier.SampleCarrierInfo.SampleCarrierType)
                    {
                        case EnumSampleCarrierType.Carrier_PCRTube:             // PCR管样品架
                        case EnumSampleCarrierType.Carrier_126_2ml:             // 126-2ml管样品架
                        case EnumSampleCarrierType.Carrier_12_6ml:              // 12-6ml管样品架
                        case EnumSampleCarrierType.Carrier_24_5ml:              // 24-5ml管样品架
                            recordKeySampleCarrier.CarrierType = RecordKeySampleCarrier.EnumCarrierType.CarrierType_Tube;
                            break;
                        default:
                            recordKeySampleCarrier.CarrierType = RecordKeySampleCarrier.EnumCarrierType.CarrierType_Plate;
                            break;
                    }
                }
                // The audit log is added before any tubes are created, so the open is already
                // recorded if the batch add below throws.
                CTG_AuditTrail_EDC_Factory.AuditTrailManage.AddAuditTrailLog(auditTrailLog);

                //根据模板信息，创建一个新的样品架，样品管，关联信息，并保存。
                ICreateNewSampleCarrierConditions cnsc = CTG_CarrierTubeAssign_EDC_Factory.CreateNewSampleCarrierConditions();
                //创建一个和读入模板一模一样的样品架，主要将保存样品架信息的模板样品架对象，恢复成一个真实的样品架类
                cnsc.SampleCarrier = sampleCarrier;

                //需要被创建一个和模板一模一样的样品架。
                cnsc.NewSampleCarrier = sampleCarrier;

                //将模板文件中保存的各个样品管对象赋给cnsc对象。
                cnsc.ListTube = templateSampleCarrierTmp.TemplateTubeList;

                //将模板文件中保存的样品管样关联信息对象赋给cnsc对象。
                cnsc.ListCarrierTubeAssign = templateSampleCarrierTmp.TemplateAssignList;

                // SampleCarrier and NewSampleCarrier are the same object here, and the tube and
                // assignment lists come straight from the template file; the conditions are
                // applied before the tubes are created.
                cnsc.SetNewSampleCarrierConditions();

                // The tubes are added with compensation off, CompensationInfo(0) objects for area
                // and height, default cytometer info and an empty tube location, for the wells
                // returned by GetSampleWellList.
                ICommand_BatchAddTubesByWellList commandBatchAddTubeByWellList = CTG_CarrierTubeAssign_EDC.CommandFactory.CreateBatchAddTubesByWellList();
                commandBatchAddTubeByWellList.AHCompSync = false;
                commandBatchAddTubeByWellList.CompensationInfoArea = new CompensationInfo(0);
                commandBatchAddTubeByWellList.CompensationInfoHeight = new CompensationInfo(0);
                commandBatchAddTubeByWellList.CytometerInfo = new CytometerInfo();
                commandBatchAddTubeByWellList.TubeLocation = String.Empty;
                commandBatchAddTubeByWellList.TubeManage = m_tubeManage;
                commandBatchAddTubeByWellList.UseCompensation = false;
                commandBatchAddTubeByWellList.AssignManage = m_carrierTubeAssignManage;
                commandBatchAddTubeByWellList.SampleCarrier = sampleCarrier;
                commandBatchAddTubeByWellList.SampleCarrierName = sampleCarrier.SampleCarrierInfo.Name;
                commandBatchAddTubeByWellList.WellList = sampleCarrier.GetSampleWellList();
                // UnNotifyFlg is set while AllowNotify is still false; observers learn of the new
                // carrier only through the notifications sent after this command finishes.
                commandBatchAddTubeByWellList.UnNotifyFlg = true;

                commandBatchAddTubeByWellList.Do();

                // Notifications resume only once the carrier and its tubes exist, so NNEWADDCGATE9
                // and the end notification are seen against complete data.
                Subject.AllowNotify = true;
                //发送IED.HD_SampleCarrier.NNEWADDCGATE9通知消息。
                m_sampleCarrierManage.Notify((int)IED.HD_SampleCarrier.NNEWADDCGATE9);
                //恢复IED.HD_SampleCarrier.NSUBJECTEND消息（即初期的选择状态）
                m_sampleCarrierManage.Notify((int)IED.HD_SampleCarrier.NSUBJECTEND);
            }
            else
            {
                // No carrier was read, so nothing is added, and only the end notification is sent
                // to restore the selection state.
                Subject.AllowNotify = true;
                //恢复IED.HD_SampleCarrier.NSUBJECTEND消息（即初期的选择状态）
                m_sampleCarrierManage.Notify((int)IED.HD_SampleCarrier.NSUBJECTEND);
            }

            // This runs after both the success path and the no-carrier path so the UI redraws the
            // current tube, just as the failure path does before it returns.
            if (m_tubeManage.Current != null)
            {
                //执行DataStatusChangeEvent事件，为使界面显示的更新。
                m_tubeManage.Current = m_tubeManage.Current;
            }
        }
    }
}
