using MarkLight.Views.UI;

namespace MarkLight.Examples.UI.Basic
{
	// An example view demonstrating the data grid element
	[HideInPresenter]
	public class DataGridExample : UIView
	{
		/// <summary>
		/// Calls the base first so the framework's own setup runs. This view adds nothing else.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
		}
	}
}
