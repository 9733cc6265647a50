/*
 * Declares UnityEvent subclasses carrying one or two bool values, and a serializable group. The
 * group bundles a selected map item with a list of child items plus selection colour, width and
 * visibility flags.
 */
using MarkLight;
using UnityEngine.Events;
using UnityEngine;

namespace SydaVikEditor
{
    public class UnityBoolEvent : UnityEvent<bool> { }
    public class UnityBool2Event : UnityEvent<bool, bool> { }

    [System.Serializable]
    public class UIQuestMapItemGroup
    {
        public string TemplateId;
        public _Color SelectionColor = new _Color() { Value = Color.clear };
        /// <summary>
        /// The default width is 100 percent of the parent, with Fill turned off.
        /// </summary>
        public MarkLight.ElementSize ListWidth = new MarkLight.ElementSize() { Unit = MarkLight.ElementSizeUnit.Percents, Value = 100f, Fill = false };
        public _bool HasError = new _bool() { Value = false };
        public _bool ChildsPanelVisible = new _bool() { Value = false };
        [SerializeField]
        public UIQuestMapItem SelectedUIQuestMapItem = new UIQuestMapItem();

        [SerializeField]
        public ObservableList<UIQuestMapItem> ChildrenUIQuestMapItems = new ObservableList<UIQuestMapItem>();

        /// <summary>
        /// HaveChilds is true only for two or more children, so a single child gives false; the
        /// setter is empty, so assignments are ignored.
        /// </summary>
        [SerializeField]
        public bool HaveChilds
        {
            get
            {
                return ChildrenUIQuestMapItems.Count > 1 ? true : false;
            }
            set { }
        }

        /// <summary>
        /// Returns the stored TemplateId unchanged.
        /// </summary>
        public string GetTemplateId()
        {
            return TemplateId;
        }
    }
}
