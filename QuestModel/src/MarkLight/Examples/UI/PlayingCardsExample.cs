/*
 * Keeps an observable list of randomly generated cards and offers menu actions that add a card,
 * remove the selected card, or scroll to the selected card.
 */
using System;
using MarkLight.Examples.Data;

namespace MarkLight.Examples.UI
{
	public class PlayingCardsExample : View
	{
        #region Bindable elements

        #region Properties

        // The observable list of all cards this view displays.
		public ObservableList<Card> Cards;

        #endregion

        #endregion


        #region Instance fields

        private Random _random = new Random();
        #endregion
        #region Constructors

        public override void Initialize()
		{
			base.Initialize();

			// The list must exist before the loop, because Add appends to Cards; the loop then
			// fills it with 22 random cards.
			Cards = new ObservableList<Card>();
			for (int i = 1; i <= 22; i++)
				Add();
		}

        #endregion
        #region Public methods

        // demo methods called from the menu

		public void Add()
    {
        // Random.Next excludes its upper bound, so ranks run from 11 to 14 and the suit is cast
        // from 1 to 3.
        var card = new Card() { CardRank = _random.Next(11, 15), CardSuit = (CardSuit)_random.Next(1, 4) };
        Cards.Add(card);
    }

		public void Remove()
	{
		// Removes whichever card the list reports as selected through SelectedIndex.
		Cards.RemoveAt(Cards.SelectedIndex);
	}

		public void ScrollTo()
	{
		Cards.ScrollTo(Cards.SelectedItem, ElementAlignment.Center);
	}

        #endregion
	}
}
