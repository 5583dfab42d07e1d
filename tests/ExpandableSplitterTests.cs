/*
 * Checks that the splitter, docked between two panels, shows system colours and holds its minimum
 * width.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Vector.UtilityFunctions.Tests
{
	public class ExpandableSplitterTests
	{
		[Fact]
		public void ShowsSystemColoursAndKeepsItsMinimumSize()
		{
			Panel left = new Panel { Dock = DockStyle.Left, Width = 100 };
			ExpandableSplitter splitter = new ExpandableSplitter { Dock = DockStyle.Left };
			Panel right = new Panel { Dock = DockStyle.Fill };
			using (Form form = Ui.Show(300, 100, right, splitter, left))
			{
				Assert.Equal(SystemColors.Control, splitter.BackColor);
				Assert.Equal(SystemColors.ControlDarkDark, splitter.ExpandFillColor);
				// It sits directly right of the 100-pixel left panel.
				Assert.Equal(100, splitter.Left);

				splitter.BackColor = Color.Red;
				splitter.Width = 3;
				splitter.PerformLayout();

				// Neither change sticks: layout raises the width to 8 and the back colour returns
				// to SystemColors.Control.
				Assert.Equal(8, splitter.Width);
				Assert.Equal(SystemColors.Control, splitter.BackColor);
			}
		}
	}
}
