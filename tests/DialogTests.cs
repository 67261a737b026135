/*
 * Works each dialog Form1 opens through a callback handed to Run, then checks Envirement, Form1's
 * title and where a drawn caption's fill colour lands. The constructor sets a caption of solid
 * squares, red on blue, so the fill forms one solid area whose place and shape the tests measure.
 */
using System.Drawing;
using System.Windows.Forms;
using pictools;
using Xunit;

/// <summary>The dialogs that Form1 opens: 选项, 预览效果, 关于 and 注册.</summary>
public class DialogTests : Ui
{
	readonly Form1 form = Start();

	public DialogTests()
	{
		// A solid square, so that the fill colour stands unmixed inside the caption.
		Envirement.text = "■■";
		Envirement.foreColor = Color.Red;
		Envirement.borderColor = Color.Blue;
	}

	[Fact]
	public void OptionsPlaceTheCaptionWhereEachLocationTypeSays()
	{
		// Expected top-left of the fill on a 200×150 picture: 20,20 for the top-left choice,
		// 20,118 for bottom-left since 150 − 12 − 20 = 118, and 100,60 from the boxes for the
		// third choice.
		var places = new[] { ("radioButton1", new Point(20, 20)), ("radioButton2", new Point(20, 150 - 12 - 20)), ("radioButton3", new Point(100, 60)) };
		foreach (var (radio, place) in places)
		{
			Run(() => Call(form, "button2_Click"), options =>
			{
				Get<TextBox>(options, "text").Text = "■■■";
				Get<Label>(options, "foreColorLabel").BackColor = Color.Lime;
				Get<RadioButton>(options, radio).Checked = true;
				Get<TextBox>(options, "x").Text = "100";
				Get<TextBox>(options, "y").Text = "60";
				Click(options, "button1");
			});
			var image = new Bitmap(200, 150);
			form.DrawText(image);

			var fill = Find(image, Color.Lime);
			// The fill may start up to 6 pixels right of and 8 pixels below the expected place.
			Assert.InRange(fill.Left - place.X, 0, 6);
			Assert.InRange(fill.Top - place.Y, 0, 8);
		}
		// The last 确定 leaves the three-square text stored.
		Assert.Equal("■■■", Envirement.text);
	}

	[Fact]
	public void OptionsCancelOrRefuseABadNumberAndChangeNothing()
	{
		var stayed = DialogResult.OK;
		var said = Run(() => Call(form, "button2_Click"), options =>
		{
			Get<TextBox>(options, "text").Text = "新文字";
			Get<RadioButton>(options, "radioButton3").Checked = true;
			Get<TextBox>(options, "x").Text = "abc";
			// BeginInvoke defers the clicks until the modal dialog is running, so they act on the
			// open dialog.
			options.BeginInvoke((System.Action)(() =>
			{
				Get<Button>(options, "button1").PerformClick();
				// Read between the clicks: the refused 确定 must leave DialogResult at None, meaning
				// the dialog is still open.
				stayed = options.DialogResult;
				Get<Button>(options, "button2").PerformClick();
			}));
		});

		Assert.Equal(DialogResult.None, stayed);
		Assert.Single(said);
		Assert.EndsWith(",请重新输入!", said[0]);
		Assert.Equal("■■", Envirement.text);
		// After 取消, Envirement still holds the values set before the dialog opened.
		Assert.Equal(1, Envirement.locationType);
		Assert.Equal(20, Envirement.x);
	}

	[Fact]
	public void PreviewTurnsThePictureAndTheCaptionAsChosen()
	{
		form.addText.Checked = true;
		Get<ComboBox>(form, "comboBox2").Text = "不进行翻转的 90 度旋转";
		foreach (var turned in new[] { false, true })
		{
			form.checkBox2.Checked = turned;
			Bitmap image = null;
			Run(() => Call(form, "button9_Click"), preview =>
			{
				image = (Bitmap)Get<PictureBox>(preview, "pictureBox1").Image;
				Click(preview, "button1");
			});

			// sample.jpg is expected to be 400×300, so after the 90 degree turn the picture is
			// 300×400.
			Assert.Equal(new Size(300, 400), image.Size);
			var fill = Find(image, Color.Red);
			// Upright at the top-left, or drawn before the turn: along the right edge, running down.
			if (turned)
				Assert.True(fill.Left > 250 && fill.Top >= 20 && fill.Height > fill.Width, fill.ToString());
			else
				Assert.True(fill.Left < 30 && fill.Top < 30 && fill.Width > fill.Height, fill.ToString());
		}
	}

	[Fact]
	public void AboutAndRegisterLeaveTheTrialEdition()
	{
		form.Show();
		var title = form.Text;
		Run(() => Call(form, "button5_Click"), about => Click(about, "button1"));
		// Opening and closing the About box must leave Form1's title as it was.
		Assert.Equal(title, form.Text);

		var said = Run(() => Call(form, "linkLabel1_LinkClicked"), register =>
		{
			Get<TextBox>(register, "mail").Text = "me@example.org";
			Get<TextBox>(register, "code").Text = "1234-5678-9ABC";
			register.BeginInvoke((System.Action)(() =>
			{
				Get<Button>(register, "button1").PerformClick();
				Get<Button>(register, "button2").PerformClick();
			}));
		});

		Assert.Equal(new[] { "注册码无效!" }, said);
		// A refused code keeps the trial title and the registration link, while the typed e-mail
		// is still stored.
		Assert.Equal("批量图片处理工具2.1(试用版)", form.Text);
		Assert.True(Get<LinkLabel>(form, "linkLabel1").Visible);
		Assert.Equal("me@example.org", Envirement.mail);
		form.Dispose();
	}
}
