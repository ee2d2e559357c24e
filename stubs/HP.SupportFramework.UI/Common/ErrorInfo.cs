// Stand-in for the support framework's error record.
namespace HP.SupportFramework.Common.ErrorHandler
{
    public class ErrorInfo
    {
        public ErrorInfo(string message, string errorCode, bool showInProduction)
        {
            Message = message;
            ErrorCode = errorCode;
            ShowInProduction = showInProduction;
        }

        public string Message { get; set; }
        public string ErrorCode { get; set; }
        public bool ShowInProduction { get; set; }
    }
}
