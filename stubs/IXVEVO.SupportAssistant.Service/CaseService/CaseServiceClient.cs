// Stand-in for the case web service: keeps the cases it makes in a file under the temp folder,
// numbers each after the last stored, and estimates the wait from the cases of the last hour.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace IXVEVO.SupportAssistant.Service.CaseService
{
    public class CaseServiceClient
    {
        private static readonly string StorePath = Path.Combine(Path.GetTempPath(), "ContactTechnicalSupport.Cases.xml");

        public CFCaseInfo CreateCase(string firstName, string lastName, string email, string phone,
            string description, string optionType, string serialNumber)
        {
            XDocument store = File.Exists(StorePath) ? XDocument.Load(StorePath) : new XDocument(new XElement("Cases"));
            XElement last = store.Root.Elements("Case").LastOrDefault();
            DateTime now = DateTime.UtcNow;

            CFCaseInfo caseInfo = new CFCaseInfo
            {
                CaseNumber = (last == null ? 1 : (long)last.Attribute("Number") + 1).ToString(CultureInfo.InvariantCulture),
                Id = Guid.NewGuid().ToString()
            };
            store.Root.Add(new XElement("Case",
                new XAttribute("Number", caseInfo.CaseNumber),
                new XAttribute("Id", caseInfo.Id),
                new XAttribute("Created", now),
                new XAttribute("FirstName", firstName ?? ""),
                new XAttribute("LastName", lastName ?? ""),
                new XAttribute("Email", email ?? ""),
                new XAttribute("Phone", phone ?? ""),
                new XAttribute("Description", description ?? ""),
                new XAttribute("OptionType", optionType ?? ""),
                new XAttribute("SerialNumber", serialNumber ?? "")));
            store.Save(StorePath);

            int lastHour = store.Root.Elements("Case").Count(c => (DateTime)c.Attribute("Created") > now.AddHours(-1));
            caseInfo.Estimated_Wait_Time = (lastHour * 1.5).ToString(CultureInfo.InvariantCulture);
            return caseInfo;
        }
    }
}
