/*
 * Drives Form1's batch handler on real PNG and JPEG files and checks the written files' names,
 * sizes and encodings, the status text and the messages raised. Each test instance gets a fresh
 * temporary folder whose 输出 subfolder is the save path, so tests share no files. Picture both
 * writes a blank bitmap and adds its path to the form's list, so the order of Picture calls is the
 * list order the run works through.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using pictools;
using Xunit;

/// <summary>The batch run (执行) on pictures that each test makes in a folder of its own.</summary>
public class BatchTests : Ui
{
	/// <summary>
	/// A new GUID for each instance keeps every test's folder apart from the others.
	/// </summary>
	readonly string source = Path.Combine(Path.GetTempPath(), "pictools-" + Guid.NewGuid().ToString("N"));
	readonly string output;
	readonly Form1 form;

	public BatchTests()
	{
		// The output folder sits inside source, so deleting source recursively in Dispose removes
		// the outputs as well.
		output = Path.Combine(source, "输出");
		Directory.CreateDirectory(output);
		form = Start();
		Get<TextBox>(form, "savepath").Text = output;
	}

	public override void Dispose()
	{
		base.Dispose();
		Directory.Delete(source, true);
	}

	string Picture(string name, int width, int height, ImageFormat format)
	{
		var path = Path.Combine(source, name);
		using (var image = new Bitmap(width, height))
			image.Save(path, format);
		Get<ListBox>(form, "listBox1").Items.Add(path);
		return path;
	}

	/// <summary>
	/// Checks the file's real encoding by comparing RawFormat GUIDs, so a .png name over JPEG data
	/// fails, then returns the pixel size; the using block releases the file Image.FromFile keeps
	/// open.
	/// </summary>
	static Size SizeOf(string path, ImageFormat format)
	{
		using (var image = Image.FromFile(path))
		{
			Assert.Equal(format.Guid, image.RawFormat.Guid);
			return image.Size;
		}
	}

	[Fact]
	public void ResizesRenamesAndConverts()
	{
		var png = Picture("a.png", 1600, 1200, ImageFormat.Png);
		var jpg = Picture("b.jpg", 400, 300, ImageFormat.Jpeg);
		var said = Run(() =>
		{
			Get<TextBox>(form, "width1").Text = "800";
			Get<CheckBox>(form, "named").Checked = true;
			Get<TextBox>(form, "name").Text = "样张";
			Get<CheckBox>(form, "checkBox1").Checked = true;
			Get<ComboBox>(form, "comboBox1").Text = ".png";
			Call(form, "button4_Click");
		});

		// With two pictures and no rotation the run is expected to raise no message at all.
		Assert.Empty(said);
		Assert.Equal(new[] { "样张1.png", "样张2.png" }, Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(n => n));
		// Proportional width: 1600×1200 scaled to width 800 gives height 1200×800/1600 = 600, and
		// the 400×300 JPEG is enlarged to 800×600 as well.
		Assert.Equal(new Size(800, 600), SizeOf(Path.Combine(output, "样张1.png"), ImageFormat.Png));
		Assert.Equal(new Size(800, 600), SizeOf(Path.Combine(output, "样张2.png"), ImageFormat.Png));
		var status = Get<RichTextBox>(form, "textBox1").Text;
		// Numbering follows the list order: the PNG added first becomes 样张1, the JPEG 样张2.
		Assert.Contains("源文件:" + png + "\n目标文件:" + Path.Combine(output, "样张1.png"), status);
		Assert.Contains("源文件:" + jpg + "\n目标文件:" + Path.Combine(output, "样张2.png"), status);
	}

	[Fact]
	public void PickingSixKeepsFiveAndRenamingStillStartsAtOne()
	{
		var paths = Enumerable.Range(0, 6).Select(i => Picture(i + ".png", 40, 30, ImageFormat.Png)).ToList();
		var list = Get<ListBox>(form, "listBox1");
		// Picture already added each path; clearing the list leaves the file dialog as the only
		// source of entries.
		list.Items.Clear();
		var said = Run(() => Call(form, "button1_Click"), dialog =>
		{
			// Mono's file dialog hangs if it closes while it still makes the thumbnails of its folder.
			var timer = new System.Windows.Forms.Timer { Interval = 1000 };
			timer.Tick += (s, e) =>
			{
				// Disposing the timer on its first tick makes it fire once.
				timer.Dispose();
				// The file-name box is taken as the dialog's first ComboBox with empty text; all
				// six paths go in quoted and space-separated, so one accept selects them all.
				dialog.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = string.Join(" ", paths.Select(p => "\"" + p + "\""));
				((Button)dialog.AcceptButton).PerformClick();
			};
			timer.Start();
		});

		// Picking six gives the 未注册版本 message, not the 非注册版本 one of the batch run, and only the
		// first five paths are kept.
		Assert.Equal(new[] { "未注册版本每次只能批量处理5张图片!" }, said);
		Assert.Equal(paths.Take(5), list.Items.Cast<string>());
		Run(() =>
		{
			Get<CheckBox>(form, "named").Checked = true;
			Get<TextBox>(form, "name").Text = "样张";
			Call(form, "button4_Click");
		});
		// Renaming numbers 1 to 5 here; the dropped sixth picture takes no number.
		Assert.Equal(Enumerable.Range(1, 5).Select(i => "样张" + i + ".png"), Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(n => n));
	}

	[Fact]
	public void AbsoluteSizeAndRotationKeepEachFormat()
	{
		Picture("a.png", 1600, 1200, ImageFormat.Png);
		Picture("b.jpg", 400, 300, ImageFormat.Jpeg);
		var said = Run(() =>
		{
			Get<RadioButton>(form, "radioButton2").Checked = true;
			Get<TextBox>(form, "width2").Text = "300";
			Get<TextBox>(form, "height2").Text = "200";
			Get<ComboBox>(form, "comboBox2").Text = "不进行翻转的 90 度旋转";
			Call(form, "button4_Click");
		});

		// The run raises this message, yet both outputs come out turned: the 300×200 absolute size
		// becomes 200×300 after the 90 degree turn.
		Assert.Equal(new[] { "非注册版本不能批量处理图片翻转!" }, said);
		Assert.Equal(new Size(200, 300), SizeOf(Path.Combine(output, "a.png"), ImageFormat.Png));
		// With no format change each output keeps its source name and encoding.
		Assert.Equal(new Size(200, 300), SizeOf(Path.Combine(output, "b.jpg"), ImageFormat.Jpeg));
	}

	[Fact]
	public void AnExistingTargetIsSkippedOnNoAndOverwrittenOnYes()
	{
		Picture("a.png", 40, 30, ImageFormat.Png);
		// radioButton3 keeps the size unchanged, so a rewritten target should match the 40×30
		// source.
		Get<RadioButton>(form, "radioButton3").Checked = true;
		var target = Path.Combine(output, "a.png");
		// A text file at the target name makes the run ask about overwriting.
		File.WriteAllText(target, "old");

		var said = Run(() => Call(form, "button4_Click"), DialogResult.No);

		Assert.Equal(new[] { "目标文件已经存在，是否覆盖目标文件?" }, said);
		Assert.Equal("old", File.ReadAllText(target));
		Assert.Contains("目标已经存在，跳过!", Get<RichTextBox>(form, "textBox1").Text);

		// Answering Yes on a second run replaces the text file with a real 40×30 PNG.
		Run(() => Call(form, "button4_Click"), DialogResult.Yes);

		Assert.Equal(new Size(40, 30), SizeOf(target, ImageFormat.Png));
	}

	[Fact]
	public void AMissingFolderIsCreatedOnYesAndTheRunEndsOnNo()
	{
		Picture("a.png", 40, 30, ImageFormat.Png);
		var folder = Path.Combine(output, "新建");
		Get<TextBox>(form, "savepath").Text = folder;

		// No ends the run without creating the folder or writing any file.
		Assert.Equal(new[] { "保存文件的路径不存在，是否创建此路径？" }, Run(() => Call(form, "button4_Click"), DialogResult.No));
		Assert.False(Directory.Exists(folder));

		Run(() => Call(form, "button4_Click"), DialogResult.Yes);
		Assert.True(File.Exists(Path.Combine(folder, "a.png")));
	}

	[Fact]
	public void SixPicturesStopTheRunAndABadFileDoesNot()
	{
		for (int i = 0; i < 6; i++)
			Picture(i + ".png", 40, 30, ImageFormat.Png);

		// Six pictures exceed the limit of five, so the whole run is refused and no output is
		// written.
		Assert.Equal(new[] { "非注册版本每次只能批量处理5张图片!" }, Run(() => Call(form, "button4_Click")));
		Assert.Empty(Directory.GetFiles(output));

		var list = Get<ListBox>(form, "listBox1");
		list.Items.Clear();
		var bad = Path.Combine(source, "bad.jpg");
		File.WriteAllText(bad, "not a picture");
		list.Items.Add(bad);
		// The unreadable file comes first in the list; the good picture after it is still written,
		// so one failure does not end the run.
		Picture("good.png", 40, 30, ImageFormat.Png);
		Run(() => Call(form, "button4_Click"));

		Assert.Contains("文件名为:" + bad + "的文件处理错误:", Get<RichTextBox>(form, "textBox1").Text);
		Assert.Equal(new[] { Path.Combine(output, "good.png") }, Directory.GetFiles(output));
	}
}
