/*
 * Defines a sample-carrier template that exposes the carrier, tubes and tube-to-well assignments
 * it has loaded. CheckTubeCount receives the new tube count and returns whether loading may
 * continue.
 */
using CTG_CarrierTubeAssign_EDC;
using CTG_SampleCarrier_EDC;
using CTG_Tube_EDC;
using System.Collections.Generic;

namespace CTG_Template_EDC
{
    public delegate bool CheckTubeCountEventHandel(int newTubeCount);
    public interface ITemplateSampleCarrier : ITemplateBase
    {
        ICarrierTubeAssignManage CarrierTubeAssignManage { get; set; }

        List<ICarrierTubeAssign> TemplateAssignList { get; }

        List<ITube> TemplateTubeList { get; }

        ISampleCarrier TemplateSampleCarrier { get; }

        CheckTubeCountEventHandel CheckTubeCount { get; set; }
    }
}
