/*
 * Round-trips a registration: Load on a path with no file gives an object whose fields are null,
 * and Save, which takes no path, writes back to that path so a second Load returns every field
 * unchanged.
 */
using System.IO;
using IXVEVO.SupportAssistant.Engine.Contact;
using Xunit;

namespace ContactTechnicalSupport.Tests
{
    public class RegistrationInfoTests
    {
        [Fact]
        public void SavedRegistrationLoadsBackAndMissingFileIsEmpty()
        {
            // The random folder does not exist yet, so the first Load finds no file and Save must
            // create the folder.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Registration.xml");
            RegistrationInfo info = RegistrationInfo.Load(path);
            Assert.Null(info.FirstName);
            Assert.Null(info.Email);

            info.FirstName = "Ann";
            info.LastName = "Lee";
            info.Email = "ann@example.com";
            info.Phone = "555 0100";
            info.ProblemDescription = "No sound";
            info.SelectDeviceSN = "SN1";
            info.Save();

            RegistrationInfo loaded = RegistrationInfo.Load(path);
            Assert.Equal("Ann", loaded.FirstName);
            Assert.Equal("Lee", loaded.LastName);
            Assert.Equal("ann@example.com", loaded.Email);
            Assert.Equal("555 0100", loaded.Phone);
            Assert.Equal("No sound", loaded.ProblemDescription);
            Assert.Equal("SN1", loaded.SelectDeviceSN);
            // The recursive delete removes the saved file along with its folder.
            Directory.Delete(Path.GetDirectoryName(path), true);
        }
    }
}
