/*
 * Names theme entries for the navigation pane; the regions only group them and add no values.
 */
using System.Windows;
namespace DevExpress.Xpf.NavBar.Themes {
	/// <summary>
	/// Values run from zero in declaration order, so reordering shifts them.
	/// </summary>
	public enum NavigationPaneThemeKeys {
		#region FluentContainer
		ViewTemplate,
		ViewContentTemplate,
		GroupControlStyle,
		DefaultNavPaneGroupButtonTemplate,
		GroupControlTemplate,
		GroupButtonItemsContainerStyle,
		#endregion
		#region ButtonContainer
		ButtonGroupControlStyle,
		ButtonGroupControlItemsPanel,
		OverflowGroupItemsContainerStyle,
		OverflowPanel,
		#endregion
		#region Menu
		MenuItemStyle,
		MenuItemContainerStyle,
		#endregion
		#region PopupMenu
		ItemVisualStyleInPopup
		#endregion
	}
}
