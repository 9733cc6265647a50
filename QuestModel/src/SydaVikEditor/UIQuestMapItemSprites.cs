/*
 * Bindable sprite item with an orientation and a template id, whose width and height default to
 * 100 percent and whose offset defaults to zero on all sides.
 */
using MarkLight;
using MarkLight.Views.UI;
using UnityEngine;

namespace SydaVikEditor
{
    public class UIQuestMapItemSprites
    {
        public Sprite Sprite;
        public ElementOrientation Orientation;
        public string TemplateId;

        public _ElementSize Width = new _ElementSize() { Value = new ElementSize() { Unit = ElementSizeUnit.Percents, Value = 100.0f } };
        public _ElementSize Height = new _ElementSize() { Value = new ElementSize() { Unit = ElementSizeUnit.Percents, Value = 100.0f } };
        public _ElementMargin Offset = new _ElementMargin() { Value = new ElementMargin() { Bottom = 0f, Left = 0f, Right = 0f, Top = 0f } };

        /// <summary>
        /// Returns the stored TemplateId so the item can name its own template.
        /// </summary>
        public string GetTemplateId()
        {
            return TemplateId;
        }

    }
}
