/*
 * Shows a SearchControl with its combo box focused and collects every OnFilterChanged argument,
 * including null ones, in order. SearchWithEnter sets the combo text and sends Enter through
 * SendKeys, which only reaches the combo because the constructor focused it. The tests cover
 * matching all words in any case, the search-next flag, the history in SearchWords (newest first,
 * each text once, at most 20 entries), picking from the drop-down, and resetting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Vector.UtilityFunctions.Tests
{
	public class SearchControlTests : IDisposable
	{
		private readonly SearchControl mSearch = new SearchControl();
		private readonly List<EventArgs> mEvents = new List<EventArgs>();
		private readonly Form mForm;

		public SearchControlTests()
		{
			mSearch.OnFilterChanged += (sender, e) => mEvents.Add(e);
			mForm = Ui.Show(300, 40, mSearch);
			mSearch.SearchTextComboBox.Focus();
		}

		public void Dispose() { mForm.Dispose(); }

		private void SearchWithEnter(string text)
		{
			mSearch.SearchTextComboBox.Text = text;
			Ui.Keys("{ENTER}");
		}

		[Fact]
		public void EnterSearchSetsAFilterOfAllWordsInAnyCase()
		{
			Assert.False(mSearch.IsFiltered);
			// With no search yet, the filter passes any text.
			Assert.True(mSearch.CurrentFilter.PassesFilter("anything"));

			SearchWithEnter("Alpha beta");

			Assert.True(mSearch.IsFiltered);
			Assert.True(mSearch.CurrentFilter.PassesFilter("BETA before ALPHA"));
			// Fails because "beta" is missing: every word must occur, in any order and case.
			Assert.False(mSearch.CurrentFilter.PassesFilter("alpha alone"));
			FilterEventArgs e = Assert.IsType<FilterEventArgs>(Assert.Single(mEvents));
			Assert.False(e.SearchNext);
		}

		[Fact]
		public void SameTextAgainIsSearchNextAndHistoryKeepsEachTextOnceNewestFirst()
		{
			SearchWithEnter("one");
			SearchWithEnter("two");
			SearchWithEnter("two");
			// The button with image index 0 repeats the last search. The flags go one false, two
			// false, two again true, button true, one false, since "one" is no longer the last
			// text. "one" moves back to the front of the history.
			mSearch.Controls.OfType<Button>().First(button => button.ImageIndex == 0).PerformClick();
			SearchWithEnter("one");

			Assert.Equal(new[] { false, false, true, true, false }, mEvents.Cast<FilterEventArgs>().Select(e => e.SearchNext));
			Assert.Equal(new[] { "one", "two" }, mSearch.SearchWords);
		}

		[Fact]
		public void HistoryHoldsAtMostMaxNumberOfEntries()
		{
			// 22 searches into a 20-entry history drop word0 and word1, so word21 is first and
			// word2 last.
			for (int i = 0; i < 22; i++)
			{
				SearchWithEnter("word" + i);
			}

			Assert.Equal(20, mSearch.MaxNumberOfEntries);
			Assert.Equal(20, mSearch.SearchWords.Count);
			Assert.Equal("word21", mSearch.SearchWords[0]);
			Assert.Equal("word2", mSearch.SearchWords[19]);
		}

		[Fact]
		public void PickingAHistoryEntrySearchesItAndTheDropDownListsTheHistory()
		{
			SearchWithEnter("first");
			SearchWithEnter("second");
			// An empty entry added directly to SearchWords is not listed: the drop-down fills with
			// only the two searched texts.
			mSearch.SearchWords.Add(string.Empty);

			mSearch.SearchTextComboBox.DroppedDown = true;
			Ui.WaitFor(() => mSearch.SearchTextComboBox.Items.Count == 2);
			Assert.Equal(new object[] { "second", "first" }, mSearch.SearchTextComboBox.Items.Cast<object>());
			mSearch.SearchTextComboBox.DroppedDown = false;
			// Choosing index 1 ("first") searches it and moves it to the front of the history.
			mSearch.SearchTextComboBox.SelectedIndex = 1;

			Assert.Equal(new[] { "first", "second" }, mSearch.SearchWords);
			Assert.True(mSearch.CurrentFilter.PassesFilter("first"));
			Assert.False(mSearch.CurrentFilter.PassesFilter("second"));
		}

		[Fact]
		public void TheEmptySearchTextStartsNothing()
		{
			// "Enter text" counts as no search text: it raises no event, sets no filter and adds
			// nothing to the history.
			SearchWithEnter("Enter text");

			Assert.Empty(mEvents);
			Assert.False(mSearch.IsFiltered);
			Assert.Empty(mSearch.SearchWords);
		}

		[Fact]
		public void ResetSetsNoFilterClearsTheTextAndReportsNullArguments()
		{
			SearchWithEnter("alpha");

			// The two resets together add just one event to the one from the search, and that
			// event's argument is null.
			mSearch.ResetFilter(true);
			mSearch.ResetFilter(false);

			Assert.False(mSearch.IsFiltered);
			Assert.True(mSearch.CurrentFilter.PassesFilter("anything"));
			Assert.Equal(string.Empty, mSearch.SearchTextComboBox.Text);
			Assert.Equal(2, mEvents.Count);
			Assert.Null(mEvents[1]);
		}
	}
}
