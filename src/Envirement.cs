namespace pictools
{
	using System.Drawing;

	/// <summary>
	/// The settings that Form1 and its dialogs read and write. Form1 saves them to settings.conf
	/// on closing and reads them back at start; these values are the defaults when there is no
	/// such file. They agree with the designer's values in Form1.
	/// </summary>
	public class Envirement
	{
		public static bool addText = false;
		// 1 proportional width, 2 absolute size, 3 unchanged
		public static int resize = 1;
		public static int width1 = 1024;
		public static int width2 = 1024;
		public static int height2 = 768;
		public static bool changeName = false;
		public static string defaultName = "图片";
		public static bool changeFormat = false;
		public static string formatType = ".jpg";
		public static string text = "批量图片处理";
		public static int x = 20;
		public static int y = 20;
		public static Color borderColor = Color.Black;
		public static Color foreColor = Color.White;
		public static Font font = new Font(FontFamily.GenericSansSerif,12);
		// 1 top-left, 2 bottom-left, else x,y
		public static int locationType = 1;
		public static string mail = "";
		public static string RotateText = "不进行旋转和翻转";
		public static bool TextRotated = false;
	}
}
