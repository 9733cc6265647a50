using MarkLight.Views.UI;

namespace MarkLight.Examples.UI.Basic
{
    // An example view demonstrating the group element
	[HideInPresenter]
	public class GroupExample : UIView
	{
	}
}
