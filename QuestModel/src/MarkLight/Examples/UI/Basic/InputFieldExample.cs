using MarkLight.Views.UI;

namespace MarkLight.Examples.UI.Basic
{
// An example view demonstrating the input field element
	[HideInPresenter]
	public class InputFieldExample : UIView
	{
	}
}
