using MarkLight.Views.UI;

namespace MarkLight.Examples.UI.Basic
{
// An example view demonstrating the ComboBox element
	[HideInPresenter]
	public class ComboBoxExample : UIView
	{
	}
}
