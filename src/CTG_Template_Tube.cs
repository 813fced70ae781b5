namespace CTG_Template_EDC
{
    using CMN_DataManage;
    using CMN_Patterns.Observer;
    using CommonDefinition;
    using CTG_Statistics_EDC;
    using CTG_Tube_EDC;

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// This class is used as the TemplateTube object. Including serialize and deserialize, adding observer and removing observer operations.
    /// It also implements ITemplateTube interface.
    /// </summary>
    internal class CTG_Template_Tube : CTG_Template_EDC.ITemplateTube
    {
        private ITubeManage m_tubeManage;
        private IStatisticsTubeSettingManage m_StatisticsTubeSettingManage;

        /// <summary>
        /// Gets and sets the statistics tube setting manage.
        /// </summary>
        public IStatisticsTubeSettingManage StatisticsTubeSettingManage
        {
            get
            {
                return this.m_StatisticsTubeSettingManage;
            }

            set
            {
                this.m_StatisticsTubeSettingManage = value;
            }
        }

        /// <summary>
        /// Gets and sets the tube manage.
        /// </summary>
        public ITubeManage TubeManage
        {
            get
            {
                return this.m_tubeManage;
            }

            set
            {
                this.m_tubeManage = value;
            }
        }

        /// <summary>
        /// This is the construct function for CTG_Template_Tube class.
        /// </summary>
        public CTG_Template_Tube()
        {
            Construct_Manage();    // for defination manage
            SetManageReference();  // set reference
        }

        /// <summary>
        /// This is the destruct function for CTG_Template_Tube class.
        /// </summary>
        ~CTG_Template_Tube()
        {
        }

        /// <summary>
        /// This method constructs the manage being used in the class.
        /// </summary>
        private void Construct_Manage()
        {
            m_tubeManage = CTG_Tube_EDC_Factory.CreateTubeManage();
            m_StatisticsTubeSettingManage = CTG_Statistics_EDC_Factory.CreateStatisticsTubeSettingManage();
        }

        /// <summary>
        /// This method sets project's reference.
        /// </summary>
        private void SetManageReference()
        {
            m_StatisticsTubeSettingManage.TubeManage = m_tubeManage;
        }

        /// <summary>
        /// This method adds observer to TubeManage.
        /// </summary>
        public void ObserverAttach()
        {
            m_tubeManage.Attach(m_StatisticsTubeSettingManage);
        }

        /// <summary>
        /// This method removes observer for TubeManage.
        /// </summary>
        public void ObserverDetach()
        {
            m_tubeManage.Detach(m_StatisticsTubeSettingManage);
        }

        /// <summary>
        /// This method serializes the object to the stream.
        /// </summary>
        /// <param name="formatter">parameter that used to serialize</param>
        /// <param name="stream">the stream writes to</param>
        public void Serialize(IFormatter formatter, Stream stream)
        {
            Int32 i_version = 1;

            formatter.Serialize(stream, i_version);

            // serialize all tube to stream
            List<ITube> tubesToBeSerialized = m_tubeManage.CopyDataList();

            Int32 i_count = tubesToBeSerialized.Count;

            // serialize tube count
            formatter.Serialize(stream, i_count);

            for (Int32 i = 0; i < i_count; i++)
            {
                tubesToBeSerialized[i].Serialize_NoEventData(formatter, stream);
            }

            // serialize StatisticsTubeSetting
            this.m_StatisticsTubeSettingManage.Serialize(formatter, stream);
        }

        /// <summary>
        /// This method deserializes from the stream.
        /// </summary>
        /// <param name="formatter">parameter that used to deserialize</param>
        /// <param name="stream">the stream read from</param>
        public void Deserialize(IFormatter formatter, Stream stream)
        {
            Int32 i_version = (Int32)formatter.Deserialize(stream);

            // check version
            switch (i_version)
            {
                case 1:
                    Int32 i_count = 0;

                    // got tube count
                    i_count = (Int32)formatter.Deserialize(stream);

                    // use local copy tubeManage
                    for (Int32 i = 0; i < i_count; i++)
                    {
                        ITube tube = CTG_Tube_EDC_Factory.CreateTube();

                        tube.Deserialize_NoEventData(formatter, stream);
                        tube.IsSelected = false;

                        if (tube.IsFCSImport == false)
                        {
                            m_tubeManage.AddWithoutNotify(tube);
                        }
                    }

                    // deserialize StastisticsTubeSetting
                    this.m_StatisticsTubeSettingManage.Deserialize(formatter, stream);

                    break;

                default:
                    throw new SerializationException("Unreadable data version.");
            }
        }

        /// <summary>
        /// This method sets the status of the object to the new status.
        /// </summary>
        public void New()
        {
        }
    }
}
