// Stand-in for the Crownwood Magic Library's visual style enumeration: the one style ImageGenius's
// main window asks for.
namespace Crownwood.Magic.Common
{
	public enum VisualStyle
	{
		IDE
	}
}
