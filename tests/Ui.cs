using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using pictools;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts with Envirement's defaults and no settings.conf, as a fresh
/// start of the program would, and reaches Form1's private handlers and controls by reflection.
/// </summary>
public abstract class Ui : IDisposable
{
	static readonly Dictionary<FieldInfo,object> defaults = typeof(Envirement).GetFields().ToDictionary(f => f, f => f.GetValue(null));
	protected static readonly string Settings = Path.Combine(Application.StartupPath, "settings.conf");
	protected const string Unregistered = "系统没有正常安装！请重新通过安装程序安装\n不能直接采用复制的方式!";

	protected Ui()
	{
		ResetSettings();
		File.Delete(Settings);
	}

	public virtual void Dispose()
	{
		File.Delete(Settings);
	}

	/// <summary>The statics as a new process has them.</summary>
	protected static void ResetSettings()
	{
		foreach (var pair in defaults)
			pair.Key.SetValue(null, pair.Value);
	}

	/// <summary>
	/// Runs action while a timer answers what opens modally: each message box is recorded and
	/// answered with the next of answers (OK when none is left); any other dialog is handed once
	/// to dialog, which must not block (clicks go through BeginInvoke).
	/// </summary>
	protected static List<string> Run(Action action, Action<Form> dialog, params DialogResult[] answers)
	{
		var said = new List<string>();
		var queue = new Queue<DialogResult>(answers);
		var handed = new HashSet<Form>();
		var text = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic).GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
		var timer = new System.Windows.Forms.Timer { Interval = 50 };
		timer.Tick += (s, e) =>
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
			{
				if (!form.Modal || form.DialogResult != DialogResult.None)
					continue;
				if (text.DeclaringType.IsInstanceOfType(form))
				{
					said.Add((string)text.GetValue(form));
					form.DialogResult = queue.Count > 0 ? queue.Dequeue() : DialogResult.OK;
				}
				else if (handed.Add(form))
					dialog?.Invoke(form);
			}
		};
		timer.Start();
		try { action(); }
		finally { timer.Dispose(); }
		return said;
	}

	protected static List<string> Run(Action action, params DialogResult[] answers) => Run(action, null, answers);

	/// <summary>Starts the program's window, answering the install check.</summary>
	protected static Form1 Start()
	{
		Form1 form = null;
		Assert.Equal(new[] { Unregistered }, Run(() => form = new Form1()));
		return form;
	}

	protected static T Get<T>(object owner, string field) =>
		(T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);

	protected static void Call(object owner, string method) =>
		owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { owner, null });

	/// <summary>Clicks a dialog's button from the message loop, so that a box it opens is answered.</summary>
	protected static void Click(Form dialog, string button) =>
		dialog.BeginInvoke((Action)(() => Get<Button>(dialog, button).PerformClick()));

	/// <summary>The bounds of the pixels of a colour, or an empty rectangle where there is none.</summary>
	protected static Rectangle Find(Bitmap image, Color color)
	{
		int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
		for (int y = 0; y < image.Height; y++)
			for (int x = 0; x < image.Width; x++)
				if (image.GetPixel(x, y).ToArgb() == color.ToArgb())
				{
					left = Math.Min(left, x); top = Math.Min(top, y);
					right = Math.Max(right, x); bottom = Math.Max(bottom, y);
				}
		return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
	}
}
