using System;

namespace Core.solmeren.state.application
{
	[AttributeUsage(AttributeTargets.Field)]
	public class StatefulComponent : System.Attribute
	{
		private string id;
		public string Id
		{
			get
			{
				return this.id;
			}
		}
		public StatefulComponent(string id)
		{
			Console.WriteLine("statefulcomponent allocated");
			this.id = id;
		}
	}
}
