/*
 * Runs a PathEdit on a shown form next to a second TextBox, which serves as the place for focus to
 * move away to. Focus moves between the inner text box and that TextBox, and each move is followed
 * by Ui.WaitFor because focus changes only arrive once window messages are processed. The expected
 * shortened text comes from PathUtil.GetShortenedPath with the inner box's own font and width, so
 * the assertions hold whatever the font metrics are. Dispose closes the form that the constructor
 * showed.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Vector.UtilityFunctions.Tests
{
	public class PathEditTests : IDisposable
	{
		/// <summary>
		/// Wider than a 250-pixel control in the test font, so the unfocused control must show a
		/// different, shortened text.
		/// </summary>
		private const string LongPath = "/home/user/a folder with a long name/another folder with a long name/the document.txt";
		private readonly PathEdit mPathEdit = new PathEdit { Width = 250, Path = LongPath };
		private readonly TextBox mOther = new TextBox { Top = 40 };
		private readonly Form mForm;
		private readonly TextBox mTextBox;

		public PathEditTests()
		{
			// Find searches all nested children, and indexing [0] throws if no child has that
			// name.
			mTextBox = (TextBox)mPathEdit.Controls.Find("mTextBox", true)[0];
			mForm = Ui.Show(300, 80, mPathEdit, mOther);
			// Each test starts with focus outside the PathEdit, so the control begins by showing
			// the shortened path.
			mOther.Focus();
		}

		public void Dispose() { mForm.Dispose(); }

		/// <summary>
		/// Reads the inner box's width at call time, so after a resize it gives the text expected
		/// for the new width.
		/// </summary>
		private string Shortened(string path) { return PathUtil.GetShortenedPath(path, mTextBox.Font, mTextBox.Width, false); }

		[Fact]
		public void ShowsTheShortenedPathAndTheFullPathWhileEditing()
		{
			Assert.Equal(Shortened(LongPath), mPathEdit.Text);
			Assert.NotEqual(LongPath, mPathEdit.Text);

			mTextBox.Focus();
			Ui.WaitFor(() => mTextBox.Focused);
			Assert.Equal(LongPath, mPathEdit.Text);
		}

		[Fact]
		public void LeavingTakesTheTypedTextAsPathWithoutPathChanged()
		{
			int changes = 0;
			mPathEdit.PathChanged += (sender, e) => changes++;
			mTextBox.Focus();
			Ui.WaitFor(() => mTextBox.Focused);
			// Typed text goes straight into the inner box; leaving the box is what turns it into
			// Path.
			mTextBox.Text = LongPath + ".bak";

			mOther.Focus();
			Ui.WaitFor(() => mOther.Focused);

			Assert.Equal(LongPath + ".bak", mPathEdit.Path);
			Assert.Equal(Shortened(LongPath + ".bak"), mPathEdit.Text);
			// Path taken over on leaving raises no PathChanged, unlike setting Path in code.
			Assert.Equal(0, changes);
		}

		[Fact]
		public void ResizingShortensAgain()
		{
			string before = mPathEdit.Text;

			mPathEdit.Width = 180;
			// The condition is never true, so this only pumps messages for 50 ms to let the resize
			// layout run.
			Ui.WaitFor(() => false, 50);

			Assert.NotEqual(before, mPathEdit.Text);
			Assert.Equal(Shortened(LongPath), mPathEdit.Text);
		}

		[Fact]
		public void SettingPathRaisesPathChangedForEveryNonNullValueAndTextCannotBeSet()
		{
			int changes = 0;
			mPathEdit.PathChanged += (sender, e) => changes++;

			// Two sets of the same value count twice and null counts not at all, giving 2; null
			// also leaves Path unchanged, and the Text setter is ignored.
			mPathEdit.Path = "/short.txt";
			mPathEdit.Path = "/short.txt";
			mPathEdit.Path = null;
			mPathEdit.Text = "ignored";

			Assert.Equal(2, changes);
			Assert.Equal("/short.txt", mPathEdit.Path);
			Assert.Equal("/short.txt", mPathEdit.Text);

			mPathEdit.Path = string.Empty;
			Assert.Equal(string.Empty, mPathEdit.Text);
		}

		[Fact]
		public void BrowseButtonReadOnlyAndValidationReachTheCaller()
		{
			int clicks = 0, validating = 0, validated = 0;
			mPathEdit.BrowseButtonClicked += (sender, e) => clicks++;
			mPathEdit.Validating += (sender, e) => validating++;
			mPathEdit.Validated += (sender, e) => validated++;

			((Button)mPathEdit.Controls.Find("mBtBrowse", true)[0]).PerformClick();
			// The focus round trip that follows is what raises Validating and Validated on the
			// PathEdit.
			mPathEdit.ReadOnly = true;
			mTextBox.Focus();
			Ui.WaitFor(() => mTextBox.Focused);
			mOther.Focus();
			Ui.WaitFor(() => mOther.Focused);

			Assert.Equal(1, clicks);
			Assert.True(mTextBox.ReadOnly);
			Assert.True(validating > 0);
			Assert.True(validated > 0);
		}

		[Fact]
		public void BrowseEnabledHidesTheButtonAndWidensTheTextBox()
		{
			Button button = (Button)mPathEdit.Controls.Find("mBtBrowse", true)[0];
			// The gap between the text box's right edge and the button; with the button shown, the
			// text box width plus this gap plus the button width equals the control width.
			int margin = button.Left - mTextBox.Width;

			mPathEdit.BrowseEnabled = false;
			Assert.False(button.Visible);
			Assert.Equal(mPathEdit.Width, mTextBox.Width);

			mPathEdit.BrowseEnabled = true;
			Assert.True(button.Visible);
			Assert.Equal(mPathEdit.Width - button.Width - margin, mTextBox.Width);
		}
	}
}
