using System.Windows.Forms;

namespace ConnectConfig
{
	internal class MyCustomPlace : FileDialogCustomPlace
	{
		/// <summary>
		/// The directory path is passed unchanged to the base.
		/// </summary>
		public MyCustomPlace(string dir) : base(dir)
		{
		}

		public override string ToString()
		{
			// Prepends a fixed marker to the base text.
			return "Boo! " + base.ToString();
		}
	}
}
