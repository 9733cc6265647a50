using MarkLight.Views.UI;

namespace MarkLight.Examples.UI.Basic
{
// An example view demonstrating the slider element
	[HideInPresenter]
	public class SliderExample : UIView
	{
	}
}
