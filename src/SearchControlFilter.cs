/*
 * Declares the members a search control offers: its search words, its current filter, whether it
 * is filtering, and a change event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraEditors;

namespace Vector.UtilityFunctions {
	public interface ISearchControl {
		List<string> SearchWords { get; set; }
		IFilter CurrentFilter { get; }
		bool IsFiltered { get; }
		event EventHandler OnFilterChanged;
	}
}
