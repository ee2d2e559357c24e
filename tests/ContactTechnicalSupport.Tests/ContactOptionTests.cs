/*
 * Writes a two-option contact file to a temp file and checks that ContactOption.Load returns the
 * element of the requested type, with its attributes and nested Service elements mapped onto
 * properties. A type with no element, or a file that no longer exists, is expected to give null
 * rather than throw.
 */
using System.IO;
using IXVEVO.SupportAssistant.Engine.Contact;
using Xunit;

namespace ContactTechnicalSupport.Tests
{
    public class ContactOptionTests
    {
        [Fact]
        public void LoadFindsTheOptionOfATypeWithItsServices()
        {
            // GetTempFileName creates an empty file, which WriteAllText then overwrites with the
            // XML.
            string path = Path.GetTempFileName();
            File.WriteAllText(path,
                "<ContactOptions>" +
                "<ContactOption Type=\"1\" DisplayName=\"Call\" Phones=\"555 0100 / 555 0101\" InWorkingHours=\"true\" />" +
                "<ContactOption Type=\"2\" DisplayName=\"Chat\" PhoneRequirement=\"Optional\">" +
                "<Services><Service ServiceUrl=\"https://chat.test\" ChannelName=\"web\" CompanyID=\"7\" Days=\"Monday\" OpenTime=\"08:00\" CloseTime=\"17:00\" UtcOffset=\"60\" /></Services>" +
                "</ContactOption>" +
                "</ContactOptions>");

            ContactOption chat = ContactOption.Load(path, ContactOptionType.CHAT);
            Assert.Equal("Chat", chat.DisplayName);
            Assert.Equal("Optional", chat.PhoneRequirement);
            // The Chat element has no Phones attribute, so the expected default is an empty
            // string, not null.
            Assert.Equal("", chat.Phones);
            ServiceDetail service = Assert.Single(chat.Services);
            Assert.Equal("https://chat.test", service.ServiceUrl);
            Assert.Equal("7", service.CompanyID);
            Assert.Equal("17:00", service.CloseTime);
            Assert.Equal(60, service.UtcOffset);
            Assert.True(ContactOption.Load(path, ContactOptionType.PHONE).InWorkingHours);

            Assert.Null(ContactOption.Load(path, ContactOptionType.CALL_ME));
            File.Delete(path);
            Assert.Null(ContactOption.Load(path, ContactOptionType.CHAT));
        }
    }
}
