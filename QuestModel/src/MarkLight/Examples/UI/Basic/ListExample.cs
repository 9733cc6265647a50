using MarkLight.Views.UI;

namespace MarkLight.Examples.UI.Basic
{
    // An example view demonstrating the list element and its related item selection, hover and drag & drop event handlers.
	[HideInPresenter]
	public class ListExample : UIView
	{
    #region Properties

		public Label SelectedItemLabel;
    #endregion
    #region Event handlers

		/// <summary>
		/// Sets the text of the 'SelectedItemLabel'. This method is bound to the 'ItemSelected' event which is emmitted by the 'List'
		/// element and received by all regular ancestors.
		/// </summary>
		/// <param name="itemSelectData">The ItemSelected event data.</param>
		public void ListItemSelected(ItemSelectionActionData itemSelectData)
	{
		// Overwrites the label with the newly selected item's text on every selection.
		SelectedItemLabel.Text.Value = itemSelectData.ItemView.Text;
	}


    #endregion
	}
}
