using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace IXVEVO.SupportAssistant.Engine.Contact
{
    /// <summary>
    /// One entry of the contact-options cache file that the host leaves at
    /// LocalApplicationData\MellaDor\HP Support Framework\Contact\ContactOptions.xml.
    /// </summary>
    public class ContactOption
    {
        [XmlAttribute]
        public string Type { get; set; } = "";

        [XmlAttribute]
        public string DisplayName { get; set; } = "";

        /// <summary>
        /// '/'-separated phone numbers.
        /// </summary>
        [XmlAttribute]
        public string Phones { get; set; } = "";

        /// <summary>
        /// The hours as display text.
        /// </summary>
        [XmlAttribute]
        public string Time { get; set; } = "";

        [XmlAttribute]
        public bool InWorkingHours { get; set; }

        /// <summary>
        /// "Mandatory", "Optional" or "None".
        /// </summary>
        [XmlAttribute]
        public string PhoneRequirement { get; set; } = "";

        [XmlAttribute]
        public string PhoneNumberMask { get; set; } = "";

        [XmlArray("Services"), XmlArrayItem("Service")]
        public List<ServiceDetail> Services { get; set; } = new List<ServiceDetail>();

        /// <summary>
        /// The option of the given type, or null where the file is missing, unreadable or has none.
        /// </summary>
        public static ContactOption Load(string path, string type)
        {
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(List<ContactOption>), new XmlRootAttribute("ContactOptions"));
                    List<ContactOption> options = (List<ContactOption>)serializer.Deserialize(stream);
                    return options.FirstOrDefault(option => option.Type == type);
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
