/*
 * Holds the settings for a command that saves a sample-carrier template to a file path, including
 * a callback that takes an Exception.
 */
using CMN_Command;
using CTG_CarrierTubeAssign_EDC;
using System;

namespace CTG_Template_EDC
{
    public interface ICommand_SaveSampleCarrierTemplate : ICommand
    {
        string TemplateFilePath { get; set; }

        ICarrierTubeAssignManage CarrierTubeAssignManage { get; set; }

        Action<Exception> SavedAsSampleCarrierTemplateEvent { get; set; }
    }
}
