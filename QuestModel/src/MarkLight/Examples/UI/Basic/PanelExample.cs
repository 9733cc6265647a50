using MarkLight.Views.UI;

namespace MarkLight.Examples.UI.Basic
{
    // An example view demonstrating the panel element
	[HideInPresenter]
	public class PanelExample : UIView
	{
	}
}
