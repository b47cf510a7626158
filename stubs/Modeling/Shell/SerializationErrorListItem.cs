// Stand-in for the Shell part of Visual Studio's Modeling SDK, written from its callers (SOLMEREN.Tools.DslPackage):
// an error list entry for a load or save message, and the schema resolver that finds a file format's .xsd.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>One message of a load or save, as the document puts it in the error list.</summary>
	public class SerializationErrorListItem
	{
		public SerializationErrorListItem(IServiceProvider serviceProvider, SerializationMessage message)
		{
			if (message == null) throw new ArgumentNullException("message");
			this.SerializationMessage = message;
		}

		public SerializationMessage SerializationMessage { get; private set; }

		public override string ToString()
		{
			return this.SerializationMessage.ToString();
		}
	}

	/// <summary>Finds the schemas of an XML namespace among the .xsd files of the host's folder.</summary>
	public class ModelingSchemaResolver : ISchemaResolver
	{
		public ModelingSchemaResolver(IServiceProvider serviceProvider)
		{
		}

		public IList<string> ResolveSchema(string targetNamespace)
		{
			List<string> schemas = new List<string>();
			foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.xsd"))
			{
				using (XmlReader reader = XmlReader.Create(file))
				{
					if (reader.MoveToContent() == XmlNodeType.Element && reader.GetAttribute("targetNamespace") == targetNamespace)
					{
						schemas.Add(file);
					}
				}
			}
			return schemas;
		}
	}
}
