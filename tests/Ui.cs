using System;
using System.Diagnostics;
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

		/// <summary>Delivers a mouse event (MouseDown, MouseUp, MouseMove) to the control, as the window system does.</summary>
		public static void Mouse(Control control, string eventName, int x, int y, MouseButtons button = MouseButtons.Left)
		{
			typeof(Control).GetMethod("On" + eventName, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
			Application.DoEvents();
		}
	}
}
