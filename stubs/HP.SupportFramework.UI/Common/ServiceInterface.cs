// Stand-in for the support framework's service manager: decrypts a file protected for the current
// user.
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace HP.SupportFramework.ServiceManager.Interfaces
{
    public class ServiceInterface
    {
        public static readonly ServiceInterface Instance = new ServiceInterface();

        public string DecryptFile(string path)
        {
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(File.ReadAllBytes(path), null, DataProtectionScope.CurrentUser));
        }
    }
}
