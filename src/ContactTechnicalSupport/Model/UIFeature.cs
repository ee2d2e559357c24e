namespace ContactTechnicalSupport.Model
{
    /// <summary>
    /// What the selected contact option turns on in the screens; set once at the start.
    /// </summary>
    public static class UIFeature
    {
        public static CTSTypes CTSType { get; set; }
        public static PhoneRequirements PhoneRequirement { get; set; }
        public static string PhoneNumberMask { get; set; }
    }

    public enum CTSTypes
    {
        LMIChat,
        LMIChatReboot,
        LMIChatCallback,
        Call,
        CallHP,
        CallMe
    }

    public enum PhoneRequirements
    {
        Mandatory,
        Optional,
        None
    }
}
