/*
 * Bindable row data for one solution block requirement. It holds a count, a maximum, the required
 * amount, a lock flag and appearance settings. Read-only properties derive button states, a count
 * label and a vertical offset from Count, Max, Unlocked and index, so changing those wrappers
 * changes what the row shows.
 */
using MarkLight;
using MarkLight.Views.UI;
using UnityEngine;
using QuestModel;
using Localization = I2.Loc.LocalizationManager;

namespace SydaVikEditor
{
    public class UIQuestMapBlockRequirement
    {
        private QuestRequirementSolutionUsedBlocks block;
        public _int index = new _int() { Value = 0 };
        public _bool Unlocked = new _bool() { Value = true };
        /// <summary>
        /// Value and DirectValue are both set to 0 so either accessor starts from zero.
        /// </summary>
        public _int Count = new _int() { Value = 0, DirectValue = 0 };
        public _int Max = new _int() { Value = 0, DirectValue = 0 };
        public _int Required = new _int() { Value = 0, DirectValue = 0 };
        public _bool IsSelected = new _bool() { DirectValue = false, Value = false };

        public _string ButtonDescription = new _string() { Value = string.Empty };
        public _string ButtonText = new _string() { Value = string.Empty };
        public _ElementMargin ButtonTextOffset = new _ElementMargin();
        public SolutionBlockType SolutionBlockType = SolutionBlockType.AnyLoops;

        public _Sprite Sprite = new _Sprite();
        public _ElementMargin SpriteOffset = new _ElementMargin();

        public _Sprite Icon = new _Sprite();
        public _ElementMargin IconOffset = new _ElementMargin();

        /// <summary>
        /// MinusDisabled and IsDisabled apply the same rule: a count of zero or below disables
        /// decrementing.
        /// </summary>
        public bool MinusDisabled { get { return Count.Value <= 0; } }

        /// <summary>
        /// Plus shows only when unlocked, Max is positive and Count is below Max; with Max 3 and
        /// Count 3 it is hidden, and Max 0 hides it always.
        /// </summary>
        public bool PlusVisible { get { return Unlocked && Max.Value > 0 && Count < Max; } }

        /// <summary>
        /// Lock and unlock controls appear only while nothing has been counted.
        /// </summary>
        public bool LockUnlockVisible { get { return Count.Value == 0; } }

        /// <summary>
        /// A locked row shows the localized "DontUse" term; otherwise the count is followed by "
        /// x", so 2 gives "2 x".
        /// </summary>
        public string CountText { get { return !Unlocked ? Localization.GetTermTranslation("DontUse") : Count.Value + " x"; } }

        public bool IsDisabled
        {
            get { return Count.Value <= 0; }
        }

        /// <summary>
        /// Rows are stacked 120 units apart by top margin, so index 3 gives Top 360 and other edges
        /// 0.
        /// </summary>
        public MarkLight.ElementMargin ItemOffset
        {
            get
            {
                return new MarkLight.ElementMargin()
                {
                    Top = index.Value * 120,
                    Left = 0f,
                    Bottom = 0f,
                    Right = 0f
                };
            }
        }
    }
}
