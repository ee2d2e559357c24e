namespace IXVEVO.SupportAssistant.Engine.Utils
{
    /// <summary>
    /// What the contact form reports of the user's choices.
    /// </summary>
    public static class IISReport
    {
        public static bool AcceptTermsAndConditions { get; set; }
    }
}
