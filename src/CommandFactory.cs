/*
 * Hands out the template save and open commands through their public interfaces so that callers
 * never see the internal command classes. Each call returns a new command object.
 */
namespace CTG_Template_EDC
{
    /// <summary>
    /// 提供模板作成和读込Command对象的工厂类
    /// </summary>
    public class CommandFactory
    {
        /// <summary>
        /// 创建一模板作成Command对象
        /// </summary>
        /// <returns>模板作成Command对象</returns>
        public static ICommand_SaveSampleCarrierTemplate CreateSaveSampleCarrierTemplate()
        {
            return new CTG_Command_SaveSampleCarrierTemplate();
        }

        /// <summary>
        /// 创建一模板读込Command对象
        /// </summary>
        /// <returns>模板读込Command对象</returns>
        public static ICommand_OpenSampleCarrierTemplate CreateOpenSampleCarrierTemplate()
        {
            return new CTG_Command_OpenSampleCarrierTemplate();
        }
    }
}
