/*
 * Keeps a template's cytometer information and reads and writes it as a version number followed by
 * one CytometerInfo object. Ver1 is the only version written or accepted.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using CTG_Cytometer_RDC;

namespace CTG_Template_EDC
{
    /// <summary>
    /// 模板仪器参数类
    /// </summary>
    internal class CTG_Template_CytometerParameter : ITemplateCytometerParameter
    {
        /// <summary>
        /// 流式细胞仪信息对象
        /// </summary>
        private CytometerInfo m_cytometer = new CytometerInfo();

        /// <summary>
        /// 流式细胞仪信息对象
        /// </summary>
        public CytometerInfo CytometerInfo
        {
            get
            {
                return this.m_cytometer;
            }
            set
            {
                // Unlike the compensation setters, this keeps the passed reference as it is, and
                // null is not rejected.
                this.m_cytometer = value;
            }
        }

        ~CTG_Template_CytometerParameter()
        {
        }

        #region IDataManageBase 成员

        /// <summary>
        /// 模板数据向流输出
        /// </summary>
        /// <param name="formatter">格式规则</param>
        /// <param name="stream">流对象</param>
        public void Serialize(IFormatter formatter, Stream stream)
        {
            Int32 version = (int)CTG_Template_Enum.Cytometer.Ver1;  // 数据版本

            formatter.Serialize(stream, version);                   // 写入数据版本
            formatter.Serialize(stream, this.m_cytometer);          // 写入流式细胞仪对象
         }

        /// <summary>
        /// 模板从流向输入数据
        /// </summary>
        /// <param name="formatter">格式规则</param>
        /// <param name="stream">流对象</param>
        public void Deserialize(IFormatter formatter, Stream stream)
        {
            // 读取数据版本
            Int32 version = 0;
            // The version has to be consumed first because Serialize writes it ahead of the
            // object.
            version = (int)formatter.Deserialize(stream);

            switch (version)
            {
                case (int)CTG_Template_Enum.Cytometer.Ver1:           // 数据版本1
                    this.m_cytometer = (CytometerInfo)formatter.Deserialize(stream);         // 读入流式细胞仪对象
                    break;
                default:
                    // Any version other than Ver1 throws and leaves the current CytometerInfo
                    // unchanged.
                    throw new SerializationException("Unreadable data version.");
            }
        }
        
        /// <summary>
        /// 创建一个仪器参数信息
        /// </summary>
        public void New()
        {

        }
        #endregion
    }
}
