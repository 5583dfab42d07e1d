/*
 * Extends the DotNetBar expandable splitter so it never shrinks below 8 by 8 pixels and always
 * paints with a fixed palette taken from the Windows system colours. CustomizeColors holds that
 * palette and is reapplied from the constructor, after control creation, after every layout pass
 * and, outside design mode, when system colours change. As a result, colour values set from the
 * designer or in code last only until one of those events overwrites them.
 */
using System;
using System.Drawing;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Vector.UtilityFunctions
{
	/// <summary>
	/// Represents ExpandableSplitter control.
	/// </summary>
	public class ExpandableSplitter : DevComponents.DotNetBar.ExpandableSplitter
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public ExpandableSplitter()
		{
			// Sets the size through base in the constructor so the control starts at the minimum
			// size before any layout runs; DefaultSize reports the same values.
			base.Size = new System.Drawing.Size(cDefaultWidth, cDefaultHeight);
			CustomizeColors();
		}
		#endregion

		#region Methods

		#region OnCreateControl
		/// <summary>
		/// Called when the control is created.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// Runs after base.OnCreateControl so these colours are the last ones written while the
			// control is created.
			CustomizeColors();
		}
		#endregion

		#region DefaultSize
		/// <summary>
		/// Gets the default size.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				return new Size(cDefaultWidth, cDefaultHeight);
			}
		}
		#endregion

		#region OnLayout
		/// <summary>
		/// Raises the Layout event.
		/// </summary>
		/// <param name="levent">Layout event args.</param>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			// Ensure that the control cannot be undersized.
			if (Width < cDefaultWidth)
				Size = new Size(cDefaultWidth, Height);
			// Width and height are checked one after the other, so a 5 by 3 control becomes 8 by 3
			// and then 8 by 8; a control already at least 8 by 8 is left unchanged.
			if (Height < cDefaultHeight)
				Size = new Size(Width, cDefaultHeight);

			// Reapplies the palette on every layout pass, not only once at creation.
			CustomizeColors();
		}
		#endregion

		#region OnSystemColorsChanged
		/// <summary>
		/// Called to indicate that OS colors have changed.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnSystemColorsChanged(EventArgs e)
		{
			// Outside design mode the palette is rebuilt before base handling, so later handlers
			// see the new system colours.
			if (!DesignMode)
				CustomizeColors();
			base.OnSystemColorsChanged(e);
		}
		#endregion

		#region CustomizeColors
		/// <summary>
		/// Customizes the appearance of the control
		/// </summary>
		private void CustomizeColors()
		{
			
			// Each colour is set together with its SchemePart. The hot-state values differ from
			// the normal ones only in the back colours (ActiveCaption and ControlLightLight) and
			// in the dark grip (ControlDarkDark with PanelBackground2).
			this.BackColor = SystemColors.Control;
			this.BackColor2 = SystemColors.ControlDarkDark; 
			this.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2; 
			this.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2; 
			this.ExpandFillColor = SystemColors.ControlDarkDark; 
			this.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.ExpandLineColor = SystemColors.ControlText; 
			this.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.GripDarkColor = SystemColors.ControlText;
			this.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.GripLightColor = SystemColors.ControlLightLight; 
			this.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2; 
			this.HotBackColor = SystemColors.ActiveCaption; 
			this.HotBackColor2 = SystemColors.ControlLightLight; 
			this.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2; 
			this.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2; 
			this.HotExpandFillColor = SystemColors.ControlDarkDark; 
			this.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.HotExpandLineColor = SystemColors.ControlText;
			this.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.HotGripDarkColor = SystemColors.ControlDarkDark; 
			this.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2; 
			this.HotGripLightColor = SystemColors.ControlLightLight; 
			this.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
		}
		#endregion

		#endregion
		/// <summary>
		/// Minimum size in pixels, shared by the constructor, DefaultSize and OnLayout.
		/// </summary>
		private const int cDefaultWidth = 8;
		private const int cDefaultHeight = 8;
	}
}
