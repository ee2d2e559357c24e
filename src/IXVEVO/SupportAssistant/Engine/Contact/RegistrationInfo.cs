using System;
using System.IO;
using System.Xml.Serialization;

namespace IXVEVO.SupportAssistant.Engine.Contact
{
    /// <summary>
    /// The user's contact details, kept between runs in Registration.xml. OptionSelect is set by
    /// the start and is not saved.
    /// </summary>
    public class RegistrationInfo
    {
        /// <summary>
        /// The folder of the contact files: Registration.xml, and the ContactOptions.xml that the
        /// host leaves there.
        /// </summary>
        public static readonly string ContactFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "MellaDor", "HP Support Framework", "Contact");

        private static RegistrationInfo _instance;
        private string _path;

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string ProblemDescription { get; set; }
        public string SelectDeviceSN { get; set; }

        [XmlIgnore]
        public ContactOption OptionSelect { get; set; }

        /// <summary>
        /// Loaded once from the default path on first use.
        /// </summary>
        public static RegistrationInfo Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Load(Path.Combine(ContactFolder, "Registration.xml"));
                }
                return _instance;
            }
        }

        /// <summary>
        /// A missing file gives an empty registration that saves to the same path.
        /// </summary>
        public static RegistrationInfo Load(string path)
        {
            RegistrationInfo info = new RegistrationInfo();
            if (File.Exists(path))
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    info = (RegistrationInfo)new XmlSerializer(typeof(RegistrationInfo)).Deserialize(stream);
                }
            }
            info._path = path;
            return info;
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            using (FileStream stream = File.Create(_path))
            {
                new XmlSerializer(typeof(RegistrationInfo)).Serialize(stream, this);
            }
        }
    }
}
