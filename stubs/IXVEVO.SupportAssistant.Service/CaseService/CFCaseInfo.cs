// Stand-in for the case web service's answer.
namespace IXVEVO.SupportAssistant.Service.CaseService
{
    public class CFCaseInfo
    {
        public string CaseNumber { get; set; }
        public string Id { get; set; }

        /// <summary>
        /// Minutes, as a decimal string.
        /// </summary>
        public string Estimated_Wait_Time { get; set; }
    }
}
