/*
 * Checks that Form1 starts from the Envirement defaults when no settings file exists, that its
 * closing handler writes a file whose values the next start shows in both the controls and
 * Envirement, and that a damaged file gives one message and the defaults. ResetSettings runs
 * between the close and the second Start, and each restored value is then compared with what was
 * set before closing.
 */
using System.IO;
using System.Windows.Forms;
using pictools;
using Xunit;

public class SettingsTests : Ui
{
	[Fact]
	public void StartWithoutSettingsShowsTheDefaults()
	{
		var form = Start();

		Assert.True(Get<RadioButton>(form, "radioButton1").Checked);
		Assert.Equal("1024", Get<TextBox>(form, "width1").Text);
		Assert.Equal("768", Get<TextBox>(form, "height2").Text);
		Assert.Equal(Envirement.defaultName, Get<TextBox>(form, "name").Text);
		Assert.Equal(Application.StartupPath, Get<TextBox>(form, "savepath").Text);
		Assert.Equal(Envirement.formatType, Get<ComboBox>(form, "comboBox1").Text);
		Assert.Equal("不进行旋转和翻转", Get<ComboBox>(form, "comboBox2").Text);
		Assert.Equal(new System.Drawing.Size(180, 135), Get<PictureBox>(form, "pictureBox1").Image.Size);
	}

	[Fact]
	public void ClosingSavesWhatTheNextStartRestores()
	{
		var form = Start();
		var folder = Path.Combine(Path.GetTempPath(), "图片输出");
		Run(() =>
		{
			form.addText.Checked = true;
			Get<RadioButton>(form, "radioButton2").Checked = true;
			Get<TextBox>(form, "width2").Text = "640";
			Get<TextBox>(form, "height2").Text = "480";
			Get<CheckBox>(form, "named").Checked = true;
			Get<TextBox>(form, "name").Text = "样张";
			Get<CheckBox>(form, "checkBox1").Checked = true;
			Get<ComboBox>(form, "comboBox1").Text = ".png";
			Get<TextBox>(form, "savepath").Text = folder;
			Get<ComboBox>(form, "comboBox2").Text = "不进行翻转的 90 度旋转";
			form.checkBox2.Checked = true;
			// checkBox2_Click is called directly because setting Checked from code raises no Click
			// event.
			Call(form, "checkBox2_Click");
		});
		// Caption options are set straight in Envirement, as the Options dialog would, so they are
		// saved along with the form's controls.
		Envirement.text = "水印文字";
		Envirement.foreColor = System.Drawing.Color.FromArgb(200, 10, 20, 30);
		Envirement.locationType = 3;
		Envirement.x = 7;
		Envirement.mail = "me@example.org";
		Call(form, "Form1_Closing");

		ResetSettings();
		form = Start();

		Assert.True(form.addText.Checked);
		Assert.True(Get<RadioButton>(form, "radioButton2").Checked);
		Assert.Equal("640", Get<TextBox>(form, "width2").Text);
		Assert.Equal(480, Envirement.height2);
		Assert.Equal("样张", Get<TextBox>(form, "name").Text);
		Assert.True(Envirement.changeName && Envirement.changeFormat);
		Assert.Equal(".png", Envirement.formatType);
		Assert.Equal(folder, Get<TextBox>(form, "savepath").Text);
		Assert.Equal("不进行翻转的 90 度旋转", Get<ComboBox>(form, "comboBox2").Text);
		Assert.True(form.checkBox2.Checked);
		Assert.Equal("水印文字", Envirement.text);
		// An alpha of 200 checks that transparency survives the file; ToArgb compares the packed
		// value, since Color equality also compares how the colour was named.
		Assert.Equal(System.Drawing.Color.FromArgb(200, 10, 20, 30).ToArgb(), Envirement.foreColor.ToArgb());
		Assert.Equal(3, Envirement.locationType);
		Assert.Equal(7, Envirement.x);
		Assert.Equal("me@example.org", Envirement.mail);
	}

	[Fact]
	public void DamagedSettingsGiveTheMessageAndTheDefaults()
	{
		// The third line is not a number, so reading the file is expected to fail.
		File.WriteAllText(Settings, "0\n1\nabc\n");
		Form1 form = null;

		var said = Run(() => form = new Form1());

		Assert.Equal(new[] { "配置文件损坏，无法恢复上次的配置信息，系统将采用缺省配置。" }, said);
		Assert.Equal(1024, Envirement.width1);
		// After the failure the default 1024 shows in both Envirement and the box.
		Assert.Equal("1024", Get<TextBox>(form, "width1").Text);
	}
}
