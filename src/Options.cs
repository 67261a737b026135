/*
 * Copies the caption settings from Envirement into the controls when built, keeps every edit in
 * the controls and the private font field while open, and writes them back only from the 确定
 * handler. The font and colour buttons open the standard dialogs seeded with the current choice,
 * and the third radio button switches the x and y boxes on and off.
 */
namespace pictools
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The caption options of the group 文字效果: the text that Form1.DrawText stamps, its font,
	/// fill and border colours and its place. The dialog keeps the choices until 确定 stores them
	/// in Envirement; 取消 leaves Envirement as it was.
	/// </summary>
	public class Options : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox text;
		private System.Windows.Forms.Button fontButton;
		private System.Windows.Forms.Label fontLabel;
		private System.Windows.Forms.Button foreColorButton;
		private System.Windows.Forms.Label foreColorLabel;
		private System.Windows.Forms.Button borderColorButton;
		private System.Windows.Forms.Label borderColorLabel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox x;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox y;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// Chosen font, kept apart from Envirement.font so that nothing is stored before 确定; it
		/// starts as the same Font reference.
		/// </summary>
		private System.Drawing.Font font;

		public Options()
		{
			InitializeComponent();

			text.Text = Envirement.text;
			font = Envirement.font;
			fontLabel.Text = font.Name+" "+font.Size;
			foreColorLabel.BackColor = Envirement.foreColor;
			borderColorLabel.BackColor = Envirement.borderColor;
			// Any locationType other than 1 or 2 selects the third button, so a stray value such
			// as 0 shows as 指定位置 and is stored back as 3 on 确定.
			if (Envirement.locationType == 1)
			{
				radioButton1.Checked = true;
			}
			else if (Envirement.locationType == 2)
			{
				radioButton2.Checked = true;
			}
			else
			{
				// Checking this button raises radioButton3_CheckedChanged, already wired in
				// InitializeComponent, which enables the x and y boxes.
				radioButton3.Checked = true;
			}
			// Both boxes are filled for every location type because 确定 parses them in every case.
			x.Text = Envirement.x.ToString();
			y.Text = Envirement.y.ToString();
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.text = new System.Windows.Forms.TextBox();
			this.fontButton = new System.Windows.Forms.Button();
			this.fontLabel = new System.Windows.Forms.Label();
			this.foreColorButton = new System.Windows.Forms.Button();
			this.foreColorLabel = new System.Windows.Forms.Label();
			this.borderColorButton = new System.Windows.Forms.Button();
			this.borderColorLabel = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.x = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.y = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "文字:";
			// 
			// text
			// 
			this.text.Location = new System.Drawing.Point(64, 16);
			this.text.Name = "text";
			this.text.Size = new System.Drawing.Size(248, 21);
			this.text.TabIndex = 1;
			this.text.Text = "";
			// 
			// fontButton
			// 
			this.fontButton.Location = new System.Drawing.Point(16, 48);
			this.fontButton.Name = "fontButton";
			this.fontButton.Size = new System.Drawing.Size(88, 24);
			this.fontButton.TabIndex = 2;
			this.fontButton.Text = "字体(&F)...";
			this.fontButton.Click += new System.EventHandler(this.fontButton_Click);
			// 
			// fontLabel
			// 
			this.fontLabel.Location = new System.Drawing.Point(112, 52);
			this.fontLabel.Name = "fontLabel";
			this.fontLabel.Size = new System.Drawing.Size(200, 16);
			this.fontLabel.TabIndex = 3;
			// 
			// foreColorButton
			// 
			this.foreColorButton.Location = new System.Drawing.Point(16, 80);
			this.foreColorButton.Name = "foreColorButton";
			this.foreColorButton.Size = new System.Drawing.Size(88, 24);
			this.foreColorButton.TabIndex = 4;
			this.foreColorButton.Text = "文字颜色...";
			this.foreColorButton.Click += new System.EventHandler(this.colorButton_Click);
			// 
			// foreColorLabel
			// 
			this.foreColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.foreColorLabel.Location = new System.Drawing.Point(112, 82);
			this.foreColorLabel.Name = "foreColorLabel";
			this.foreColorLabel.Size = new System.Drawing.Size(40, 20);
			this.foreColorLabel.TabIndex = 5;
			// 
			// borderColorButton
			// 
			this.borderColorButton.Location = new System.Drawing.Point(168, 80);
			this.borderColorButton.Name = "borderColorButton";
			this.borderColorButton.Size = new System.Drawing.Size(88, 24);
			this.borderColorButton.TabIndex = 6;
			this.borderColorButton.Text = "边框颜色...";
			this.borderColorButton.Click += new System.EventHandler(this.colorButton_Click);
			// 
			// borderColorLabel
			// 
			this.borderColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.borderColorLabel.Location = new System.Drawing.Point(264, 82);
			this.borderColorLabel.Name = "borderColorLabel";
			this.borderColorLabel.Size = new System.Drawing.Size(40, 20);
			this.borderColorLabel.TabIndex = 7;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Controls.Add(this.radioButton3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.x);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.y);
			this.groupBox1.Location = new System.Drawing.Point(16, 112);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(296, 104);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "文字位置";
			// 
			// radioButton1
			// 
			this.radioButton1.Location = new System.Drawing.Point(16, 16);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(80, 24);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.Text = "左上角";
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(104, 16);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(80, 24);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Text = "左下角";
			// 
			// radioButton3
			// 
			this.radioButton3.Location = new System.Drawing.Point(16, 44);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(80, 24);
			this.radioButton3.TabIndex = 2;
			this.radioButton3.Text = "指定位置";
			this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 75);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(24, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "X:";
			// 
			// x
			// 
			this.x.Enabled = false;
			this.x.Location = new System.Drawing.Point(56, 72);
			this.x.Name = "x";
			this.x.Size = new System.Drawing.Size(64, 21);
			this.x.TabIndex = 4;
			this.x.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(136, 75);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(24, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "Y:";
			// 
			// y
			// 
			this.y.Enabled = false;
			this.y.Location = new System.Drawing.Point(160, 72);
			this.y.Name = "y";
			this.y.Size = new System.Drawing.Size(64, 21);
			this.y.TabIndex = 6;
			this.y.Text = "";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(144, 228);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 24);
			this.button1.TabIndex = 9;
			this.button1.Text = "确定(&O)";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(232, 228);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(80, 24);
			this.button2.TabIndex = 10;
			this.button2.Text = "取消";
			// 
			// Options
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(328, 264);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.text);
			this.Controls.Add(this.fontButton);
			this.Controls.Add(this.fontLabel);
			this.Controls.Add(this.foreColorButton);
			this.Controls.Add(this.foreColorLabel);
			this.Controls.Add(this.borderColorButton);
			this.Controls.Add(this.borderColorLabel);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Options";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "文字效果选项";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void fontButton_Click(object sender, System.EventArgs e)
		{
			FontDialog fontDialog = new FontDialog();
			fontDialog.Font = font;
			// Cancelling the font dialog keeps the previous font and its label text.
			if (fontDialog.ShowDialog() == DialogResult.OK)
			{
				font = fontDialog.Font;
				fontLabel.Text = font.Name+" "+font.Size;
			}
		}

		/// <summary>
		/// Each colour button keeps its colour as the BackColor of the label beside it until 确定.
		/// </summary>
		private void colorButton_Click(object sender, System.EventArgs e)
		{
			// Both colour buttons share this handler; any sender other than foreColorButton is
			// taken as the border button.
			System.Windows.Forms.Label label = (sender == foreColorButton) ? foreColorLabel : borderColorLabel;
			ColorDialog colorDialog = new ColorDialog();
			colorDialog.Color = label.BackColor;
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				label.BackColor = colorDialog.Color;
			}
		}

		private void radioButton3_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unchecking radioButton3 raises this event too, so picking a corner disables the
			// boxes again.
			x.Enabled = radioButton3.Checked;
			y.Enabled = radioButton3.Checked;
		}

		/// <summary>
		/// Stores the choices and closes. An x or y that is not a whole number is refused, and the
		/// dialog stays open with Envirement unchanged.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			int newX,newY;
			// Both numbers are parsed before any setting is written; Int32.Parse throws on empty
			// text, letters or a value beyond the int range, such as "abc" or "3000000000".
			try
			{
				newX = Int32.Parse(x.Text);
				newY = Int32.Parse(y.Text);
			}
			catch (Exception ex)
			{
				// Returning without setting DialogResult keeps the modal dialog open for another
				// try.
				MessageBox.Show(this,ex.Message+",请重新输入!","出错框",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			Envirement.text = text.Text;
			Envirement.font = font;
			Envirement.foreColor = foreColorLabel.BackColor;
			Envirement.borderColor = borderColorLabel.BackColor;
			if (radioButton1.Checked)
			{
				Envirement.locationType = 1;
			}
			else if (radioButton2.Checked)
			{
				Envirement.locationType = 2;
			}
			else
			{
				Envirement.locationType = 3;
			}
			Envirement.x = newX;
			Envirement.y = newY;
			// button1 has no DialogResult of its own, so setting the form's DialogResult here is
			// what closes the dialog with OK.
			this.DialogResult = DialogResult.OK;
		}
	}
}
