/*
 * Prefills the e-mail box from Envirement.mail when built; 注册 stores the box's text and shows an
 * error without closing, while 取消 closes with Cancel and stores nothing.
 */
namespace pictools
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The registration dialog. This trial edition holds no key, so every code is refused and the
	/// dialog never closes with Yes; the e-mail typed is kept in Envirement.mail.
	/// </summary>
	public class RegisterFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox mail;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox code;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;

		public RegisterFrm()
		{
			InitializeComponent();

			mail.Text = Envirement.mail;
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.mail = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.code = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "电子邮件:";
			// 
			// mail
			// 
			this.mail.Location = new System.Drawing.Point(88, 16);
			this.mail.Name = "mail";
			this.mail.Size = new System.Drawing.Size(200, 21);
			this.mail.TabIndex = 1;
			this.mail.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 51);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "注册码:";
			// 
			// code
			// 
			this.code.Location = new System.Drawing.Point(88, 48);
			this.code.Name = "code";
			this.code.Size = new System.Drawing.Size(200, 21);
			this.code.TabIndex = 3;
			this.code.Text = "";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(120, 84);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 24);
			this.button1.TabIndex = 4;
			this.button1.Text = "注册(&R)";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(208, 84);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(80, 24);
			this.button2.TabIndex = 5;
			this.button2.Text = "取消";
			// 
			// RegisterFrm
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(304, 120);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mail);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.code);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegisterFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "注册";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Keeps the e-mail, then refuses the code: there is no key in this edition.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			// The e-mail is stored before the message, so even a refused attempt records it.
			Envirement.mail = mail.Text;
			MessageBox.Show(this,"注册码无效!","消息框",MessageBoxButtons.OK,MessageBoxIcon.Error);
		}
	}
}
