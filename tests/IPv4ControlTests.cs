/*
 * Tests IPv4Control in a form beside a second TextBox. The tests cover how Value follows typed
 * text and when ValueChanged fires, and whether arrow keys keep focus in the control. They also
 * check that text-box properties keep fixed values whatever is assigned, and that the field and
 * range methods run and leave the control enabled.
 */
using System;
using System.Drawing;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Vector.UtilityFunctions.Tests
{
	public class IPv4ControlTests
	{
		[Fact]
		public void ValueFollowsTheBoxAndRaisesValueChanged()
		{
			IPv4Control control = new IPv4Control();
			TextBox other = new TextBox { Top = 40 };
			int changes = 0;
			control.ValueChanged += (sender, e) => changes++;
			using (Form form = Ui.Show(200, 80, control, other))
			{
				control.Value = IPAddress.Parse("10.1.2.3");
				Assert.Equal(IPAddress.Parse("10.1.2.3"), control.Value);
				Assert.True(changes > 0);

				changes = 0;
				control.Value = IPAddress.Parse("10.1.2.3");
				// Assigning the same address again raises no ValueChanged.
				Assert.Equal(0, changes);

				control.Focus();
				Ui.Keys("{END}9");
				Assert.Equal(IPAddress.Parse("10.1.2.39"), control.Value);
				Assert.True(changes > 0);

				Ui.Keys("{END}9");
				Assert.Equal(IPAddress.None, control.Value);

				control.Value = null;
				Assert.Equal(IPAddress.None, control.Value);
			}
		}

		[Fact]
		public void ArrowKeysStayInTheControl()
		{
			IPv4Control control = new IPv4Control();
			TextBox other = new TextBox { Top = 40 };
			Keys pressed = Keys.None;
			control.KeyDown += (sender, e) => pressed = e.KeyCode;
			using (Form form = Ui.Show(200, 80, control, other))
			{
				control.Focus();
				Ui.Keys("{RIGHT}");

				// The Right key reaches the control's KeyDown, and focus does not move to the
				// other text box.
				Assert.Equal(Keys.Right, pressed);
				Assert.True(control.Focused);
			}
		}

		[Fact]
		public void TextLinesAndEditOptionsAreFixed()
		{
			IPv4Control control = new IPv4Control { Value = IPAddress.Loopback };
			Assert.Equal(new Size(142, 20), control.Size);
			// DefaultMinimumSize is protected, so it is read through reflection; the default size
			// is two pixels wider.
			Assert.Equal(new Size(140, 20), typeof(IPv4Control).GetProperty("DefaultMinimumSize", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control));
			Font font = new Font(FontFamily.GenericSansSerif, 11f);

			control.Text = "1.2.3.4";
			control.MaxLength = 3;
			control.Multiline = true;
			control.ShortcutsEnabled = false;
			control.Font = font;

			Assert.Equal(string.Empty, control.Text);
			Assert.Equal(IPAddress.Loopback, control.Value);
			Assert.Null(control.Lines);
			Assert.Equal(15, control.MaxLength);
			Assert.False(control.Multiline);
			Assert.True(control.ShortcutsEnabled);
			// The font is kept as an equal copy, not as the given instance.
			Assert.NotSame(font, control.Font);
			Assert.Equal(font, control.Font);
		}

		[Fact]
		public void NativeControlMessagesRunThroughTheWin32StandIn()
		{
			IPv4Control control = new IPv4Control();
			Assert.True(control.IsBlank);

			using (Form form = Ui.Show(200, 40, control))
			{
				control.Enabled = false;
				control.Enabled = true;
				control.ClearAdress();
				control.SetFieldFocus(0);
				control.SetFieldRange(0, 10, 200);

				// After toggling Enabled and calling the field methods, the control reports it is
				// not blank and stays enabled.
				Assert.False(control.IsBlank);
				Assert.True(control.Enabled);
			}
		}
	}
}
