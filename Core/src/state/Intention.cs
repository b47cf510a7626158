/*
 * One of the user's objectives, as the server lists them for GET /objectives:
 * <objectives><objective id="..." name="...">description</objective>...</objectives>.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Core.solmeren.state
{
    public class Intention
    {
        public string Id;
        public string Name;
        public string Description;

        /// <summary>
        /// Returns null for text that is not XML.
        /// </summary>
        public static List<Intention> FromXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(new StringReader(xml));
            }
            catch (XmlException)
            {
                return null;
            }
            List<Intention> intentions = new List<Intention>();
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                XmlElement e = node as XmlElement;
                if (e == null)
                    continue;
                Intention i = new Intention();
                i.Id = e.GetAttribute("id");
                i.Name = e.GetAttribute("name");
                i.Description = e.InnerText;
                intentions.Add(i);
            }
            return intentions;
        }
    }
}
