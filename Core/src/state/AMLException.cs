using System;

namespace Core.solmeren.state
{
	public class AMLException : System.ApplicationException
	{
		public AMLException()
			: base("AMLException")
		{
		}

		public AMLException(string msg)
			: base(msg)
		{
		}
	}
}
