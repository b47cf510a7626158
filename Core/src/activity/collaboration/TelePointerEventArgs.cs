using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Core.solmeren.activity.collaboration{
	public class TelePointerEventArgs{

		private string sender;
		private string message;
		private Point coord;

		public string Sender{
			get{return sender;}
			set{sender = value;}
		}

		public string Message{
			get{return message;}
			set{message = value;}
		}

		public Point Coordinates{
			get{return coord;}
			set{coord = value;}
		}

		public TelePointerEventArgs(){}
	}
}
