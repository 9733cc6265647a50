using MarkLight.Views.UI;

namespace MarkLight.Examples.UI.Basic
{
// An example view demonstrating the window element
	[HideInPresenter]
	public class WindowExample : UIView
	{
    #region Properties

        // The  window element
		public Window Window;
    #endregion
    #region Methods

        // Opens or closes the window
		public void ToggleWindow()
	{
		// Acts on the current state: an open window closes, otherwise it opens.
		if(Window.IsOpen)
			Window.Close();
		else
			Window.Open();
	}

    #endregion
	}
}
