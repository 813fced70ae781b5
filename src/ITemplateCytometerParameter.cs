namespace CTG_Template_EDC
{
    using CTG_Cytometer_RDC;


    /// <summary>
    /// This interface defines cytometer parameter information.
    /// It also inherits ITemplateBase interface.
    /// </summary>
    public interface ITemplateCytometerParameter : ITemplateBase
    {
        CytometerInfo CytometerInfo { get; set; }
    }
}
