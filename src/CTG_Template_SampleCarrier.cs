/*
 * Saves and restores a sample-carrier template. The stream holds a version number, then the tubes
 * of the current carrier, then the carrier, then the tube-to-well assignments. Deserialize reads
 * these back in the same order into a new carrier, tube list and assignment list held by this
 * object. CarrierTubeAssignManage must be set before either call, because its setter supplies the
 * tube and carrier manages used here. CheckTubeCount must also be set before Deserialize.
 */
using CMN_Command;
using CMN_DataManage;
using CMN_Patterns;
using CMN_Patterns.Observer;
using CTG_AuditTrail_EDC;
using CTG_CarrierTubeAssign_EDC;
using CTG_Layout;
using CTG_Plot_EDC;
using CTG_Cytometer_EDC;
using CTG_Cytometer_RDC;
using CTG_Tube_EDC;
using CTG_Tube_RDC;
using CTG_PlotDataPrepare_EDC;
using CTG_Statistics_EDC;
using CTG_Statistics_RDC;
using CTG_SampleCarrier_EDC;
using CTG_SampleCarrier_RDC;
using CTG_PlotGateOwner_EDC;
using CTG_Gate_EDC;
using CTG_PlotTubeGateRelation_EDC;
using CTG_TubeGateVisible_EDC;
using CommonDefinition;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace CTG_Template_EDC
{
    internal class CTG_Template_SampleCarrier : ITemplateSampleCarrier
    {
        private ITubeManage m_tubeManage;
        private ISampleCarrierManage m_sampleCarrierManage;
        private ICarrierTubeAssignManage m_carrierTubeAssignManage;

        //----
        private ISampleCarrier m_templateSampleCarrier;
        private List<ITube> m_templateTubeList = new List<ITube>();
        private List<ICarrierTubeAssign> m_templateAssignList = new List<ICarrierTubeAssign>();
        //----

        public ISampleCarrier TemplateSampleCarrier { get { return m_templateSampleCarrier; } }
        public List<ICarrierTubeAssign> TemplateAssignList { get { return m_templateAssignList; } }
        public List<ITube> TemplateTubeList { get { return m_templateTubeList; } }

        /// <summary>
        /// Assigning null keeps the tube and carrier manages taken from the previous value.
        /// </summary>
        public ICarrierTubeAssignManage CarrierTubeAssignManage
        {
            get { return m_carrierTubeAssignManage; }
            set
            {
                m_carrierTubeAssignManage = value;
                if (m_carrierTubeAssignManage != null)
                {
                    m_tubeManage = m_carrierTubeAssignManage.TubeManage;
                    m_sampleCarrierManage = m_carrierTubeAssignManage.CarrierManage;
                }
            }
        }

        /// <summary>
        /// Deserialize calls this with no null check and passes it the number of tubes just read;
        /// returning false stops the load.
        /// </summary>
        public CheckTubeCountEventHandel CheckTubeCount { get; set; }

        public void Serialize(IFormatter formatter, Stream stream)
        {
            const int i_version = 1;
            formatter.Serialize(stream, i_version);

            // The field is then replaced by the list of tubes assigned to the carrier that is
            // current at save time.
            m_templateTubeList.Clear();
            ISampleCarrier scCurrent = m_sampleCarrierManage.Current;

            m_templateTubeList = m_carrierTubeAssignManage.GetCarrierTubeListByCarrierID(scCurrent);
            m_tubeManage.Serialize_TemplateTubeNoEventData(m_templateTubeList, formatter, stream);

            // The write order of tubes, then carrier, then assignments must match the read order
            // in Deserialize.
            m_sampleCarrierManage.SerializeAsSampleCarrierTemplate(formatter, stream, scCurrent);
            m_carrierTubeAssignManage.SerializeAsSampleCarrierTemplate(formatter, stream, scCurrent);
        }

        public void Deserialize(IFormatter formatter, Stream stream)
        {
            // Only version 1 is understood; any other value throws SerializationException.
            int i_version = (int)formatter.Deserialize(stream);

            switch (i_version)
            {
                case 1:
                    //tube deserialize
                    m_templateTubeList.Clear();
                    m_tubeManage.Deserialize_TemplateTubeNoEventData(m_templateTubeList, formatter, stream);

                    //check tube count before deserialize sample carrier and assignments
                    if (!CheckTubeCount(m_templateTubeList.Count))
                    {
                        throw new ArgumentOutOfRangeException();
                    }

                    // The carrier is always created as the 24-well type, and then the stored
                    // carrier data is read into it.
                    m_templateSampleCarrier = CTG_SampleCarrier_EDC_Factory.CreateSampleCarrier(EnumSampleCarrierType.T_24WELL);
                    m_sampleCarrierManage.DeserializeFromSampleCarrierTemplate(formatter, stream, m_templateSampleCarrier);

                    m_templateAssignList.Clear();
                    List<CarrierTubeAssignInfo> catList = new List<CarrierTubeAssignInfo>();

                    // The stored assignments come back only as tube UIDs and well indexes, so the
                    // loop below turns them into assignment objects.
                    m_carrierTubeAssignManage.DeserializeFromSampleCarrierTemplate(formatter, stream, catList);

                    foreach (var item in catList)
                    {
                        ICarrierTubeAssign templateAssign = CTG_CarrierTubeAssign_EDC_Factory.CreateCarrierTubeAssign();
                        // List.Find returns null when no loaded tube has this UID, so the
                        // assignment's Tube is then null.
                        templateAssign.Tube = m_templateTubeList.Find(tube => tube.UID == item.TubeUID);
                        templateAssign.SampleCarrier = m_templateSampleCarrier;
                        templateAssign.Well = m_templateSampleCarrier.FindWellByIndex(item.WellIndex);

                        m_templateAssignList.Add(templateAssign);
                    }
                    break;
                default:
                    throw new SerializationException("Unreadable data version.");
            }
        }

        /// <summary>
        /// Does nothing, so any template data already loaded is kept.
        /// </summary>
        public void New()
        {

        }
    }
}
