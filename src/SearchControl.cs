using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Vector.UtilityFunctions
{
	/// <summary>
	/// <see cref="SearchControl"/> provides a simple way to filter 
	/// items from a sorted list by string search. The control consists of a <see cref="ComboBox"/>, a Search <see cref="Button"/> and a Reset <see cref="Button"/>. 
	/// Every time a new search string is added, the <see cref="OnFilterChanged"/> event is thrown.
	/// </summary>
	public partial class SearchControl : UserControl, ISearchControl
	{
		/// <summary>
		/// Combo box message that sets a cue text shown while the box is empty.
		/// </summary>
		private static uint CB_SETCUEBANNER = 0x1703;

		/// <summary>
		/// The last search text, used to tell a repeated search ("search next") from a new one.
		/// </summary>
		private string mPreviousFilter;

		/// <summary>
		/// Creates a new search control.
		/// </summary>
		public SearchControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Called upon creation of the control.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected override void OnHandleCreated(EventArgs e)
		{
			// The cue text needs the native combo handle, so it is sent only once the handle
			// exists.
			SetWatermark(mSearchText.Handle, UtilityResources.SearchControlSearchTextEmpty);
			toolTip1.SetToolTip(mBtnSearch, UtilityResources.SearchControlTooltipSearchButton);
			toolTip1.SetToolTip(mBtnReset, UtilityResources.SearchControlTooltipResetButton);

			base.OnHandleCreated(e);
		}

		/// <summary>
		/// Initializes the search history and the filter.
		/// </summary>
		protected override void InitLayout()
		{
			base.InitLayout();

			// Set in InitLayout, so values set before layout begins are overwritten here.
			MaxNumberOfEntries = 20;
			CurrentFilter = new FilterNone();
			SearchWords = new System.Collections.Generic.List<string>();
		}

		/// <summary>
		/// Provides access to the list of search words
		/// </summary>
		public List<string> SearchWords
		{
			get;
			set;
		}

		/// <summary>
		/// Return the current filter. It does not have a setter, since only this Control
		/// should modify it.
		/// </summary>
		public IFilter CurrentFilter
		{
			get;
			private set;
		}

		/// <summary>
		/// The maximum number of search words, which is stored
		/// </summary>
		public int MaxNumberOfEntries
		{
			get;
			set;
		}

		/// <summary>
		/// Shows if the the list is being filtered.
		/// </summary>
		public bool IsFiltered
		{
			get
			{
				return !(CurrentFilter is FilterNone);
			}
		}

		/// <summary>
		/// Return the Search Text combo box. It does not have a setter, since only this Control
		/// should modify it.
		/// </summary>
		public ComboBox SearchTextComboBox
		{
			get
			{
				return mSearchText;
			}
		}

		/// <summary>
		/// An event which is raised every time the search string changes. The <see cref="IFilter"/>
		/// objects in clients are notified through this event.
		/// </summary>
		public event EventHandler OnFilterChanged;

		/// <summary>
		/// A click on the search button.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event args.</param>
		private void mBtnSearch_Click(object sender, EventArgs e)
		{
			// if the user pressed search with an empty search 
			// window we do not want to show and add it to the history
			if(mSearchText.Text == UtilityResources.SearchControlSearchTextEmpty || mSearchText.Text.Length == 0)
			{
				// An empty box, or text equal to the cue string, is treated as an empty search.
				return;
			}

			// The filter changes even when no one listens; the history is updated only when a
			// listener exists.
			CurrentFilter = new FilterByString(mSearchText.Text);

			if (OnFilterChanged != null)
			{
				// SearchNext is true when the same text is searched twice in a row.
				OnFilterChanged(this, new FilterEventArgs(this.mPreviousFilter == mSearchText.Text));
				mPreviousFilter = mSearchText.Text;
				// refresh search words list
				if (SearchWords.Contains(mSearchText.Text))
				{
					// Removing first keeps each word once and moves a repeated word to the top.
					SearchWords.Remove(mSearchText.Text);
				}
				SearchWords.Insert(0, mSearchText.Text);

				if (SearchWords.Count > this.MaxNumberOfEntries)
				{
					// Only one item is dropped, which is enough because each search adds at most
					// one.
					SearchWords.RemoveAt(MaxNumberOfEntries);
				}
			}
		}

		/// <summary>
		/// A click on the reset button resets the current filter and fires an
		/// event so all clients are notified
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event args.</param>
		private void mBtnReset_Click(object sender, EventArgs e)
		{
			ResetFilter(true);
		}

		/// <summary>
		/// Starts the search when the return key is pressed.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event args.</param>
		private void mSearchText_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
				// Null args are passed; the click handler does not read them.
				mBtnSearch_Click(sender, null);
			}
		}

		/// <summary>
		/// Fills the drop down list with the search history.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event args.</param>
		private void mSearchText_DropDown(object sender, System.EventArgs e)
		{
			// remove the empty string, if it exists
			SearchWords.Remove(string.Empty);
			// Rebuilt on each drop-down so the list matches the current history order.
			mSearchText.Items.Clear();
			foreach (string word in SearchWords)
			{
				mSearchText.Items.Add(word);
			}
		}

		/// <summary>
		/// Starts the search when a word from the history is selected.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event args.</param>
		private void mSearchText_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Choosing a history entry runs the search at once.
			mBtnSearch_Click(sender, null);
		}

		/// <summary>
		/// Reset the current filter by setting a <see cref="FilterNone"/> filter
		/// </summary>
		public void ResetFilter(bool fireChangeEvent)
		{
			CurrentFilter = new FilterNone();
			// Cleared so the next search is never reported as a repeat.
			mPreviousFilter = string.Empty;

			if (fireChangeEvent && OnFilterChanged != null)
			{
				// Passes null args, not FilterEventArgs, so listeners must handle null.
				OnFilterChanged(this, null);
			}

			// resetting filter also resets combo box text
			mSearchText.Text = string.Empty;

		}

		/// <summary>
		/// Displays a watermark in a combobox
		/// </summary>
		/// <param name="handle">Handle of the combobox.</param>
		/// <param name="hintText">Text of the watermark.</param>
		private void SetWatermark(IntPtr handle, string hintText)
		{
			// wParam 0 hides the cue text while the box has focus.
			SendMessage(handle, CB_SETCUEBANNER, 0, hintText);
		}

		/// <summary>
		/// External method for the watermark supports
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, uint wParam, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string lParam);
	}
}
