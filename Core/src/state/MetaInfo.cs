using System;
using System.Collections.Generic;
using System.Security;

namespace Core.solmeren.state
{
    /// <summary>
    /// Class MetaInfo used for meta information about states.
    /// In XML meta information is presented the following way:
    /// 
    /// <element attribute1="value" attribute2="value2">content</element>
    /// 
    /// The MetaInfo object corresponds to this structure and consists of the element name (i.e. element), the element content and attributes list. 
    /// </summary>
    public class MetaInfo : IXMLObject
    {
        protected Dictionary<String, String> _attributes = new Dictionary<string, string>();
        protected String _content = String.Empty;
        protected String _name;
        /// <summary>
        /// Attributes property.		
        /// </summary>
        public Dictionary<String, String> Attributes
        {
            get { return _attributes; }
            set { _attributes = value; }
        }

        /// <summary>
        /// Content property
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// Name property.		
        /// </summary>
        public String Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// XML property, which return the XML representation of MetaInfo.		
        /// </summary>
        public String XML
        {
            get
            {
                String element = "<" + this._name + " ";
                foreach (String name in _attributes.Keys)
                {
                    element += name + "=\"" + SecurityElement.Escape(_attributes[name]) + "\" ";
                }
                return element + ">" + _content + "</" + _name + ">";
            }
        }
    }
}
