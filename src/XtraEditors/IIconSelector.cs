/*
 * Declares the icon click and icon selection delegates, and an interface whose implementers raise
 * an icon selection event.
 */
using System;
using System.Windows.Forms;

namespace Vector.UtilityFunctions.XtraEditors {
	public delegate void IconClickEventHandler(Object sender, MouseEventArgs e);

	public delegate void OnIconSelectionEventHandler(Object sender, OnIconSelectionEventArgs e);

    public interface IIconSelector {
        event OnIconSelectionEventHandler OnIconSelection;
    }
}
