/*
 * A serializable, bindable description of one selectable map item. It holds display text, a slot,
 * sprites, a template id and the System.Type the item stands for, plus disabled, count and error
 * flags. The background flags are derived from whether the sprites are set.
 */
using MarkLight;
using UnityEngine;
using System;

namespace SydaVikEditor
{
    [System.Serializable]
    public class UIQuestMapItem
    {
        public _string Name;
        public _string Slot;
        public _string Text;
        private System.Type _type;

        public Sprite Sprite;
        public Sprite Background;
        public Sprite Background2;
        public ElementOrientation Orientation;
        public string TemplateId;
        public _bool IsDisabled = new _bool() { Value = false };
        public _int Count = new _int() { Value = 0 };
        public _bool HasError = new _bool() { Value = false };

        /// <summary>
        /// UIQuestMapItemInventory looks up inventory objects of this Type, so it must be set
        /// before counting.
        /// </summary>
        public System.Type Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// True exactly when a Background sprite is assigned, and Background2Active does the same
        /// for Background2.
        /// </summary>
        public bool BackgroundActive
        {
            get { return Background != null; }
        }

        public bool Background2Active
        {
            get { return Background2 != null; }
        }

        /// <summary>
        /// Both setters are internal, so only code in the same assembly can assign these values.
        /// </summary>
        public bool CanBeRequired { get; internal set; }

        public System.Enum EnumSlot { get; internal set; }

        public string GetTemplateId()
        {
            return TemplateId;
        }
    }
}
