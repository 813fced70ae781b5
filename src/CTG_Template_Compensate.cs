/*
 * Holds a template's compensation settings (two flags, height and area compensation matrices, and
 * FSC and SSC gains) and reads and writes them as a versioned sequence of formatter objects.
 * Serialize always writes the Ver3 layout. Deserialize accepts Ver1, Ver2 and Ver3 and leaves any
 * field a version lacks at a reset or previous value. InitCompensation resets the values but keeps
 * each matrix's existing channel names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using CTG_Tube_RDC;

namespace CTG_Template_EDC
{
    internal class CTG_Template_Compensate : ITemplateCompensate
    {
        /// <summary>
        /// 使用补偿标记
        /// </summary>
        private Boolean m_bUseCompensation = false;

        /// <summary>
        /// 高速流速补偿标记
        /// </summary>
        private Boolean m_bAHCompSync = false;

        /// <summary>
        /// 流式细胞仪补偿信息
        /// </summary>
        private CompensationInfo m_CompensationInfoHeight = new CompensationInfo(1);

        /// <summary>
        /// 流式细胞仪补偿信息
        /// </summary>
        private CompensationInfo m_CompensationInfoArea = new CompensationInfo(1);

        /// <summary>
        /// 前向散射光电倍增增益
        /// </summary>
        private int m_gainFSC = 0;

        /// <summary>
        /// 侧向散射光电倍增增益
        /// </summary>
        private int m_gainSSC = 0;

        /// <summary>
        /// 使用补偿标记
        /// </summary>
        public Boolean UseCompensation
        {
            get
            {
                return this.m_bUseCompensation;
            }
            set
            {
                this.m_bUseCompensation = value;
            }
        }

        /// <summary>
        /// 高速流速补偿标记
        /// </summary>
        public Boolean AHCompSync
        {
            get
            {
                return this.m_bAHCompSync;
            }
            set
            {
                this.m_bAHCompSync = value;
            }
        }

        /// <summary>
        /// 流式细胞仪补偿信息
        /// </summary>
        public CompensationInfo CompensationInfoHeight
        {
            get
            {
                return this.m_CompensationInfoHeight;
            }
            set
            {
                // The setter stores a new CompensationInfo built from value instead of the
                // reference passed in, while the getter returns the stored instance.
                this.m_CompensationInfoHeight = new CompensationInfo(value);
            }
        }

        /// <summary>
        /// 流式细胞仪补偿信息
        /// </summary>
        public CompensationInfo CompensationInfoArea
        {
            get
            {
                return this.m_CompensationInfoArea;
            }
            set
            {
                // This is built from value the same way as in the height setter.
                this.m_CompensationInfoArea = new CompensationInfo(value);
            }
        }

        /// <summary>
        /// 前向散射光电倍增增益
        /// </summary>
        public int GainFSC 
        { 
            get
            {
                return this.m_gainFSC;
            }
            set
            {
                this.m_gainFSC = value;
            }
        }
        /// <summary>
        /// 侧向散射光电倍增增益
        /// </summary>
        public int GainSSC
        {
            get
            {
                return this.m_gainSSC;
            }
            set
            {
                this.m_gainSSC = value;
            }
        }

        /// <summary>
        /// 模板数据向流输出
        /// </summary>
        /// <param name="formatter">格式规则</param>
        /// <param name="stream">流对象</param>
        public void Serialize(IFormatter formatter, Stream stream)
        {
            // Only Ver3 is ever produced; the older layouts are only read.
            Int32 version = (int)CTG_Template_Enum.Compensate.Ver3;    // 数据版本

            // Values are written in a fixed order with no names, so Deserialize must read them
            // back in exactly this order and with the same types.
            formatter.Serialize(stream, version);                       // 写入数据版本
            formatter.Serialize(stream, this.m_bUseCompensation);       // 写入使用补偿标记
            formatter.Serialize(stream, this.m_bAHCompSync);            // 高速流速补偿标记
            formatter.Serialize(stream, this.m_CompensationInfoHeight); // 写入高向补偿信息对象
            formatter.Serialize(stream, this.m_CompensationInfoArea);   // 写入面积补偿信息对象
            formatter.Serialize(stream, this.m_gainFSC);                // 前向增益电压值
            formatter.Serialize(stream, this.m_gainSSC);                // 侧向增益电压值
 
        }

        /// <summary>
        /// 模板从流向输入数据
        /// </summary>
        /// <param name="formatter">格式规则</param>
        /// <param name="stream">流对象</param>
        public void Deserialize(IFormatter formatter, Stream stream)
        {
            Int32 version = 0;
            // The gains are cleared first because Ver1 and Ver2 data carry no gains; for example,
            // a Ver2 file leaves both gains at 0 whatever they were before, and so does a rejected
            // version.
            m_gainFSC = 0;
            m_gainSSC = 0;
            version = (int)formatter.Deserialize(stream);
            switch (version)
            {
                // Ver1 reads three objects after the version and has no AHCompSync entry, so that
                // flag keeps whatever value the object held before the call.
                case ((int)CTG_Template_Enum.Compensate.Ver1):                                  // 数据版本1
                    this.m_bUseCompensation = (Boolean)formatter.Deserialize(stream);           // 写入使用补偿标记
                    this.m_CompensationInfoHeight = (CompensationInfo)formatter.Deserialize(stream);// 读入高向补偿信息对象
                    this.m_CompensationInfoArea = (CompensationInfo)formatter.Deserialize(stream);  // 读入面积补偿信息对象
                    break;
                // Ver2 adds AHCompSync after the use flag, so four objects follow the version.
                case ((int)CTG_Template_Enum.Compensate.Ver2):                                  // 数据版本2
                    this.m_bUseCompensation = (Boolean)formatter.Deserialize(stream);           // 写入使用补偿标记
                    this.m_bAHCompSync = (Boolean)formatter.Deserialize(stream);                // 高速流速补偿标记
                    this.m_CompensationInfoHeight = (CompensationInfo)formatter.Deserialize(stream);// 读入高向补偿信息对象
                    this.m_CompensationInfoArea = (CompensationInfo)formatter.Deserialize(stream);  // 读入面积补偿信息对象
                    break;
                // Ver3 mirrors Serialize, with six objects after the version.
                case ((int)CTG_Template_Enum.Compensate.Ver3):                                  // 数据版本3
                    this.m_bUseCompensation = (Boolean)formatter.Deserialize(stream);           // 写入使用补偿标记
                    this.m_bAHCompSync = (Boolean)formatter.Deserialize(stream);                // 高速流速补偿标记
                    this.m_CompensationInfoHeight = (CompensationInfo)formatter.Deserialize(stream);// 读入高向补偿信息对象
                    this.m_CompensationInfoArea = (CompensationInfo)formatter.Deserialize(stream);  // 读入面积补偿信息对象
                    this.m_gainFSC = (int)formatter.Deserialize(stream);                        // 前向增益电压值
                    this.m_gainSSC = (int)formatter.Deserialize(stream);                        // 侧向增益电压值
                    break;
                default:
                    // Any other version aborts the load; by then only the gains have been changed.
                    throw new SerializationException("Unreadable data version.");
            }
        }

        /// <summary>
        /// 创建一补偿模板信息
        /// </summary>
        public void New()
        {
        }

        /// <summary>
        /// 初始化补偿模板
        /// </summary>
        public void InitCompensation()
        {
            // Unlike the use flag and both gains, AHCompSync is not reset here.
            this.m_bUseCompensation = false;
            this.m_gainFSC = 0;
            this.m_gainSSC = 0;
            
            // A matrix can be null only if Deserialize read a null object, because the field
            // initializers and both setters always assign a new instance.
            if (this.m_CompensationInfoHeight != null)
            {
                // The current channel names are copied into a new list, and the matrix is
                // reinitialized over that same set of channels.
                List<string> listHeight = new List<string>(this.m_CompensationInfoHeight.ArrayChannelName);
                this.m_CompensationInfoHeight.InitMatrix(listHeight);
            }
            if (this.m_CompensationInfoArea != null)
            {
                List<string> listArea = new List<string>(this.m_CompensationInfoArea.ArrayChannelName);
                this.m_CompensationInfoArea.InitMatrix(listArea);
            }
        }
    }
}
