/*
 * Checks how a tooltip controller with a 100-pixel MaxWidth sizes and places its window over a
 * grid, first for plain text and then with HTML text allowed. The controller hands out the same
 * long text on every hover, and after each simulated mouse move the test finds the one open
 * ToolTipWindow among the application's forms and checks its width, height and position.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.ToolTip;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Vector.UtilityFunctions.Tests
{
	public class XtraToolTipControllerTests
	{
		private const string Tip = "a tooltip text that is long enough to wrap over several lines";

		[Fact]
		public void SizesTheTipToItsTextWrappedAtMaxWidth()
		{
			XtraToolTipController controller = new XtraToolTipController { MaxWidth = 100 };
			// Every hover gets the same info object with id 1, so the tip does not depend on which
			// cell is under the mouse.
			controller.GetActiveObjectInfo += (sender, e) => e.Info = new ToolTipControlInfo(1, Tip);
			GridView view = new GridView();
			GridControl grid = new GridControl { Size = new Size(300, 100), MainView = view, ToolTipController = controller };
			view.Columns.Add(new GridColumn { FieldName = "Text", Visible = true });
			grid.DataSource = new BindingList<TestRow> { new TestRow(), new TestRow() };
			using (Form form = Ui.Show(300, 100, grid))
			{
				// The font height is the unit for the height checks: the wrapped text must take at
				// least three lines.
				int lineHeight = controller.Appearance.Font.Height;

				Ui.Mouse(grid, "MouseMove", 20, 30);
				// Single() fails the test if no tooltip window or more than one is open.
				ToolTipWindow window = Application.OpenForms.OfType<ToolTipWindow>().Single();
				window.Refresh();
				// Width must lie between 50 and MaxWidth plus 8 pixels of margin.
				Assert.InRange(window.Width, 50, 100 + 8);
				Assert.True(window.Height >= 3 * lineHeight);
				// The tip is expected 20 pixels below the mouse point, so y 30 maps to y 50 in
				// grid coordinates.
				Assert.Equal(grid.PointToScreen(new Point(20, 50)), window.Location);

				controller.AllowHtmlText = true;
				Ui.Mouse(grid, "MouseMove", 20, 50);
				window = Application.OpenForms.OfType<ToolTipWindow>().Single();
				window.Refresh();
				// With HTML text the margin allowed over MaxWidth grows to 20 pixels.
				Assert.InRange(window.Width, 50, 100 + 20);
				Assert.True(window.Height >= 3 * lineHeight);
			}
		}
	}
}
