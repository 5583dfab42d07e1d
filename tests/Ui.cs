using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Vector.UtilityFunctions.Tests
{
	/// <summary>Shows controls on a form under Xvfb and feeds them input.</summary>
	internal static class Ui
	{
		/// <summary>Shows the controls on a new form and waits until it is the active window.</summary>
		public static Form Show(int width, int height, params Control[] controls)
		{
			Form form = new Form { ClientSize = new Size(width, height), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
			form.Controls.AddRange(controls);
			form.Show();
			Assert.True(WaitFor(() => Form.ActiveForm == form), "the form did not become active");
			return form;
		}

		/// <summary>Processes window messages until the condition holds or the time is up.</summary>
		public static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition() && watch.ElapsedMilliseconds < milliseconds)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			Application.DoEvents();
			return condition();
		}

		/// <summary>Types keys into the focused control, as SendKeys writes them.</summary>
		public static void Keys(string keys)
		{
			SendKeys.SendWait(keys);
			Application.DoEvents();
		}

		/// <summary>Delivers a key to the control, as the window system does (Mono's SendKeys sends Delete and Escape as other keys).</summary>
		public static void Press(Control control, Keys key)
		{
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(key) });
			Application.DoEvents();
		}

		/// <summary>Runs the action and closes each message box it shows; returns their texts.</summary>
		public static List<string> ClosingMessageBoxes(Action action)
		{
			List<string> texts = new List<string>();
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += (sender, e) =>
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
						box.Close();
					}
				};
				timer.Start();
				action();
			}
			return texts;
		}

		/// <summary>Drags the data onto the control and drops it there, as the window system does.</summary>
		public static void Drop(Control control, string format, object data)
		{
			foreach (string eventName in new[] { "OnDragEnter", "OnDragDrop" })
			{
				typeof(Control).GetMethod(eventName, BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(control, new object[] { new DragEventArgs(new DataObject(format, data), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None) });
			}
			Application.DoEvents();
		}

		/// <summary>Delivers a mouse event (MouseDown, MouseUp, MouseMove) to the control, as the window system does.</summary>
		public static void Mouse(Control control, string eventName, int x, int y, MouseButtons button = MouseButtons.Left)
		{
			typeof(Control).GetMethod("On" + eventName, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
			Application.DoEvents();
		}

		/// <summary>A left click: mouse down and up at the point.</summary>
		public static void Click(Control control, Point point)
		{
			Mouse(control, "MouseDown", point.X, point.Y);
			Mouse(control, "MouseUp", point.X, point.Y);
		}
	}
}
