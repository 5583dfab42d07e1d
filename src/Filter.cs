using System;
using System.Linq;

namespace Vector.UtilityFunctions
{
	/// <summary>
	/// A filter for strings.
	/// </summary>
	public interface IFilter
	{
		/// <summary>
		/// True if the string is kept by the filter.
		/// </summary>
		bool PassesFilter(string current);
	}

	/// <summary>
	/// Filter which passes strings that contain all given search words.
	/// </summary>
	class FilterByString:IFilter
	{
		/// <summary>
		/// Creates the filter from a blank separated list of search words.
		/// </summary>
		/// <param name="filterString">The search words.</param>
		public FilterByString(string filterString)
		{
			// Space separated words; repeated spaces give no empty words, so a blank string gives
			// no words.
			mFilterStrings = filterString.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);

			for (int i = 0; i < mFilterStrings.Length; i++)
			{
				// Lowered once here so each check only lowers the candidate.
				mFilterStrings[i] = mFilterStrings[i].ToLower();
			}
		}

		/// <summary>
		/// Checks whether the string contains all search words, ignoring case.
		/// </summary>
		/// <param name="current">The string to check.</param>
		/// <returns>True if all search words occur in the string.</returns>
		public bool PassesFilter(string current)
		{
			// A null string throws here.
			string lowered = current.ToLower();

			// all filter strings must occur
			return mFilterStrings.All(lowered.Contains);
		}

		/// <summary>
		/// The lower case search words.
		/// </summary>
		readonly string[] mFilterStrings;
	}

	/// <summary>
	/// Filter which passes every string.
	/// </summary>
	class FilterNone : IFilter
	{
		/// <summary>
		/// Passes every string.
		/// </summary>
		/// <param name="current">The string to check.</param>
		/// <returns>Always true.</returns>
		public bool PassesFilter(string current)
		{
			// Used as the "no filter" marker; IsFiltered checks for this type.
			return true;
		}
	}

	/// <summary>
	/// Provides arguments for the event that is fired when the search contents change.
	/// </summary>
	public class FilterEventArgs : EventArgs
	{
		/// <summary>
		/// Contracts a new instance of the FilterEventArgs class.
		/// </summary>
		/// <param name="searchNext">True if the search contents are equal to the previous search.</param>
		public FilterEventArgs(bool searchNext)
		{
			// True means the text matches the previous search.
			SearchNext = searchNext;
		}

		/// <summary>
		/// Returns "true" if the search contents are equal to the previous search.
		/// </summary>
		public bool SearchNext 
		{ 
			// Set only in the constructor.
			get; 
			private set; 
		}
	}
}
