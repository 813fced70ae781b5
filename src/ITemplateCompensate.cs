namespace CTG_Template_EDC
{
    using CTG_Tube_RDC;

    using System;

    public interface ITemplateCompensate : ITemplateBase
    {
        /// <summary>
        /// This method initializes Compensation.
        /// </summary>
        void InitCompensation();

        /// <summary>
        /// Gets and sets whether the compensation is well used for collecting.
        /// </summary>
        Boolean UseCompensation { get; set; }

        /// <summary>
        /// Gets and sets whether the trigger is height compensated.
        /// </summary>
        Boolean AHCompSync { get; set; }

        /// <summary>
        /// Gets and sets CompensationInfo for height
        /// </summary>
        CompensationInfo CompensationInfoHeight { get; set; }

        /// <summary>
        /// Gets and sets CompensationInfo for area.
        /// </summary>
        CompensationInfo CompensationInfoArea { get; set; }

        /// <summary>
        /// Gets and sets the FSC gain.
        /// </summary>
        Int32 GainFSC { get; set; }

        /// <summary>
        /// Gets and sets the SSC gain.
        /// </summary>
        Int32 GainSSC { get; set; }
    }
}
