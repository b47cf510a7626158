/*
 * Marks an assembly as holding the code of a stateful namespace, named by its identifier. The
 * designer's code generator puts one on the generated code for each stateful namespace of a model.
 */
using System;

namespace Core.solmeren.state.application
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public class StatefulNamespace : System.Attribute
	{
		private string identifier;
		public string Identifier
		{
			get
			{
				return this.identifier;
			}
		}
		public StatefulNamespace(string identifier)
		{
			this.identifier = identifier;
		}
	}
}
