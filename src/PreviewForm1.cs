namespace pictools
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using System.IO;

	/// <summary>
	/// Shows sample.jpg beside the executable treated the way Form1.Convert treats a picture with
	/// the current choices: the caption and the rotation or flip, at the picture's own size.
	/// </summary>
	public class PreviewForm1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button button1;

		public PreviewForm1(Form1 form)
		{
			InitializeComponent();

			Image sample = Image.FromFile(Path.GetDirectoryName(Application.ExecutablePath)+"/sample.jpg");
			Bitmap image = new Bitmap(sample);
			sample.Dispose();
			// As in Convert: a caption that turns with the picture is drawn before RotateFlip,
			// otherwise after it.
			if (form.addText.Checked && form.checkBox2.Checked)
			{
				form.DrawText(image);
			}
			image.RotateFlip(form.GetRotateType());
			if (form.addText.Checked && (form.checkBox2.Checked == false))
			{
				form.DrawText(image);
			}
			pictureBox1.Image = image;
			this.ClientSize = new System.Drawing.Size(image.Width+16,image.Height+48);
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// button1
			// 
			this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(200, 108);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 24);
			this.button1.TabIndex = 1;
			this.button1.Text = "关闭(&C)";
			// 
			// PreviewForm1
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.button1;
			this.ClientSize = new System.Drawing.Size(288, 140);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.button1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreviewForm1";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "预览效果";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
