/*
 * Resizes a batch of image files, optionally stamps outlined text on them, rotates or flips them,
 * and saves them under a chosen folder, name and format. Settings live in static fields of
 * Envirement, and the controls' event handlers keep those fields in step with the window.
 * InitDatas fills the fields and controls from settings.conf at start-up, and SaveConfigInfo
 * writes them back in the same line order when the form closes. button4_Click runs a batch by
 * calling Convert for each listed file; Convert uses DrawText and GetRotateType, and RefreshView
 * uses DrawText for the small preview. Unregistered use is capped at five files per run.
 */
namespace pictools
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	using System.IO;
	using Microsoft.Win32;

	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox groupBox2;

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.TextBox savepath;
		private System.Windows.Forms.RichTextBox textBox1;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.Button button8;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox width2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox width1;
		private System.Windows.Forms.CheckBox named;
		private System.Windows.Forms.TextBox name;
		private System.Windows.Forms.RadioButton radioButton3;
		public System.Windows.Forms.CheckBox addText;
		private System.Windows.Forms.TextBox height2;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.Button button9;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox6;

		public System.Windows.Forms.CheckBox checkBox2;
		/// <summary>
		/// Sequence number appended to the default name when renaming is on; it starts at 1, only
		/// ever grows for the life of the form, and is not stored in settings.conf.
		/// </summary>
		private int count =1;

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			// InitDatas runs before RefreshView so the preview is drawn with the text settings
			// just loaded rather than the defaults.
			InitDatas();
			this.RefreshView();

			// Opens the key with write access under LocalMachine. When the key is absent, or the
			// user has no right to write it, the version and path are simply not recorded.
			try
			{
				RegistryKey rk=Registry.LocalMachine.OpenSubKey(@"Software\belnevia\batchpictool",true);
				if (rk != null)
				{
					rk.SetValue("version",2.1);
					rk.SetValue("path",Application.StartupPath);
				}
			}
			catch (System.Security.SecurityException)
			{
			}
			
		}
		/// <summary>
		/// Reads settings.conf, one value per line in a fixed order: addText, resize mode, width1,
		/// width2, height2, rename flag, default name, changeFormat, format type, save path, text,
		/// x, y, border ARGB as four lines, fore ARGB as four lines, font family, font size,
		/// location type, mail, rotate text, text-rotated flag. SaveConfigInfo writes the same
		/// order, so a field added to one must be added at the same position in the other.
		/// </summary>
		private void  InitDatas()
		{
			//采用文本保存
			StreamReader sr = null;
			try
			{
				string path = Path.Combine(Application.StartupPath,"settings.conf");
				FileInfo fi = new FileInfo(path);
				// Without a settings file the Envirement defaults stay as they are and only the
				// save path is set, to the program folder.
				if (fi.Exists ==true)
				{
					// GB2312 is the encoding SaveConfigInfo writes with, so Chinese text such as
					// the default name and rotation label reads back intact.
					sr = new StreamReader(path,System.Text.Encoding.GetEncoding("GB2312"));
					// A file with too few lines makes ReadLine return null, so Trim or Int32.Parse
					// throws and control lands in the catch below with the defaults partly
					// overwritten.
					string info = sr.ReadLine().Trim();
					if (info == "1")
					{
						Envirement.addText = true;
					}
					else
					{
						Envirement.addText = false;
					}
					info = sr.ReadLine().Trim();
					// Any value other than "1" or "2" falls to mode 3, which Convert treats as
					// keeping the original size.
					if (info == "1")
					{
						Envirement.resize = 1;
					}
					else if (info == "2")
					{
						Envirement.resize = 2;
					}
					else
					{
						Envirement.resize = 3;
					}
					Envirement.width1 = Int32.Parse(sr.ReadLine());
					Envirement.width2 = Int32.Parse(sr.ReadLine());
					Envirement.height2 = Int32.Parse(sr.ReadLine());
					info = sr.ReadLine().Trim();
					if (info == "1")
					{
						Envirement.changeName = true;
					}
					else
					{
						Envirement.changeName = false;
					}
					Envirement.defaultName = sr.ReadLine().Trim();
					info = sr.ReadLine().Trim();
					// Only "0" turns format change off; any other text, including a blank line,
					// turns it on.
					if (info == "0")
					{
						Envirement.changeFormat = false;
					}
					else
					{
						Envirement.changeFormat = true;
					}
					Envirement.formatType = sr.ReadLine().Trim();
					savepath.Text = sr.ReadLine();
					Envirement.text = sr.ReadLine();
					Envirement.x = Int32.Parse(sr.ReadLine());
					Envirement.y = Int32.Parse(sr.ReadLine());
					int alpha = Int32.Parse(sr.ReadLine());
					int r = Int32.Parse(sr.ReadLine());
					int g = Int32.Parse(sr.ReadLine());
					int b = Int32.Parse(sr.ReadLine());
					// Color.FromArgb rejects components outside 0 to 255, which also ends up in
					// the catch.
					Envirement.borderColor = Color.FromArgb(alpha,r,g,b);
					alpha = Int32.Parse(sr.ReadLine());
					r = Int32.Parse(sr.ReadLine());
					g = Int32.Parse(sr.ReadLine());
					b = Int32.Parse(sr.ReadLine());
					Envirement.foreColor = Color.FromArgb(alpha,r,g,b);
					string family = sr.ReadLine();
					float size = (float)Double.Parse(sr.ReadLine());
					// The font is rebuilt from family name and size only, so style such as bold is
					// not kept between runs.
					Envirement.font =new Font(family,size);
					Envirement.locationType = Int32.Parse(sr.ReadLine());
					Envirement.mail = sr.ReadLine();
					Envirement.RotateText = sr.ReadLine();
					info = sr.ReadLine();
					if (info =="0")
					{
						Envirement.TextRotated = false;
					}
					else
					{
						Envirement.TextRotated = true;
					}
					sr.Close();

				}
				else
				{
					this.savepath.Text = Application.StartupPath;
				}
				//初始化界面
				name.Text = Envirement.defaultName;
				// Checking a radio button raises its CheckedChanged, and for buttons 2 and 3 that
				// runs ResizeChanged, which writes the mode back and sets which size boxes are
				// enabled.
				if (Envirement.resize == 1)
				{
					radioButton1.Checked = true;
				}
				else if (Envirement.resize == 2)
				{
					radioButton2.Checked = true;
				}
				else
				{
					radioButton3.Checked = true;
				}
				addText.Checked = Envirement.addText;
				button2.Enabled = addText.Checked;
				named.Checked = Envirement.changeName;
				// Setting these texts raises their TextChanged handlers, which check the 1 to
				// 10000 range and store the value back into Envirement.
				width1.Text = Envirement.width1.ToString();
				width2.Text = Envirement.width2.ToString();
				height2.Text = Envirement.height2.ToString();
				name.Text = Envirement.defaultName;

				width2.Enabled = radioButton2.Checked;
				width1.Enabled = radioButton1.Checked;
				name.Enabled = named.Checked;
				height2.Enabled = radioButton2.Checked;
				checkBox1.Checked = Envirement.changeFormat;
				comboBox1.Enabled = Envirement.changeFormat;
				// comboBox1 is a drop-down list, so setting Text selects the matching item; a
				// saved value that matches no item leaves the selection unchanged.
				comboBox1.Text = Envirement.formatType;
				// Setting item 0 first leaves a valid selection in the drop-down list even if the
				// saved rotation text matches none of its items. Its SelectedIndexChanged overwrites
				// Envirement.RotateText, so the saved text is kept aside first.
				string rotateText = Envirement.RotateText;
				comboBox2.Text = (string)comboBox2.Items[0];
				comboBox2.Text = rotateText;
				// checkBox2 reacts only to Click, so setting Checked here does not run its
				// handler; TextRotated already holds the loaded value.
				checkBox2.Checked = Envirement.TextRotated;

					
			}
			catch (Exception)
			{
				// A parse failure can occur while the reader is still open, so it is closed here
				// before giving up.
				if (sr != null)
				{
					sr.Close();
				}
				MessageBox.Show(this,"配置文件损坏，无法恢复上次的配置信息，系统将采用缺省配置。","消息框",MessageBoxButtons.OK,MessageBoxIcon.Information);
				// Returning here skips the registry check below, so the installation message is
				// shown only after the settings loaded without error.
				return;
			}
			//注册信息
			RegistryKey rk=Registry.LocalMachine.OpenSubKey(@"Software\belnevia\batchpictool");
			// The key is opened read-only; when it is absent the program still runs after the
			// message.
			if(rk==null)
			{
				MessageBox.Show(this,"系统没有正常安装！请重新通过安装程序安装\n不能直接采用复制的方式!","消息框",MessageBoxButtons.OK,MessageBoxIcon.Error);
			    return;
			}
			string info1 =(string) rk.GetValue("mailinfo");

		}

		/// <summary>
		/// Writes the settings back in the exact line order InitDatas reads. Some values come from
		/// the controls (addText, resize mode, sizes, rename flag, name, save path) and the rest
		/// from Envirement, which the handlers keep in step. Any failure is reported in a message
		/// box and the previous file may be left truncated.
		/// </summary>
		private void SaveConfigInfo()
		{
			try
			{
				string path = Path.Combine(Application.StartupPath,"settings.conf");
				FileInfo fi = new FileInfo(path);
				FileStream fs=null;
				// A missing file is created through FileInfo; an existing one is opened with
				// FileMode.Create, which truncates it so no stale lines remain after the new
				// content.
				if (fi.Exists == false)
				{
					fs =fi.Create();
				}
				if (fs ==null)
				{
					fs = new FileStream(path,FileMode.Create);
				}
				StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.GetEncoding("GB2312"));
				if (addText.Checked == true)
				{
					sw.WriteLine("1");
				}
				else
				{
					sw.WriteLine("0");
				}
				if (radioButton1.Checked == true)
				{
					sw.WriteLine("1");
				}
				else if (radioButton2.Checked == true)
				{
					sw.WriteLine("2");
				}
				else
				{
					sw.WriteLine("3");
				}
				sw.WriteLine(width1.Text);
				sw.WriteLine(width2.Text);
				sw.WriteLine(height2.Text);
				if (named.Checked == true)
				{
					sw.WriteLine("1");
				}
				else
				{
					sw.WriteLine("0");
				}
				sw.WriteLine(this.name.Text);
				if (Envirement.changeFormat == true)
				{
					sw.WriteLine("1");
				}
				else
				{
					sw.WriteLine("0");
				}
				sw.WriteLine(Envirement.formatType);
				sw.WriteLine(savepath.Text);
				sw.WriteLine(Envirement.text);
				sw.WriteLine(Envirement.x);
				sw.WriteLine(Envirement.y);
				sw.WriteLine(Envirement.borderColor.A);
				sw.WriteLine(Envirement.borderColor.R);
				sw.WriteLine(Envirement.borderColor.G);
				sw.WriteLine(Envirement.borderColor.B);
				sw.WriteLine(Envirement.foreColor.A);
				sw.WriteLine(Envirement.foreColor.R);
				sw.WriteLine(Envirement.foreColor.G);
				sw.WriteLine(Envirement.foreColor.B);
				sw.WriteLine(Envirement.font.FontFamily.Name);
				// Written with the current culture's float formatting, which InitDatas parses back
				// with Double.Parse under the same culture.
				sw.WriteLine(Envirement.font.Size);
				sw.WriteLine(Envirement.locationType);
				sw.WriteLine(Envirement.mail);
				sw.WriteLine(Envirement.RotateText);
				if (Envirement.TextRotated == false)
				{
					sw.WriteLine("0");
				}
				else
				{
					sw.WriteLine("1");
				}
				// Closing the writer flushes the buffered text; the stream is then closed as well.
				sw.Close();
				fs.Close();
			}
			catch (Exception)
			{
				MessageBox.Show(this,"配置信息无法保存!","消息框",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}
		/// <summary>
		/// Produces one output file from one source path. The image is redrawn at the target size,
		/// text is drawn before or after the rotate/flip depending on checkBox2, and the result is
		/// saved under a name from the counter or the source, with a format from the format setting
		/// or the source extension. An existing target prompts the user, with No as the default; on
		/// No the file is skipped and logged. Any exception is caught and logged in textBox1 so the
		/// batch goes on with the next file.
		/// </summary>
		private void Convert(string source)
		{			
			try
			{
				System.Drawing.Image fImage = Image.FromFile(source);

				int sWidth = fImage.Width;
				int hHeight = fImage.Height;
				if (Envirement.resize == 1)
				{
					// Proportional mode keeps the aspect ratio with integer arithmetic: a
					// 2000x1500 source with width1 1024 gives 1024*1500/2000 = 768. The product is
					// taken before the division so precision is not lost.
					hHeight = Envirement.width1 * hHeight/sWidth;
					sWidth = Envirement.width1;
				}
				else if (Envirement.resize ==2)
				{
					sWidth = Envirement.width2;
					hHeight = Envirement.height2;
				}
				// Drawing onto a fresh Bitmap yields the resized image in a new pixel format,
				// separate from the source file's encoding.
				Bitmap newimg = new Bitmap(sWidth,hHeight);
				Graphics g = Graphics.FromImage(newimg);
				g.DrawImage(fImage,0,0,sWidth,hHeight);
				// With checkBox2 on, the text is drawn first so it turns with the picture;
				// otherwise it is drawn after the rotation and stays upright at its set position
				// on the rotated image.
				if (addText.Checked && checkBox2.Checked)
				{
					DrawText(newimg);
				}
				newimg.RotateFlip(GetRotateType());
				if (addText.Checked && (checkBox2.Checked == false))
				{
					DrawText(newimg);
				}
				//重新生成名字
				string finalname="";
				if (Envirement.changeName == true)
				{
					// With default name "pic", successive files become pic1, pic2 and so on. The
					// counter advances before the save, so a file skipped at the overwrite prompt
					// still uses up its number.
					finalname = Envirement.defaultName+count;
					count ++;
				}
				else
				{
					finalname = Path.GetFileNameWithoutExtension(source);
				}
				/*
				 *为解决jpeg般不是标准的格式问题
		 *Draw 修改了文件文件的格式所以 要修改扩展名达到能正确打开文件的目的
		 */

				//获取原文件的格式
				
				string oldFormat = Path.GetExtension(source).ToLower();
				string tempFile;
				// When a target format is set, formatType is matched by its ending; the combo
				// items are ".jpg", ".gif", ".png" and ".bmp", and any other value saves as JPEG.
				if (Envirement.changeFormat == true)
				{
					
					if (Envirement.formatType.EndsWith("jpg"))
					{
						tempFile = Path.Combine(this.savepath.Text.Trim(),finalname+".jpg");
						FileInfo fi = new FileInfo(tempFile);
						if (fi.Exists == true)
						{
							if (MessageBox.Show(this,"目标文件已经存在，是否覆盖目标文件?","问题",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.Yes)
							{
								newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Jpeg);
							}
							else
							{
								textBox1.AppendText("\n源文件:"+source+"\n目标已经存在，跳过!\n");
								// Each early return releases the source image, the new bitmap and
								// the graphics object itself, because the shared dispose calls at
								// the end are not reached.
								fImage.Dispose();
								newimg.Dispose();
								g.Dispose();
								return;
							}
						}
						else
						{
							newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Jpeg);
						}
					}
					else if (Envirement.formatType.EndsWith("gif"))
					{
						tempFile = Path.Combine(this.savepath.Text.Trim(),finalname+".gif");
						FileInfo fi = new FileInfo(tempFile);
						if (fi.Exists == true)
						{
							if (MessageBox.Show(this,"目标文件已经存在，是否覆盖目标文件?","问题",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.Yes)
							{
								newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Gif);
							}
							else
							{
								textBox1.AppendText("\n源文件:"+source+"\n目标已经存在，跳过!\n");
								fImage.Dispose();
								newimg.Dispose();
								g.Dispose();
								return;
							}
						}
						else
						{
							newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Gif);
						}
					}
					else if (Envirement.formatType.EndsWith("png"))
					{
						tempFile = Path.Combine(this.savepath.Text.Trim(),finalname+".png");
						FileInfo fi = new FileInfo(tempFile);
						if (fi.Exists == true)
						{
							if (MessageBox.Show(this,"目标文件已经存在，是否覆盖目标文件?","问题",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.Yes)
							{
								newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Png);
							}
							else
							{
								textBox1.AppendText("\n源文件:"+source+"\n目标已经存在，跳过!\n");
								fImage.Dispose();
								newimg.Dispose();
								g.Dispose();
								return;
							}
						}
						else
						{
							newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Png);
						}
					}
					else if (Envirement.formatType.EndsWith("bmp"))
					{
						tempFile = Path.Combine(this.savepath.Text.Trim(),finalname+".bmp");
						FileInfo fi = new FileInfo(tempFile);
						if (fi.Exists == true)
						{
							if (MessageBox.Show(this,"目标文件已经存在，是否覆盖目标文件?","问题",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.Yes)
							{
								newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Bmp);
							}
							else
							{
								textBox1.AppendText("\n源文件:"+source+"\n目标已经存在，跳过!\n");
								fImage.Dispose();
								newimg.Dispose();
								g.Dispose();
								return;
							}
						}
						else
						{
							newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Bmp);
						}
					}
					else
					{
						tempFile = Path.Combine(this.savepath.Text.Trim(),finalname+".jpg");
						FileInfo fi = new FileInfo(tempFile);
						if (fi.Exists == true)
						{
							if (MessageBox.Show(this,"目标文件已经存在，是否覆盖目标文件?","问题",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.Yes)
							{
								newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Jpeg);
							}
							else
							{
								textBox1.AppendText("\n源文件:"+source+"\n目标已经存在，跳过!\n");
								fImage.Dispose();
								newimg.Dispose();
								g.Dispose();
								return;
							}
						}
						else
						{
							newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Jpeg);
						}
					}
				}
				else if (oldFormat.EndsWith("jpg")||oldFormat.EndsWith("jpeg"))
				{
					tempFile = Path.Combine(this.savepath.Text.Trim(),finalname+".jpg");
					FileInfo fi = new FileInfo(tempFile);
					if (fi.Exists == true)
					{
						if (MessageBox.Show(this,"目标文件已经存在，是否覆盖目标文件?","问题",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.Yes)
						{
							newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Jpeg);
						}
						else
						{
							textBox1.AppendText("\n源文件:"+source+"\n目标已经存在，跳过!\n");
							fImage.Dispose();
							newimg.Dispose();
							g.Dispose();
							return;
						}
					}
					else
					{
						newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Jpeg);
					}
				}
				else if (oldFormat.EndsWith("gif"))
				{
					tempFile = Path.Combine(this.savepath.Text.Trim(),finalname+".gif");
					FileInfo fi = new FileInfo(tempFile);
					if (fi.Exists == true)
					{
						if (MessageBox.Show(this,"目标文件已经存在，是否覆盖目标文件?","问题",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.Yes)
						{
							newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Gif);
						}
						else
						{
							textBox1.AppendText("\n源文件:"+source+"\n目标已经存在，跳过!\n");
							fImage.Dispose();
							newimg.Dispose();
							g.Dispose();
							return;
						}
					}
					else
					{
						newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Gif);
					}
				}
				else if (oldFormat.EndsWith("png"))
				{
					tempFile = Path.Combine(this.savepath.Text.Trim(),finalname+".png");
					FileInfo fi = new FileInfo(tempFile);
					if (fi.Exists == true)
					{
						if (MessageBox.Show(this,"目标文件已经存在，是否覆盖目标文件?","问题",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.Yes)
						{
							newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Png);
						}
						else
						{
							textBox1.AppendText("\n源文件:"+source+"\n目标已经存在，跳过!\n");
							fImage.Dispose();
							newimg.Dispose();
							g.Dispose();
							return;
						}
					}
					else
					{
						newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Png);
					}
				}
				else if (oldFormat.EndsWith("bmp"))
				{
					tempFile = Path.Combine(this.savepath.Text.Trim(),finalname+".bmp");
					FileInfo fi = new FileInfo(tempFile);
					if (fi.Exists == true)
					{
						if (MessageBox.Show(this,"目标文件已经存在，是否覆盖目标文件?","问题",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.Yes)
						{
							newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Bmp);
						}
						else
						{
							textBox1.AppendText("\n源文件:"+source+"\n目标已经存在，跳过!\n");
							fImage.Dispose();
							newimg.Dispose();
							g.Dispose();
							return;
						}
					}
					else
					{
						newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Bmp);
					}
				}
				else //默认是JPG
				{
					tempFile = Path.Combine(this.savepath.Text.Trim(),finalname+".jpg");
					FileInfo fi = new FileInfo(tempFile);
					if (fi.Exists == true)
					{
						if (MessageBox.Show(this,"目标文件已经存在，是否覆盖目标文件?","问题",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.Yes)
						{
							newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Jpeg);
						}
						else
						{
							textBox1.AppendText("\n源文件:"+source+"\n目标已经存在，跳过!\n");
							fImage.Dispose();
							newimg.Dispose();
							g.Dispose();
							return;
						}
					}
					else
					{
						newimg.Save(tempFile,System.Drawing.Imaging.ImageFormat.Jpeg);
					}
				}
				
				// Disposing the source image releases the file handle Image.FromFile keeps, which
				// matters when the output overwrites the same path.
				fImage.Dispose();
				newimg.Dispose();
				g.Dispose();
				textBox1.AppendText("\n源文件:"+source+"\n目标文件:"+tempFile+"\n");
			}
			catch(Exception ex)
			{
				textBox1.AppendText("\n文件名为:"+source+"的文件处理错误:"+ex.Message);
			}



		}
		/// <summary>
		/// Rebuilds the preview from sample.jpg in the program folder, scaled to 180x135 to match
		/// the picture box, with the text drawn on it when text is enabled. The previous
		/// picture-box image is swapped out first and disposed afterwards, so the control never
		/// shows a disposed image. Rotation is not applied here.
		/// </summary>
		private void RefreshView()
		{
			string path = Path.GetDirectoryName(Application.ExecutablePath)+"/sample.jpg";
			Image fImage = Image.FromFile(path);

			
			int sWidth = 180;
			int hHeight = 135;
			
			
			Bitmap newimg = new Bitmap(sWidth,hHeight);
			Graphics g = Graphics.FromImage(newimg);
			g.DrawImage(fImage,0,0,sWidth,hHeight);
			// The graphics object is released before DrawText, which opens its own on the same
			// bitmap.
			g.Dispose();
			if (addText.Checked)
			{
				DrawText(newimg);
			}
			if (pictureBox1.Image != null)
			{
				Image temp = pictureBox1.Image;
				pictureBox1.Image = newimg;
				temp.Dispose();
			}
			else
			{
				pictureBox1.Image = newimg;
			}
			fImage.Dispose();
		}
		/// <summary>
		/// Draws Envirement.text onto the image with a one-pixel outline: the text is painted in
		/// the border color at the eight neighbouring offsets, then in the fore color at the
		/// centre. Callers pass an image that stays theirs; only the brushes and graphics created
		/// here are disposed.
		/// </summary>
		public void DrawText(Image image)
		{
			Graphics g = Graphics.FromImage(image);
			int x,y;
			// Location type 1 is a fixed top-left point, 2 is bottom-left with the font size and a
			// 20-pixel margin taken from the height, and any other value uses the stored x and y.
			if (Envirement.locationType ==1)
			{//default text loaction
				x = 20;
				y = 20;
			}
			else if (Envirement.locationType == 2)
			{//default text loaction left bottom
				x = 20;
				// On the 135-pixel preview with a size 12 font this gives y = 135 - 12 - 20 = 103.
				y = image.Height - (int)Envirement.font.Size -20;
			}
			else
			{
				x = Envirement.x;
				y = Envirement.y;
			}
			SolidBrush borderBrush = new SolidBrush(Envirement.borderColor);
			SolidBrush foreBrush = new SolidBrush(Envirement.foreColor);
			g.DrawString(Envirement.text,Envirement.font,borderBrush,x-1,y);
			g.DrawString(Envirement.text,Envirement.font,borderBrush,x-1,y-1);
			g.DrawString(Envirement.text,Envirement.font,borderBrush,x,y-1);
			g.DrawString(Envirement.text,Envirement.font,borderBrush,x,y+1);
			g.DrawString(Envirement.text,Envirement.font,borderBrush,x-1,y+1);
			g.DrawString(Envirement.text,Envirement.font,borderBrush,x+1,y-1);
			g.DrawString(Envirement.text,Envirement.font,borderBrush,x+1,y);
			g.DrawString(Envirement.text,Envirement.font,borderBrush,x+1,y+1);
			g.DrawString(Envirement.text,Envirement.font,foreBrush,x,y);
			borderBrush.Dispose();
			foreBrush.Dispose();
			g.Dispose();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.button8 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.addText = new System.Windows.Forms.CheckBox();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.button7 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.textBox1 = new System.Windows.Forms.RichTextBox();
			this.button3 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.savepath = new System.Windows.Forms.TextBox();
			this.button6 = new System.Windows.Forms.Button();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.height2 = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.width2 = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.width1 = new System.Windows.Forms.TextBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.named = new System.Windows.Forms.CheckBox();
			this.name = new System.Windows.Forms.TextBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.button9 = new System.Windows.Forms.Button();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.button8);
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Controls.Add(this.listBox1);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(224, 488);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "源文件列表";
			// 
			// button8
			// 
			this.button8.Location = new System.Drawing.Point(144, 456);
			this.button8.Name = "button8";
			this.button8.Size = new System.Drawing.Size(72, 24);
			this.button8.TabIndex = 2;
			this.button8.Text = "清空(&C)";
			this.button8.Click += new EventHandler(this.button8_Click);

            // 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(16, 456);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(120, 24);
			this.button1.TabIndex = 1;
			this.button1.Text = "添加图片文件(&A)";
			this.button1.Click += new EventHandler(this.button1_Click);
			// 
			// listBox1
			// 
			this.listBox1.HorizontalScrollbar = true;
			this.listBox1.ItemHeight = 12;
			this.listBox1.Location = new System.Drawing.Point(8, 16);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(208, 436);
			this.listBox1.TabIndex = 0;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.addText);
			this.groupBox2.Controls.Add(this.linkLabel1);
			this.groupBox2.Controls.Add(this.button7);
			this.groupBox2.Controls.Add(this.button5);
			this.groupBox2.Controls.Add(this.button2);
			this.groupBox2.Controls.Add(this.pictureBox1);
			this.groupBox2.Location = new System.Drawing.Point(240, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(280, 168);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "文字效果";
			// 
			// addText
			// 
			this.addText.Location = new System.Drawing.Point(192, 16);
			this.addText.Name = "addText";
			this.addText.Size = new System.Drawing.Size(80, 24);
			this.addText.TabIndex = 3;
			this.addText.Text = "添加文字";
			this.addText.CheckedChanged += new System.EventHandler(this.addText_CheckedChanged);
			// 
			// linkLabel1
			// 
			this.linkLabel1.Location = new System.Drawing.Point(192, 136);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(72, 16);
			this.linkLabel1.TabIndex = 7;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "注册";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// button7
			// 
			this.button7.Location = new System.Drawing.Point(200, 72);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(64, 24);
			this.button7.TabIndex = 5;
			this.button7.Text = "帮助(&H)";
			this.button7.Click += new System.EventHandler(this.button7_Click);
			// 
			// button5
			// 
			this.button5.Location = new System.Drawing.Point(200, 104);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(64, 24);
			this.button5.TabIndex = 6;
			this.button5.Text = "关于(&B)";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(200, 40);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(64, 24);
			this.button2.TabIndex = 4;
			this.button2.Text = "选项(&O)";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Location = new System.Drawing.Point(8, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(180, 135);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.textBox1);
			this.groupBox3.Location = new System.Drawing.Point(240, 344);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(448, 152);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "执行状况";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(8, 24);
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(432, 120);
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "";
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(192, 16);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(80, 24);
			this.button3.TabIndex = 9;
			this.button3.Text = "选择路径(&P)";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(520, 504);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(80, 24);
			this.button4.TabIndex = 23;
			this.button4.Text = "执行(&R)";
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// savepath
			// 
			this.savepath.Location = new System.Drawing.Point(64, 16);
			this.savepath.Name = "savepath";
			this.savepath.Size = new System.Drawing.Size(120, 21);
			this.savepath.TabIndex = 8;
			this.savepath.Text = "";
			// 
			// button6
			// 
			this.button6.Location = new System.Drawing.Point(608, 504);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(80, 24);
			this.button6.TabIndex = 24;
			this.button6.Text = "关闭(&C)";
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.radioButton3);
			this.groupBox4.Controls.Add(this.height2);
			this.groupBox4.Controls.Add(this.label5);
			this.groupBox4.Controls.Add(this.width2);
			this.groupBox4.Controls.Add(this.label4);
			this.groupBox4.Controls.Add(this.radioButton2);
			this.groupBox4.Controls.Add(this.label3);
			this.groupBox4.Controls.Add(this.label2);
			this.groupBox4.Controls.Add(this.width1);
			this.groupBox4.Controls.Add(this.radioButton1);
			this.groupBox4.Location = new System.Drawing.Point(528, 8);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(160, 168);
			this.groupBox4.TabIndex = 8;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "图片大小";
			// 
			// radioButton3
			// 
			this.radioButton3.Location = new System.Drawing.Point(8, 128);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.TabIndex = 15;
			this.radioButton3.Text = "不调整大小";
			this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
			// 
			// height2
			// 
			this.height2.Location = new System.Drawing.Point(112, 104);
			this.height2.Name = "height2";
			this.height2.Size = new System.Drawing.Size(32, 21);
			this.height2.TabIndex = 14;
			this.height2.Text = "768";
			this.height2.TextChanged += new System.EventHandler(this.height2_TextChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(88, 104);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(24, 16);
			this.label5.TabIndex = 7;
			this.label5.Text = "高";
			// 
			// width2
			// 
			this.width2.Location = new System.Drawing.Point(48, 104);
			this.width2.Name = "width2";
			this.width2.Size = new System.Drawing.Size(32, 21);
			this.width2.TabIndex = 13;
			this.width2.Text = "1024";
			this.width2.TextChanged += new System.EventHandler(this.width2_TextChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 104);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(24, 16);
			this.label4.TabIndex = 5;
			this.label4.Text = "宽:";
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(8, 80);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.TabIndex = 12;
			this.radioButton2.Text = "绝对大小";
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "高度按比例计算";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(24, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "宽度:";
			// 
			// width1
			// 
			this.width1.Location = new System.Drawing.Point(48, 40);
			this.width1.Name = "width1";
			this.width1.Size = new System.Drawing.Size(32, 21);
			this.width1.TabIndex = 11;
			this.width1.Text = "1024";
			this.width1.TextChanged += new System.EventHandler(this.width1_TextChanged);
			// 
			// radioButton1
			// 
			this.radioButton1.Location = new System.Drawing.Point(8, 16);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(88, 24);
			this.radioButton1.TabIndex = 10;
			this.radioButton1.Text = "按比例缩放";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 9;
			this.label1.Text = "保存到:";
			// 
			// named
			// 
			this.named.Location = new System.Drawing.Point(280, 16);
			this.named.Name = "named";
			this.named.Size = new System.Drawing.Size(48, 24);
			this.named.TabIndex = 16;
			this.named.Text = "改名";
			this.named.CheckedChanged += new System.EventHandler(this.named_CheckedChanged);
			// 
			// name
			// 
			this.name.Location = new System.Drawing.Point(336, 16);
			this.name.Name = "name";
			this.name.Size = new System.Drawing.Size(96, 21);
			this.name.TabIndex = 17;
			this.name.Text = "";
			this.name.TextChanged += new System.EventHandler(this.name_TextChanged);
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(280, 48);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.TabIndex = 18;
			this.checkBox1.Text = "转换图片格式";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.comboBox1.Items.AddRange(new object[] {
														   ".jpg",
														   ".gif",
														   ".png",
														   ".bmp"});
			this.comboBox1.Location = new System.Drawing.Point(384, 48);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(48, 20);
			this.comboBox1.TabIndex = 19;
			this.comboBox1.TextChanged += new System.EventHandler(this.comboBox1_TextChanged);
			this.comboBox1.SelectedValueChanged += new System.EventHandler(this.comboBox1_SelectedValueChanged);
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// comboBox2
			// 
			this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox2.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.comboBox2.Items.AddRange(new object[] {
														   "不进行旋转和翻转",
														   "不进行翻转的 90 度旋转",
														   "不进行翻转的 180 度旋转",
														   "不进行翻转的 270 度旋转",
														   "接水平翻转的 90 度旋转",
														   "接水平翻转的 180 度旋转",
														   "接水平翻转的 270 度旋转",
														   "接垂直翻转的 90 度旋转",
														   "接垂直翻转的 180 度旋转",
														   "接垂直翻转的 270 度旋转",
														   "接水平翻转和垂直翻转的 90 度旋转",
														   "接水平翻转和垂直翻转的 180 度旋转",
														   "接水平翻转和垂直翻转的 270 度旋转",
														   "没有后跟水平翻转的旋转",
														   "没有后跟垂直翻转的旋转",
														   "没有后跟水平和垂直翻转的旋转"});
			this.comboBox2.Location = new System.Drawing.Point(16, 24);
			this.comboBox2.MaxDropDownItems = 10;
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(216, 20);
			this.comboBox2.TabIndex = 20;
			this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
			// 
			// button9
			// 
			this.button9.Location = new System.Drawing.Point(352, 24);
			this.button9.Name = "button9";
			this.button9.Size = new System.Drawing.Size(88, 23);
			this.button9.TabIndex = 22;
			this.button9.Text = "预览效果(&V)";
			this.button9.Click += new System.EventHandler(this.button9_Click);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.label1);
			this.groupBox5.Controls.Add(this.savepath);
			this.groupBox5.Controls.Add(this.button3);
			this.groupBox5.Controls.Add(this.named);
			this.groupBox5.Controls.Add(this.name);
			this.groupBox5.Controls.Add(this.checkBox1);
			this.groupBox5.Controls.Add(this.comboBox1);
			this.groupBox5.Location = new System.Drawing.Point(240, 184);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(448, 80);
			this.groupBox5.TabIndex = 25;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "保存";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.checkBox2);
			this.groupBox6.Controls.Add(this.comboBox2);
			this.groupBox6.Controls.Add(this.button9);
			this.groupBox6.Location = new System.Drawing.Point(240, 272);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(448, 64);
			this.groupBox6.TabIndex = 26;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "图片翻转及旋转";
			// 
			// checkBox2
			// 
			this.checkBox2.Location = new System.Drawing.Point(240, 24);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(112, 24);
			this.checkBox2.TabIndex = 21;
			this.checkBox2.Text = "文字随图片翻转";
			this.checkBox2.Click += new System.EventHandler(this.checkBox2_Click);
			// 
			// Form1
			// 
			this.AcceptButton = this.button4;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(698, 535);
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.button6);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "批量图片处理工具2.1(试用版)";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 应用程序的主入口点。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}


		/// <summary>
		/// The options dialog may change text settings in Envirement, so the preview is redrawn
		/// once it closes.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			new Options().ShowDialog();
			this.RefreshView();
		}

		/// <summary>
		/// Adds the chosen files to the source list; when more than five are picked at once, only
		/// the first five are added, after a notice.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFile = new OpenFileDialog();
			openFile.Filter = "所有支持的图片文件(*.jpg,*.jpeg,*.gif,*.bmp,*.png)|*.jpg;*.jpeg;*.bmp;*.png;*.gif";
			openFile.Multiselect = true;

			if (openFile.ShowDialog() == DialogResult.OK)
			{
				if (openFile.FileNames.Length >5)
				{
					MessageBox.Show(this,"未注册版本每次只能批量处理5张图片!","消息框",MessageBoxButtons.OK,MessageBoxIcon.Information);
					int count = 5;
					for (int i=0;i<count;i++)
					{
						listBox1.Items.Add(openFile.FileNames[i]);
					}
					return;
				}
				listBox1.Items.AddRange(openFile.FileNames);
			}
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog openFolder = new FolderBrowserDialog();
			if (openFolder.ShowDialog() == DialogResult.OK)
			{
				savepath.Text = openFolder.SelectedPath;
			}

		}
		/// <summary>
		/// Maps the rotation combo's text to a RotateFlipType, comparing against the item strings,
		/// so changing an item's wording means changing it here too. Unknown text gives no
		/// rotation. The three combined-flip items use equivalent members: rotating 90 with both
		/// flips equals rotating 270 alone, 180 with both flips equals none, and 270 with both
		/// flips equals 90 alone.
		/// </summary>
		public System.Drawing.RotateFlipType GetRotateType()
		{
			if (comboBox2.Text == "不进行旋转和翻转")
			{
				return RotateFlipType.RotateNoneFlipNone;
			}
			else if (comboBox2.Text == "不进行翻转的 90 度旋转")
			{
				return RotateFlipType.Rotate90FlipNone;
			}
			else if (comboBox2.Text == "不进行翻转的 180 度旋转")
			{
				return RotateFlipType.Rotate180FlipNone;
			}
			else if (comboBox2.Text == "不进行翻转的 270 度旋转")
			{
				return RotateFlipType.Rotate270FlipNone;
			}
			
			else if (comboBox2.Text == "接水平翻转的 90 度旋转")
			{
				return RotateFlipType.Rotate90FlipX;
			}
			else if (comboBox2.Text == "接水平翻转的 180 度旋转")
			{
				return RotateFlipType.Rotate180FlipX;
			}
			else if (comboBox2.Text == "接水平翻转的 270 度旋转")
			{
				return RotateFlipType.Rotate270FlipX;
			}
			else if (comboBox2.Text == "接垂直翻转的 90 度旋转")
			{
				return RotateFlipType.Rotate90FlipY;
			}
			else if (comboBox2.Text == "接垂直翻转的 180 度旋转")
			{
				return RotateFlipType.Rotate180FlipY;
			}
			else if (comboBox2.Text == "接垂直翻转的 270 度旋转")
			{
				return RotateFlipType.Rotate270FlipY;
			}
			else if (comboBox2.Text == "接水平翻转和垂直翻转的 90 度旋转")
			{
				return RotateFlipType.Rotate270FlipNone;
			}
			else if (comboBox2.Text == "接水平翻转和垂直翻转的 180 度旋转")
			{
				return RotateFlipType.RotateNoneFlipNone;
			}
			else if (comboBox2.Text == "接水平翻转和垂直翻转的 270 度旋转")
			{
				return RotateFlipType.Rotate90FlipNone;
			}
			else if (comboBox2.Text == "没有后跟水平翻转的旋转")
			{
				return RotateFlipType.RotateNoneFlipX;
			}
			else if (comboBox2.Text == "没有后跟垂直翻转的旋转")
			{
				return RotateFlipType.RotateNoneFlipY;
			}
			else if (comboBox2.Text == "没有后跟水平和垂直翻转的旋转")
			{
				return RotateFlipType.RotateNoneFlipXY;
			}
			else
			{
				return RotateFlipType.RotateNoneFlipNone;
			}
		}
		/// <summary>
		/// Runs the batch after three checks: at most five listed files, a notice when rotation is
		/// set, and an existing (or newly created) save folder. Files are converted one after
		/// another on the UI thread, each logging its result in textBox1.
		/// </summary>
		private void button4_Click(object sender, System.EventArgs e)
		{
			if (listBox1.Items.Count > 5)
			{
				MessageBox.Show(this,"非注册版本每次只能批量处理5张图片!","消息框",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			// The rotation notice does not stop the run; the conversion still applies the selected
			// rotation.
			if (comboBox2.Text != "不进行旋转和翻转")
			{
				MessageBox.Show(this,"非注册版本不能批量处理图片翻转!","消息框",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}

			DirectoryInfo di = new DirectoryInfo(savepath.Text.Trim());
			if (di.Exists == false)
			{
				if (MessageBox.Show(this,"保存文件的路径不存在，是否创建此路径？","问题框",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
				{
					try
					{
						di.Create();
					}
					catch (Exception ex)
					{
						MessageBox.Show(this,"无法创建此路径，请重新选择新路径! 出错原因："+ex.Message,"出错框",MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
				}
				else
				{
					return;
				}
			}
			// The log is cleared only after the folder checks pass, so a cancelled run keeps the
			// previous log.
			textBox1.Clear();
			if (listBox1.Items.Count == 0)
			{
				textBox1.Text = "没有任何文件需要处理!";
				return;
			}
			int length = listBox1.Items.Count;
			if (length >5)
			{
				MessageBox.Show(this,"非注册版本每次只能批量处理5个图片!","消息框",MessageBoxButtons.OK,MessageBoxIcon.Information);
				length = 5;
			}
			textBox1.Text = "正在处理文件,请稍等...";
			for (int i =0;i<length;i++)
			{
				Convert(listBox1.Items[i].ToString());
			}
			textBox1.AppendText("\n处理完毕!");
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			// The title is shortened only when the About dialog closes with Yes.
			if (new AboutFrm().ShowDialog() == DialogResult.Yes)
			{
				this.Text = "批量图片处理工具";
			}
		}

		private void button6_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void button7_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Process.Start opens help.chm with the shell's default handler; a missing file or
				// handler lands in the catch.
				System.Diagnostics.Process.Start(Path.Combine(Application.StartupPath,"help.chm"));
			}
			catch(Exception)
			{
				MessageBox.Show(this,"help.chm文件丢失!","出错框",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void button8_Click(object sender, System.EventArgs e)
		{
			listBox1.Items.Clear();
		}

		/// <summary>
		/// Settings are saved on every close, whether through the close button or the window frame.
		/// </summary>
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			SaveConfigInfo();
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// On a Yes result the registration link is hidden and the title loses its trial
			// suffix.
			if (new RegisterFrm().ShowDialog() == DialogResult.Yes)
			{
				linkLabel1.Visible = false;
				this.Text = "批量图片处理工具";
			}
		}

		/// <summary>
		/// Only radio buttons 2 and 3 are wired to this; selecting button 1 unchecks one of them,
		/// and that uncheck raises the event that records mode 1.
		/// </summary>
		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ResizeChanged();
		}

		/// <summary>
		/// Derives resize mode 1, 2 or 3 from the radio buttons and enables only the size boxes
		/// that mode uses.
		/// </summary>
		private void ResizeChanged()
		{
			if (radioButton1.Checked)
			{
				Envirement.resize = 1;
			}
			else if (radioButton2.Checked)
			{
				Envirement.resize = 2;
			}
			else
			{
				Envirement.resize = 3;
			}
			width1.Enabled = radioButton1.Checked;
			width2.Enabled = radioButton2.Checked;
			height2.Enabled = radioButton2.Checked;
		}

		private void radioButton3_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ResizeChanged();
		}

		/// <summary>
		/// Accepts whole numbers from 1 to 10000. An invalid entry restores the last stored value,
		/// which raises this handler again with a valid number; an empty box fails to parse and is
		/// restored the same way, so the box cannot be cleared to retype.
		/// </summary>
		private void width1_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				int temp = Int32.Parse(width1.Text);
				if (temp <=0 || temp > 10000)
				{
					MessageBox.Show(this,"数据不合理,恢复原数据!","出错框",MessageBoxButtons.OK,MessageBoxIcon.Error);
					width1.Text = Envirement.width1.ToString();
					return;
				}
				Envirement.width1 = temp;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this,ex.Message+",恢复原数据!","出错框",MessageBoxButtons.OK,MessageBoxIcon.Error);
				width1.Text = Envirement.width1.ToString();
			}
		}

		private void width2_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				int temp = Int32.Parse(width2.Text);
				if (temp <=0 || temp > 10000)
				{
					MessageBox.Show(this,"数据不合理,恢复原数据!","出错框",MessageBoxButtons.OK,MessageBoxIcon.Error);
					width2.Text = Envirement.width2.ToString();
					return;
				}
				Envirement.width2 = temp;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this,ex.Message+",恢复原数据!","出错框",MessageBoxButtons.OK,MessageBoxIcon.Error);
				width2.Text = Envirement.width2.ToString();
			}
		}

		private void height2_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				int temp = Int32.Parse(height2.Text);
				if (temp <=0 || temp > 10000)
				{
					MessageBox.Show(this,"数据不合理,恢复原数据!","出错框",MessageBoxButtons.OK,MessageBoxIcon.Error);
					height2.Text = Envirement.height2.ToString();
					return;
				}
				Envirement.height2  = temp;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this,ex.Message+",恢复原数据!","出错框",MessageBoxButtons.OK,MessageBoxIcon.Error);
				height2.Text = Envirement.height2.ToString();
			}
		}

		private void named_CheckedChanged(object sender, System.EventArgs e)
		{
			Envirement.changeName = named.Checked;
			name.Enabled = named.Checked;

		}

		/// <summary>
		/// A blank name is rejected and Envirement.defaultName keeps its last value; the text box
		/// itself is left as typed.
		/// </summary>
		private void name_TextChanged(object sender, System.EventArgs e)
		{
			if (name.Text.Trim()=="")
			{
				MessageBox.Show(this,"名字不能为空，恢复原数据!","出错框",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			Envirement.defaultName = name.Text.Trim();
		}

		/// <summary>
		/// Turning text on or off also enables the options button and redraws the preview with or
		/// without the text.
		/// </summary>
		private void addText_CheckedChanged(object sender, System.EventArgs e)
		{
			Envirement.addText = addText.Checked;
			button2.Enabled = Envirement.addText;
			this.RefreshView();
		}

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			Envirement.changeFormat = checkBox1.Checked;
			comboBox1.Enabled = Envirement.changeFormat;
		}

		private void comboBox1_SelectedValueChanged(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Both TextChanged and SelectedIndexChanged store the same value, so either event keeps
		/// formatType current.
		/// </summary>
		private void comboBox1_TextChanged(object sender, System.EventArgs e)
		{
			Envirement.formatType = comboBox1.Text;
		}
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Envirement.formatType = comboBox1.Text;
		}

		/// <summary>
		/// Passes this form to the preview window, which can then reach its public members such as
		/// addText, checkBox2, DrawText and GetRotateType.
		/// </summary>
		private void button9_Click(object sender, System.EventArgs e)
		{
			new PreviewForm1(this).ShowDialog();
		}

		/// <summary>
		/// Stores the visible text, the same string GetRotateType compares and SaveConfigInfo
		/// writes.
		/// </summary>
		private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Envirement.RotateText = comboBox2.Text;
		}

		/// <summary>
		/// Handled on Click rather than CheckedChanged, so only user clicks update TextRotated, not
		/// the assignment in InitDatas.
		/// </summary>
		private void checkBox2_Click(object sender, System.EventArgs e)
		{
			Envirement.TextRotated = checkBox2.Checked;
		}
	}
}
