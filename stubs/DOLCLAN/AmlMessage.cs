/*
 * Stand-in for the DOLCLAN library (not on NuGet): the wire form of the replication messages that
 * the DistributedObject stand-in exchanges between peers, one UTF-8 XML element per datagram:
 *   <dolclan node="N" op="new|set|del|hello" object="O" type="T"><var name="x" kind="s|b|n">v</var></dolclan>
 * kind s is a string, b base64 bytes, n null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace DOLCLAN.Aml.dom
{
    public class AmlMessage
    {
        public string Node;
        public string Operation;
        public string ObjectId;
        public string TypeName;
        public readonly List<KeyValuePair<string, object>> Variables = new List<KeyValuePair<string, object>>();

        public byte[] ToBytes()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("dolclan");
            root.SetAttribute("node", Node);
            root.SetAttribute("op", Operation);
            if (ObjectId != null)
                root.SetAttribute("object", ObjectId);
            if (TypeName != null)
                root.SetAttribute("type", TypeName);
            foreach (KeyValuePair<string, object> v in Variables)
            {
                XmlElement e = doc.CreateElement("var");
                e.SetAttribute("name", v.Key);
                if (v.Value == null)
                    e.SetAttribute("kind", "n");
                else if (v.Value is byte[])
                {
                    e.SetAttribute("kind", "b");
                    e.InnerText = Convert.ToBase64String((byte[])v.Value);
                }
                else
                {
                    e.SetAttribute("kind", "s");
                    e.InnerText = v.Value.ToString();
                }
                root.AppendChild(e);
            }
            doc.AppendChild(root);
            return Encoding.UTF8.GetBytes(doc.OuterXml);
        }

        public static AmlMessage Parse(byte[] data, int length)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(Encoding.UTF8.GetString(data, 0, length));
            XmlElement root = doc.DocumentElement;
            AmlMessage m = new AmlMessage();
            m.Node = root.GetAttribute("node");
            m.Operation = root.GetAttribute("op");
            m.ObjectId = root.HasAttribute("object") ? root.GetAttribute("object") : null;
            m.TypeName = root.HasAttribute("type") ? root.GetAttribute("type") : null;
            foreach (XmlElement e in root.SelectNodes("var"))
            {
                string kind = e.GetAttribute("kind");
                object value = kind == "n" ? null : kind == "b" ? (object)Convert.FromBase64String(e.InnerText) : e.InnerText;
                m.Variables.Add(new KeyValuePair<string, object>(e.GetAttribute("name"), value));
            }
            return m;
        }
    }
}
