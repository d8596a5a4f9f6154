// Stand-in for MotionDesk's user data manager: it records the registered user data, creates each object from its class
// id as COM would, and restores and saves it through an XML file of sections of tag and value.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using torneTec.Common;
using torneTec.Common.Serialization;
using torneTec.Common.UserData;

namespace MotionDesk
{
    public class UserDataManager : IDSUserDataManager
    {
        private readonly string file;
        private readonly Dictionary<int, IDSUserDataInternal> userData = new Dictionary<int, IDSUserDataInternal>();
        private readonly Dictionary<int, Guid> registered = new Dictionary<int, Guid>();

        public UserDataManager(string file)
        {
            this.file = file;
        }

        public void RegisterUserData(int id, string classId)
        {
            registered[id] = new Guid(classId);
        }

        public void Restore()
        {
            XElement root = File.Exists(file) ? XElement.Load(file) : new XElement("UserData");
            foreach (KeyValuePair<int, Guid> registration in registered)
            {
                Type type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => a.GetExportedTypes())
                    .First(t => t.IsClass && t.GUID == registration.Value && typeof(IDSUserDataInternal).IsAssignableFrom(t));
                userData[registration.Key] = (IDSUserDataInternal)Activator.CreateInstance(type);
                userData[registration.Key].Deserialize(new XmlSections(Element(root, registration.Key), false));
            }
        }

        public void Save()
        {
            XElement root = new XElement("UserData");
            foreach (KeyValuePair<int, IDSUserDataInternal> item in userData)
            {
                item.Value.Serialize(new XmlSections(Element(root, item.Key), true));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            root.Save(file);
        }

        private static XElement Element(XElement root, int id)
        {
            XElement element = root.Elements("Data").FirstOrDefault(e => (int)e.Attribute("id") == id);
            if (element == null)
            {
                element = new XElement("Data", new XAttribute("id", id));
                root.Add(element);
            }
            return element;
        }

        /// <summary>
        /// Sections of tag and value: reading opens only a section that was written.
        /// </summary>
        private class XmlSections : IDSSerialize
        {
            private readonly XElement data;
            private readonly bool writing;
            private XElement section;

            public XmlSections(XElement data, bool writing)
            {
                this.data = data;
                this.writing = writing;
            }

            public int OpenSection(ref string name)
            {
                string sectionName = name;
                section = data.Elements("Section").FirstOrDefault(e => (string)e.Attribute("name") == sectionName);
                if (section == null && writing)
                {
                    section = new XElement("Section", new XAttribute("name", name));
                    data.Add(section);
                }
                return (int)(section == null ? OperationResult.dsERR_FAIL : OperationResult.dsERR_OK);
            }

            public int ReadData(ref string tag, out object value)
            {
                string tagName = tag;
                XElement item = section == null ? null : section.Elements("Item").FirstOrDefault(e => (string)e.Attribute("tag") == tagName);
                value = item == null ? null : item.Value;
                return (int)(item == null ? OperationResult.dsERR_FAIL : OperationResult.dsERR_OK);
            }

            public void WriteData(string tag, object value)
            {
                section.Add(new XElement("Item", new XAttribute("tag", tag), Convert.ToString(value)));
            }

            public void CloseSection()
            {
                section = null;
            }
        }
    }
}
