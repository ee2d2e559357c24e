// Stand-in for the support framework's customer feedback survey: it always offers the survey and
// logs the page it is run for.
using HP.SupportFramework.Common.Utilities;

namespace HP.SupportFramework
{
    public class CustomerFeedback
    {
        public bool ShowFeedbackPrompt(string area)
        {
            return true;
        }

        public void LaunchCustomerFeedback(int pageIndex)
        {
            DebugLog.LogDebugMessage("[CustomerFeedback] page " + pageIndex);
        }
    }
}
