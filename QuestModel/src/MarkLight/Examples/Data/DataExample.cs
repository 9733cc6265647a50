/*
 * Plain data classes serve as items for the example views. Card, Level and LevelField each expose
 * GetTemplateId, which turns the object's own fields into a template name string.
 */
using System;
using UnityEngine;

namespace MarkLight.Examples.Data
{
    public class Highscore
    {
        public int Score;

        public Player Player;
    }

    public class Player
    {
        public string FirstName;

        public string LastName;
    }


    public class MenuItem
    {
        public string Text;
        public string Description;
        public Color Color;
    }

    public class Card
    {
        public Color Color;

        public string Name;
        public string ImagePath;
        public int CardRank;
        public CardSuit CardSuit;

        public string GetTemplateId()
        {
            // Card ranks are shifted down by 10 and passed through Clamp(1, 4), so a CardRank of
            // 12 gives 2 and the id "Card2".
            var rank = CardRank - 10;
            rank = rank.Clamp(1, 4);

            return string.Format("Card{0}", rank);
        }
    }
    
    [Serializable]
    public class Level
    {
        [SerializeField] public bool IsLocked; 
        [SerializeField] public int Stars; 
        [SerializeField] public int Number;
        [SerializeField] public Vector2 GridSize; 

        /// <summary>
        /// A locked level always gets "LockedLevel" whatever its Stars value; otherwise Stars is
        /// appended, so 3 stars gives "Stars3".
        /// </summary>
        public string GetTemplateId()
        {
            if (IsLocked)
                return "LockedLevel";

            return string.Format("Stars{0}", Stars);
        }
    }
    
    [Serializable]
    public class LevelField
    {
        [SerializeField] public bool IsLocked;
        [SerializeField] public int Stars; 
        [SerializeField] public int Number;
        [SerializeField] public Vector2 GridSize; 
        [SerializeField] public Sprite Sprite; 

        /// <summary>
        /// Works like Level.GetTemplateId: locked fields ignore Stars, and unlocked ones map 2
        /// stars to "Stars2".
        /// </summary>
        public string GetTemplateId()
        {
            if (IsLocked)
                return "LockedLevel";

            return string.Format("Stars{0}", Stars);
        }
    }   

}
