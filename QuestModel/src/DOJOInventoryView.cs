/*
 * Mirrors the current quest's inventory in an editor panel owned by a parent DOJOEdytorView.
 * Initialize binds to the parent and defers loading until the parent raises OnViewInitialized.
 * InitializeView then loads the quest's items and builds one UIQuestMapItemInventory row for each
 * map object whose type implements InventoriableQuestMapObject. Button handlers change a row's
 * count, notify the bound list and report the level as modified through the parent.
 */
using UnityEngine;
using QuestModel;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;
using MarkLight;
using MarkLight.Views.UI;
using System.Linq;
using SydaVikEditor;

public class DOJOInventoryView : ViewSingleton<DOJOInventoryView>
{
    protected DOJOEdytorView DOJOEdytorView;

    public QuestInventory QuestInventory;

    public ObservableList<UIQuestMapItemInventory> InventoryItems = new ObservableList<UIQuestMapItemInventory>();
    public ObservableList<InventoriableQuestMapObject> CurrentInventoryItems = new ObservableList<InventoriableQuestMapObject>();
    public _bool InventoryIsVisible = new _bool() { Value = true };
    public _bool InventoryIsNotEmpty = new _bool() { Value = false };
    public ElementSize InventoryPanelWidth = new ElementSize() { Unit = ElementSizeUnit.Pixels, Value = 200, Fill = true };
    public ElementSize InventoryPanelHeight = new ElementSize() { Unit = ElementSizeUnit.Pixels, Value = 500, Fill = true };
    public _ElementOrientation InventoryOrientation = new _ElementOrientation() { Value = ElementOrientation.Vertical };

    // Use this for initialization
    void Start()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        DOJOEdytorView = Parent as DOJOEdytorView;
        DOJOEdytorView.OnViewInitialized.RemoveListener(() =>
        {
            InitializeView();
        });
        // Loading waits for the parent's initialization because ReloadInventoryTypes reads the
        // parent's QuestMapItemObjects.
        DOJOEdytorView.OnViewInitialized.AddListener(() =>
        {
            InitializeView();
        });
        InventoryOrientation.ValueSet -= InventoryPanelOrientationChange;
        InventoryOrientation.ValueSet += InventoryPanelOrientationChange;
        // Fires the handler once at startup, so the initial orientation is logged before any
        // change.
        InventoryOrientation.TriggerValueSet();
    }

    private void InventoryPanelOrientationChange(object sender, EventArgs e)
    {
        Debug.Log("InventoryPanelOrientationChange To " + InventoryOrientation.Value.ToString());
    }

    private void InitializeView()
    {
        QuestInventory = LoadingSceneManager.currentQuest.GetInventory();
        CurrentInventoryItems.Clear();
        CurrentInventoryItems.AddRange(QuestInventory.GetAllItems().ToList());

        // The flag starts from the quest's stored items; once rows change,
        // CurrentInventoryItems_ListChanged recomputes it from row counts instead.
        InventoryIsNotEmpty.Value = CurrentInventoryItems.Count > 0 ? true : false;
        ReloadInventoryTypes();

        InventoryItems.ListChanged += CurrentInventoryItems_ListChanged;
    }

    private void CurrentInventoryItems_ListChanged(object sender, ListChangedEventArgs e)
    {
        // Example: rows with counts 0 and 2 sum to 2, so the flag is true; when every row is 0, it
        // becomes false.
        if (InventoryItems.Sum(x => x.Count) > 0)
        {
            InventoryIsNotEmpty.Value = true;
        }
        else
        {
            InventoryIsNotEmpty.Value = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Removes all items and adds all types of inventoriable objects
    /// </summary>
    public void ReloadInventoryTypes()
    {
        InventoryItems.Clear();
        // Skips objects with no selected item, and keeps only those whose item type implements the
        // inventory interface.
        DOJOEdytorView.QuestMapItemObjects
            .Where(x => x.SelectedUIQuestMapItem != null && x.SelectedUIQuestMapItem.Type.GetInterfaces().ToList().Contains(typeof(InventoriableQuestMapObject)))
            .ToList()
            .ForEach(x =>
            {
                InventoryItems.Add(new UIQuestMapItemInventory(x));
            });

        // Example: three qualifying rows switch the panel to horizontal, while two or fewer keep
        // it vertical.
        if (InventoryItems.Count > 2)
        {
            InventoryOrientation.Value = ElementOrientation.Horizontal;
        }
        else
        {
            InventoryOrientation.Value = ElementOrientation.Vertical;
        }
        DOJOEdytorView.OnLevelModified.Invoke(true, true);
    }

    private void ToggleInventory(object sender, Button e)
    {
        InventoryIsVisible.Value = (bool)e.ToggleValue;
    }

    private void IncreaseInventoryItem(object sender, Button e)
    {
        // Finds the row bound to the pressed button by reference equality with the button's item.
        var uiItemInventory = (InventoryItems.Where(x => (e.Item.Value as UIQuestMapItemInventory) == x)).FirstOrDefault();
        uiItemInventory.Count++;

        // Marks the row's ViewCount as changed, so bound views refresh and ListChanged recomputes
        // the non-empty flag.
        InventoryItems.ItemModified(uiItemInventory, "ViewCount");
        DOJOEdytorView.OnLevelModified.Invoke(true, true);
    }

    private void DecreaseInventoryItem(object sender, Button e)
    {
        var uiItemInventory = (InventoryItems.Where(x => (e.Item.Value as UIQuestMapItemInventory) == x)).FirstOrDefault();
        uiItemInventory.Count--;

        InventoryItems.ItemModified(uiItemInventory, "ViewCount");
        DOJOEdytorView.OnLevelModified.Invoke(true, true);
    }
}
