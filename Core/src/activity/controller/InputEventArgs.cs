using System.Windows.Forms;

namespace Core.solmeren.activity.controller
{
	public class InputEventArgs
	{
		public InputEventArgs()
		{
		}
	}
}
