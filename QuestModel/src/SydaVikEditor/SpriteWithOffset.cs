/*
 * Holds a sprite together with an observable margin whose four sides all start at zero.
 */
using UnityEngine;

using MarkLight;

namespace SydaVikEditor
{
    public class SpriteWithOffset
    {
        public Sprite Sprite;

        public _ElementMargin ElementMargin = new _ElementMargin()
        {
            Value = new ElementMargin()
            {
                Bottom = 0f,
                Left = 0f,
                Right = 0f,
                Top = 0f
            }
        };
    }
}
