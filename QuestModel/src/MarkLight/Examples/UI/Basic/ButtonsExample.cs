using MarkLight.Views.UI;

namespace MarkLight.Examples.UI.Basic
{
// An example view demonstrating the button element
	[HideInPresenter]
	public class ButtonsExample : UIView
	{
    #region Bindable elements

    #region Properties

        // Holds the number of times the button has been clicked
		public _int ButtonClickCount;

        #endregion

    #endregion

    #region Event handlers

        // The bindable action handler for the 'ClickAction' of the 'Button' element. 
        // Increments the 'ButtonClickCount' property.
        public void ButtonClick()
    {
        // Goes through Value so the bound property registers the change and the displayed count
        // updates.
        ButtonClickCount.Value++;
    }

        #endregion
	}
}
