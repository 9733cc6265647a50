/*
 * The main menu view drives one view switcher, jumping to fixed child positions or stepping back
 * to the previous one.
 */
using MarkLight.Examples.UI.Basic;
using MarkLight.Views.UI;

namespace MarkLight.Examples.UI
{
    // The main menu of the application.
	public class ViewSwitcherExample : View
	{
        #region View elements and bindings

        #region Properties

        // The view switcher element.
		public ViewSwitcher ContentViewSwitcher;


        #endregion

        #region Public methods

        /// <summary>
        /// Positions 1 and 2 are fixed indexes into the switcher's content; Back returns through
        /// Previous instead of an index.
        /// </summary>
        public void Play()
    {
        ContentViewSwitcher.SwitchTo(1, true);
    }

        public void OnlinePlay()
    {
        ContentViewSwitcher.SwitchTo(2, true);
    }

        public void Back()
    {
        ContentViewSwitcher.Previous(true, true);
    }

        #endregion

        #endregion
	}
}
