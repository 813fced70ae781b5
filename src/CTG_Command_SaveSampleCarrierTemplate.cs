/*
 * Writes the sample carrier template to a binary file by building a template object around the
 * given assignment manager and letting it serialize itself into a newly created file. Errors are
 * reported through SavedAsSampleCarrierTemplateEvent instead of being thrown.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using CMN_Command;
using CTG_CarrierTubeAssign_EDC;

namespace CTG_Template_EDC
{
    /// <summary>
    /// 处理模板作成时的的command
    /// </summary>
    internal class CTG_Command_SaveSampleCarrierTemplate : CMN_Command.CMN_Command, ICommand_SaveSampleCarrierTemplate
    {
        /// <summary>
        /// 模板文件路径属性
        /// </summary>
        public String TemplateFilePath { get; set; }

        /// <summary>
        /// 样品管样关联管理器
        /// </summary>
        public ICarrierTubeAssignManage CarrierTubeAssignManage { get; set; }

        /// <summary>
        /// 另存为样品架模板时的事件
        /// </summary>
        public Action<Exception> SavedAsSampleCarrierTemplateEvent { get; set; }

        /// <summary>
        /// 处理样品架模板作成时的具体处理。
        /// </summary>
        public override void Do()
        {
            Stream stream = null;
            IFormatter formatter = new BinaryFormatter();
            try
            {
                // FileMode.Create creates the file, or truncates an existing one, before any data
                // is written.
                stream = new FileStream(TemplateFilePath, FileMode.Create, FileAccess.Write);
                ITemplateSampleCarrier templateSampleCarrier = CTG_Template_EDC_Factory.CreateTemplateSampleCarrier();
                templateSampleCarrier.CarrierTubeAssignManage = CarrierTubeAssignManage;
                // This writes the same template object type that the open command deserializes.
                templateSampleCarrier.Serialize(formatter, stream);
            }
            catch (Exception ex)
            {
                //保存样品架模板失败时触发界面的异常处理
                if (SavedAsSampleCarrierTemplateEvent != null)
                {
                    // With no handler attached, the exception is swallowed and Do returns
                    // normally.
                    SavedAsSampleCarrierTemplateEvent(ex);
                }
            }
            finally
            {
                // The stream is null only when opening the file failed.
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }
    }
}
