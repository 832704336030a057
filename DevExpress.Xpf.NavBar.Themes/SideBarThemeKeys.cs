/*
 * Names side bar theme entries, valued from zero in declaration order.
 */
using System.Windows;
using DevExpress.Xpf.Core;
namespace DevExpress.Xpf.NavBar.Themes {
	public enum SideBarThemeKeys {
		ViewTemplate,
		GroupControlStyle,
		SideBarGroupTemplate,
		SmoothScrollTemplate,
		NormalScrollTemplate,
		NoScrollTemplate,
	}
}
