// Stand-in for the support framework's signature check: true only for a file with an Authenticode
// certificate whose subject holds "HP"; an unsigned file never passes.
using System.Security.Cryptography.X509Certificates;

namespace HP.SupportFramework.Common.Security
{
    public static class Validation
    {
        public static bool VerifyHPSignature(string path)
        {
            try
            {
                return X509Certificate.CreateFromSignedFile(path).Subject.Contains("HP");
            }
            catch
            {
                return false;
            }
        }
    }
}
