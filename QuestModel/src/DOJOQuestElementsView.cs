/*
 * Drives the editor's right-hand panel: a scrollable list of item groups, a popup list of one
 * group's children, and a floating image shown while an item is dragged onto the map. Shared lists
 * and panel sizes are read from the parent editor view when one is attached, with fixed defaults
 * otherwise. Selection, editor mode and the dragged group are written back into that parent view.
 * Hovering the up and down panel buttons sets flags that FixedUpdate turns into scrolling. A drag
 * runs begin, drag and end handlers in that order, and showing a group's children positions the
 * popup after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MarkLight.Views.UI;
using MarkLight;
using System.Linq;
using SydaVikEditor;
using static Utils;
using UnityEngine.EventSystems;

public class DOJOQuestElementsView : ViewSingleton<DOJOQuestElementsView>
{
	/// <summary>
	/// Set in Initialize by casting Parent, so it is null when the parent is another view type. The
	/// getters below fall back on null, but the event handlers dereference it directly and rely on
	/// Initialize having found it.
	/// </summary>
	protected SydaVikEditor.DOJOEdytorView DOJOEdytorView;

	public MarkLight.Views.UI.List UIQuestObjectsList;
	public MarkLight.Views.UI.Group RightPanelGroup;
	public MarkLight.Views.UI.Region PanelItemDrag;
	public Button PanelButtonUp;
	public Button PanelButtonDown;
	public Button PanelButtonLeft;
	public Button PanelButtonRight;

	public MarkLight.Views.UI.List UIChildrenQuestMapItemsList;
	public UIView ChildsElementsView;

	/// <summary>
	/// Forwards the parent's width, or 260 pixels without a parent. QuestMapItemDrag converts it to
	/// screen pixels to find the panel's left edge.
	/// </summary>
	public ElementSize RightPanelWidth
	{
		get
		{
			if(DOJOEdytorView != null)
			{
				return DOJOEdytorView.RightPanelWidth;
			}
			return new ElementSize() {Unit = ElementSizeUnit.Pixels,Value = 260};
		}
	}
	
	public ElementSize RightPanelIconHeight
	{
		get
		{
			if(DOJOEdytorView != null)
			{
				return DOJOEdytorView.RightPanelIconHeight;
			}
			return new ElementSize() {Unit = ElementSizeUnit.Pixels,Value = 180};
		}
	}

	/// <summary>
	/// The two drag sizes are only starting values, because each begin-drag handler overwrites them
	/// through SetValue.
	/// </summary>
	public ElementSize SlideButtonHeight = new ElementSize(){Unit = ElementSizeUnit.Pixels,Value = 100};
	public ElementSize PanelItemDragWidth = new ElementSize(){Unit = ElementSizeUnit.Pixels,Value = 75};
	public ElementSize PanelItemDragHeight = new ElementSize(){Unit = ElementSizeUnit.Pixels,Value = 75};
	public _Sprite PanelItemDragImage = new _Sprite();
	/// <summary>
	/// Initialize parks the drag image here, below the visible area, before any drag happens.
	/// </summary>
	public Vector3 PanelItemDragHidePosition = new Vector3(0,-500,0);

	/// <summary>
	/// Without a parent a new empty list is returned on every call, so anything added to it is
	/// lost.
	/// </summary>
	public ObservableList<UIQuestMapItemGroup> QuestMapItemObjects
	{
		get
		{
			if(DOJOEdytorView != null)
			{
				return DOJOEdytorView.QuestMapItemObjects;
			}
			return new ObservableList<UIQuestMapItemGroup>();
		}
	}

	public ObservableList<UIQuestMapItem> ChildrenUIQuestMapItems
	{
		get
		{
			if(DOJOEdytorView != null)
			{
				return DOJOEdytorView.ChildrenUIQuestMapItems;
			}
			return new ObservableList<UIQuestMapItem>();
		}
	}

	/// <summary>
	/// The listener is removed before it is added, so running Initialize more than once still
	/// leaves a single subscription.
	/// </summary>
	public override void Initialize()
	{
		DOJOEdytorView = Parent as DOJOEdytorView;
		
		PanelItemDrag.Position.Value = PanelItemDragHidePosition;
		DOJOEdytorView.OnViewInitialized.RemoveListener(OnMainViewInitialized);
		DOJOEdytorView.OnViewInitialized.AddListener(OnMainViewInitialized);
	}
    
    /// <summary>
    /// Resets the group list to 1, the upper bound of the 0 to 1 range that FixedUpdate scrolls
    /// within.
    /// </summary>
    void OnMainViewInitialized()
	{
		UIQuestObjectsList.VerticalNormalizedPosition.Value = 1;
    }
	
	void Update()
	{
		
	}

 	/// <summary>
 	/// Set and cleared by PanelButtonMouseEnter and PanelButtonMouseExit. FixedUpdate reads the up
 	/// and down flags.
 	/// </summary>
 	bool OverPanelButtonLeft = false;
	bool OverPanelButtonRight = false;
	public bool PanelItemDragVisible = false;
	bool OverPanelButtonDown = false;
	bool OverPanelButtonUp = false;
	/// <summary>
	/// A saved copy of the list's scroll position, which ActivateChildrenPanel restores once the
	/// popup has been laid out.
	/// </summary>
	public float VerticalNormalizedPosition;
    /// <summary>
    /// While a button is hovered, the list moves 0.01 per fixed step and the saved copy follows.
    /// The bound is tested before the step, so one step can pass it, for example 0.005 becomes
    /// -0.005 and then scrolling stops.
    /// </summary>
    void FixedUpdate()
    {
        if(OverPanelButtonDown && UIQuestObjectsList.VerticalNormalizedPosition.Value > 0)
	    {
	    	UIQuestObjectsList.VerticalNormalizedPosition.Value -= 0.01f;
	    	VerticalNormalizedPosition -= 0.01f;
	    }

		if(OverPanelButtonUp && UIQuestObjectsList.VerticalNormalizedPosition.Value < 1)
	    {
	    	UIQuestObjectsList.VerticalNormalizedPosition.Value += 0.01f;
	    	VerticalNormalizedPosition += 0.01f;
	    }
    }

    /// <summary>
    /// Picking a group switches the editor to Place mode, turns delete mode off, hides menus,
    /// selection and popup, records the list item view, and saves the scroll position.
    /// </summary>
    public void ObjectsGroupSelected(ItemSelectionActionData data)
    {
    	DOJOEdytorView.EditorMode = EditorMode.Place;
    	DOJOEdytorView.CancelButtonVisible.Value = true;
		DOJOEdytorView.DeleteButton.IsPressed = false;
    	DOJOEdytorView.DeleteModeIsActivated.Value = false;
		DOJOEdytorView.HideContextMenu();
		DOJOEdytorView.HideSelection();
		DOJOEdytorView.DOJOQuestElementsView.HideChildsPanel();
    	DOJOEdytorView.SelectedUIQuestMapObjectListItem = data.ItemView;
		VerticalNormalizedPosition = UIQuestObjectsList.VerticalNormalizedPosition.Value;
		
    	if(data.Item != null)
		{
			if(DOJOEdytorView.SelectedUIQuestMapItemGroup == (data.Item as UIQuestMapItemGroup))
			{
				DOJOEdytorView.DOJOQuestElementsView.HideChildsPanel();
			}

			DOJOEdytorView.SelectedUIQuestMapItemGroup = (data.Item as UIQuestMapItemGroup);
			if((data.Item as UIQuestMapItemGroup).SelectedUIQuestMapItem != null && Debug.isDebugBuild)
        	{
        		Debug.Log("Object Selected Item -> " + (data.Item as UIQuestMapItemGroup).SelectedUIQuestMapItem.Text);
        	}
			
			// Conveyor and track objects get no placement highlight here. Any other current object
			// highlights its possible placements.
			if(DOJOEdytorView.CurrentQuestMapObject != null
				&& DOJOEdytorView.CurrentQuestMapObject.GetType() != typeof(QuestModel.QuestMapConveyor)
				&& DOJOEdytorView.CurrentQuestMapObject.GetType() != typeof(QuestModel.QuestMapTrack))
			{
				DOJOEdytorView.ColorPosibleItemPlacement(null, true, true);
			}
			else if(DOJOEdytorView.CurrentQuestMapObject == null && DOJOEdytorView.CurrentQuestMapTerrainTile == null && Debug.isDebugBuild)
			{
				Debug.LogError("DOJOEdytorView.CurrentQuestMapObject is NULL for " + DOJOEdytorView.SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type);
			}
		}
    }

	/// <summary>
	/// Parent state changes only when the deselected group is the current one. The mode returns to
	/// Normal only if that group had a selected child, and the group is kept as the deselected one.
	/// </summary>
	public void ObjectsGroupDeselected(ItemSelectionActionData data)
	{
		if(data.Item != null)
		{
			DOJOEdytorView.HideContextMenu();
			DOJOEdytorView.HideSelection();
			
			if(DOJOEdytorView.SelectedUIQuestMapItemGroup == (data.Item as UIQuestMapItemGroup))
			{
				if((data.Item as UIQuestMapItemGroup).SelectedUIQuestMapItem != null)
				{
					DOJOEdytorView.EditorMode = EditorMode.Normal;
					if(Debug.isDebugBuild) Debug.Log("List item deselected " + (data.Item as UIQuestMapItemGroup).SelectedUIQuestMapItem.Text);
				}
				DOJOEdytorView.SelectedUIQuestMapItemGroup = null;
				DOJOEdytorView.DeselectedUIQuestMapItemGroup = (data.Item as UIQuestMapItemGroup);
			}
		}
	}

	/// <summary>
	/// Handles deselection inside the popup. When the item is the current group's selected item,
	/// the editor returns to Normal, the group moves to the deselected slot, and the first selected
	/// row of the main list is unselected.
	/// </summary>
	public void ObjectsGroupChildDeselected(ItemSelectionActionData data)
	{
		if(data.Item != null)
		{
			DOJOEdytorView.HideContextMenu();
			DOJOEdytorView.HideSelection();
			
			if(DOJOEdytorView.SelectedUIQuestMapItemGroup != null)
			{
				if(DOJOEdytorView.SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem == (data.Item as UIQuestMapItem))
				{
					if(data.Item is UIQuestMapItem)
					{
						DOJOEdytorView.EditorMode = EditorMode.Normal;
						if(Debug.isDebugBuild) Debug.Log("List item deselected " + (data.Item as UIQuestMapItem).Text);
						DOJOEdytorView.DeselectedUIQuestMapItemGroup = DOJOEdytorView.SelectedUIQuestMapItemGroup;
						DOJOEdytorView.SelectedUIQuestMapItemGroup = null;
						var listItem = UIQuestObjectsList.GetActiveListItems().Where(x => x.IsSelected == true).FirstOrDefault();
						if(listItem != null)
						{
							UIQuestObjectsList.SelectItem(listItem, false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Entering a button closes the popup and sets that button's flag. It clears the opposite flag
	/// on the same axis, so up and down are never both active.
	/// </summary>
	public void PanelButtonMouseEnter(object sender, View uielement)
	{
		DOJOEdytorView.DOJOQuestElementsView.HideChildsPanel();
		if(uielement == PanelButtonUp)
		{
			OverPanelButtonUp = true;
			OverPanelButtonDown = false;
		}
		if(uielement == PanelButtonDown)
		{
			OverPanelButtonDown = true;
			OverPanelButtonUp = false;
		}
		if(uielement == PanelButtonRight)
		{
			OverPanelButtonRight = true;
			OverPanelButtonLeft = false;
		}
		if(uielement == PanelButtonLeft)
		{
			OverPanelButtonRight = false;
			OverPanelButtonLeft = true;
		}
		
	}
	/// <summary>
	/// Leaving any button clears both flags of its axis.
	/// </summary>
	public void PanelButtonMouseExit(object sender, View uielement)
	{
		if(uielement == PanelButtonUp)
		{
			OverPanelButtonUp = false;
			OverPanelButtonDown = false;
		}
		if(uielement == PanelButtonDown)
		{
			OverPanelButtonDown = false;
			OverPanelButtonUp = false;
		}
		if(uielement == PanelButtonRight)
		{
			OverPanelButtonRight = false;
			OverPanelButtonLeft = false;
		}
		if(uielement == PanelButtonLeft)
		{
			OverPanelButtonRight = false;
			OverPanelButtonLeft = false;
		}
		
	}

	public void QuestMapItemBeginDrag(object sender, View view)
	{
		if(Debug.isDebugBuild) Debug.Log("QuestMapItemBeginDrag");
		// Width in screen pixels of one world unit, scaled to the canvas reference width. For
		// example, 50 pixels on a 960-pixel screen with a 1920 reference gives 100, so the drag
		// image matches one grid cell.
		Vector3 result = (Camera.main.WorldToScreenPoint(new Vector3(1, 0, 0)) - Camera.main.WorldToScreenPoint(new Vector3(0,0,0)))*DOJOEdytorView.UserInterface.CanvasScaler.referenceResolution.x / (float)Screen.width;
		SetValue("PanelItemDragWidth", Mathf.Abs(result.x));
		SetValue("PanelItemDragHeight", Mathf.Abs(result.x));
	 	SetValue("PanelItemDragImage", (view.Item.Value as UIQuestMapItemGroup).SelectedUIQuestMapItem.Sprite);
	 	// Clears the event triggers on the list's ScrollRect before dragging starts.
	 	UIQuestObjectsList.GetComponentInChildren<ScrollRect>().GetComponent<EventTrigger>().triggers.Clear();
		PanelItemDrag.Transform.position = Input.mousePosition;
		DOJOEdytorView.DragedUIQuestMapItemGroup = view.Item.Value as UIQuestMapItemGroup;
		// Highlights placements for the element built from the group's selected item with North, 2
		// and 1, the same values QuestMapItemDrag writes into the direction, length and
		// track-count selections.
		DOJOEdytorView.ColorPosibleItemPlacement(EnvironmentReader.SelectQuestMapElement(DOJOEdytorView.DragedUIQuestMapItemGroup.SelectedUIQuestMapItem, Direction.North, 2, 1), true, true);
	}
	
	/// <summary>
	/// Same as QuestMapItemBeginDrag, but for a row in the children popup. Disabled rows clear the
	/// dragged group and stop here, so the end handler then neither drops nor marks anything on the
	/// grid.
	/// </summary>
	public void QuestMapItemChildBeginDrag(object sender, View view)
	{
		if(((view as ListItem).IsDisabled))
		{
			DOJOEdytorView.DragedUIQuestMapItemGroup = null;
			return;
		}

		HideChildsPanel();
		if(Debug.isDebugBuild) Debug.Log("QuestMapItemChildBeginDrag");
		Vector3 result = (Camera.main.WorldToScreenPoint(new Vector3(1, 0, 0)) - Camera.main.WorldToScreenPoint(new Vector3(0,0,0)))*DOJOEdytorView.UserInterface.CanvasScaler.referenceResolution.x / (float)Screen.width;
		SetValue("PanelItemDragWidth", Mathf.Abs(result.x));
		SetValue("PanelItemDragHeight", Mathf.Abs(result.x));
	 	SetValue("PanelItemDragImage", (view.Item.Value as UIQuestMapItem).Sprite);
	 	UIQuestObjectsList.GetComponentInChildren<ScrollRect>().GetComponent<EventTrigger>().triggers.Clear();
		PanelItemDrag.Transform.position = Input.mousePosition;
		// The owning group is the first one whose children contain this item. The highlight below
		// uses that group's selected item, not the dragged child itself.
		DOJOEdytorView.DragedUIQuestMapItemGroup = QuestMapItemObjects.Where(x => x.ChildrenUIQuestMapItems.Contains(view.Item.Value as UIQuestMapItem)).FirstOrDefault();
		DOJOEdytorView.ColorPosibleItemPlacement(EnvironmentReader.SelectQuestMapElement(DOJOEdytorView.DragedUIQuestMapItemGroup.SelectedUIQuestMapItem, Direction.North, 2, 1), true, true);
	}

	public void QuestMapItemDrag(object sender, View view)
	{
		if(Debug.isDebugBuild) Debug.Log("QuestMapItemDrag");
		UIQuestObjectsList.GetComponentInChildren<ScrollRect>().GetComponent<EventTrigger>().triggers.Clear();
		DOJOEdytorView.SelectedQuestObjectDirection.Direction = Direction.North;
		DOJOEdytorView.SelectedQuestElementLength.Len = 2;
		DOJOEdytorView.SelectedQuestObjectTrackCount.Len = 1;

		// Converts the panel width from canvas pixels to screen pixels. With 260, a 960-pixel
		// screen and a 1920 reference, the panel starts at 830, so the image follows the mouse
		// only when the mouse is left of x 830.
		if(Input.mousePosition.x < Screen.width - RightPanelWidth.Pixels*Screen.width/DOJOEdytorView.UserInterface.CanvasScaler.referenceResolution.x)
		{
			UIQuestObjectsList.CanScrollVertically.Value = false;
			PanelItemDrag.Transform.position = Input.mousePosition;
		}
		else
		{
			UIQuestObjectsList.CanScrollVertically.Value = true;
			// Over the panel, list scrolling comes back and the image is parked at half the
			// reference width plus 200.
			PanelItemDrag.Position.Value = new Vector3(DOJOEdytorView.UserInterface.CanvasScaler.referenceResolution.x/2 + 200, PanelItemDrag.Position.Value.y, PanelItemDrag.Position.Value.z);
		}
	}

	/// <summary>
	/// Reads the grid cell under the mouse and chooses between three outcomes: outside the grid, a
	/// conveyor or track, or any other dragged item.
	/// </summary>
	public void QuestMapItemEndDrag(object sender, View view)
	{
		if(Debug.isDebugBuild) Debug.Log("QuestMapItemEndDrag");
		DOJOEdytorView.BigObjectPlacementPosition = EditHelper.GetGridPosition();
	  	
	  	// Outside the grid nothing is placed. The mode goes back to Place if a group is still
	  	// selected, otherwise to Normal, and the level is reported as modified with both flags
	  	// false.
	  	if(DOJOEdytorView.BigObjectPlacementPosition.x > DOJOEdytorView.CurrentGridSize.x - 1 || DOJOEdytorView.BigObjectPlacementPosition.y > DOJOEdytorView.CurrentGridSize.y - 1 || DOJOEdytorView.BigObjectPlacementPosition.x < 0 || DOJOEdytorView.BigObjectPlacementPosition.y < 0)
	  	{
	  		if(Debug.isDebugBuild) Debug.Log("DRAG OUTSIDE GRID");
	  		if(DOJOEdytorView.SelectedUIQuestMapItemGroup == null)
			{
				DOJOEdytorView.EditorMode = EditorMode.Normal;
			}
			else
			{
				DOJOEdytorView.EditorMode = EditorMode.Place;
			}
	  		DOJOEdytorView.OnLevelModified.Invoke(false, false);
	  	}
	  	else if(DOJOEdytorView.DragedUIQuestMapItemGroup != null && (DOJOEdytorView.DragedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestModel.QuestMapConveyor) || DOJOEdytorView.DragedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestModel.QuestMapTrack)))
		{
			DOJOEdytorView.ColorCrossPosibleItemPlacement();

	  	 	try
	 	 	{
	 			if(DOJOEdytorView.gridCheck[EditHelper.GetGridPosition().x, EditHelper.GetGridPosition().y])
				{
					DOJOEdytorView.EditorMode = EditorMode.PanelDrag;
					DOJOEdytorView.SelectionContainerSpriteRenderer.enabled = true;
					DOJOEdytorView.CancelButtonVisible.Value = true;
					DOJOEdytorView.SelectionContainerSpriteRenderer.size = new Vector2(1, 1);
					DOJOEdytorView.SelectionContainerSpriteRenderer.transform.localPosition = new Vector3(DOJOEdytorView.BigObjectPlacementPosition.x, DOJOEdytorView.BigObjectPlacementPosition.y, 1f);
					DOJOEdytorView.ClickContainerSpriteRenderer.enabled = true;
					DOJOEdytorView.ClickContainerSpriteRenderer.transform.localPosition = new Vector3(DOJOEdytorView.BigObjectPlacementPosition.x, DOJOEdytorView.BigObjectPlacementPosition.y, 1f);
				}
				else
				{
					DOJOEdytorView.ClearColorPosibleItemPlacement();
				}
				
	    	}
	   		catch
	    	{
	   			Debug.Log("Check placement out of range of grid");
	   			DOJOEdytorView.ClearColorPosibleItemPlacement();
	    	}
		}
		else if(DOJOEdytorView.DragedUIQuestMapItemGroup != null)
	  	{
			DOJOEdytorView.EditorMode = EditorMode.Place;
			if(DOJOEdytorView.DragedUIQuestMapItemGroup != null && DOJOEdytorView.EditorMode == EditorMode.Place)
			{
				// The mouse is turned into a world point 10 units in front of the camera, and the
				// item is dropped there.
				Vector3 position = Input.mousePosition;
				position.z = 10.0f;
				position = Camera.main.ScreenToWorldPoint(position);
				DOJOEdytorView.DropItem(position);
			}
			DOJOEdytorView.ColorPosibleItemPlacement(null, true, true);
			if(DOJOEdytorView.SelectedUIQuestMapItemGroup == null)
			{
				DOJOEdytorView.EditorMode = EditorMode.Normal;
			}
	  	}


		// Every outcome ends by turning list scrolling back on and parking the drag image.
		UIQuestObjectsList.CanScrollVertically.Value = true;
		PanelItemDrag.Position.Value = new Vector3(DOJOEdytorView.UserInterface.CanvasScaler.referenceResolution.x/2 + 200, PanelItemDrag.Position.Value.y, PanelItemDrag.Position.Value.z);	  	
	}
	
	/// <summary>
	/// The group whose popup is open, or null when the popup is closed.
	/// </summary>
	public SydaVikEditor.UIQuestMapItemGroup ChildsPanelUIQuestMapItemGroup;
	/// <summary>
	/// The group button the popup covers. It stays hidden while the popup is open, and
	/// HideChildsPanel shows it again.
	/// </summary>
	public Button ChildsElementsViewButton;

	/// <summary>
	/// Only one group's flag is true at a time: the previous group is cleared first. ItemModified
	/// tells the bound list that the visible flag changed.
	/// </summary>
	public void ShowObjectsChildsPanel(object sender, Button uiElement)
	{
		if(ChildsPanelUIQuestMapItemGroup != null)
		{
			ChildsPanelUIQuestMapItemGroup.ChildsPanelVisible.Value = false;
			QuestMapItemObjects.ItemModified(ChildsPanelUIQuestMapItemGroup, "ChildsPanelVisible");
		}

        ChildsPanelUIQuestMapItemGroup = uiElement.Item.Value as UIQuestMapItemGroup; 
        ChildsPanelUIQuestMapItemGroup.ChildsPanelVisible.Value = true;
        QuestMapItemObjects.ItemModified(ChildsPanelUIQuestMapItemGroup, "ChildsPanelVisible");
		
		VerticalNormalizedPosition = UIQuestObjectsList.VerticalNormalizedPosition.Value;
        // The shared child list is refilled from this group, which is the list the popup displays.
        ChildrenUIQuestMapItems.Clear();
        ChildrenUIQuestMapItems.AddRange((uiElement.Item.Value as SydaVikEditor.UIQuestMapItemGroup).ChildrenUIQuestMapItems);

    	// Records the screen height of the list row showing this group, so the popup can line up
    	// with it.
    	float positionY = UIQuestObjectsList.GetActiveListItems().Where(x => x.Item.Value == uiElement.Item.Value).FirstOrDefault().GetComponent<RectTransform>().position.y;
		
		// Preselects the first enabled child with the same type and slot as the group's current
		// item. It skips the call when that child is already selected.
		UIQuestMapItem selectedItem = (uiElement.Item.Value as UIQuestMapItemGroup).ChildrenUIQuestMapItems.Where(x => x.IsDisabled == false && x.Type == (uiElement.Item.Value as UIQuestMapItemGroup).SelectedUIQuestMapItem.Type && x.Slot.Value == (uiElement.Item.Value as UIQuestMapItemGroup).SelectedUIQuestMapItem.Slot.Value).FirstOrDefault();
		if(selectedItem != null && UIChildrenQuestMapItemsList.SelectedItem.Value != selectedItem)
		{
			UIChildrenQuestMapItemsList.SelectItem(selectedItem);
		}
		UIChildrenQuestMapItemsList.LayoutChanged();

		// Hides the clicked button. If another button was hidden before, that one is shown again
		// first.
		if(ChildsElementsViewButton == null)
        {
        	ChildsElementsViewButton = uiElement;
				// This popup Button should NOT be visible because the items are oveered.
        	ChildsElementsViewButton.IsVisible.Value = false;
        }
        else
        {
        	ChildsElementsViewButton.IsVisible.Value = true;
        	ChildsElementsViewButton = uiElement;
        	ChildsElementsViewButton.IsVisible.Value = false;
        }
        StartCoroutine(ActivateChildrenPanel(positionY));
	}
	
	/// <summary>
	/// After 0.2 seconds the saved scroll position is restored, the popup moves to the row's height
	/// and is shown, and the position is restored again after showing it.
	/// </summary>
	IEnumerator ActivateChildrenPanel(float positionY)
	{
		yield return new WaitForSeconds(0.2f);
		UIQuestObjectsList.VerticalNormalizedPosition.Value = VerticalNormalizedPosition;
		
		ChildsElementsView.GetComponent<RectTransform>().position = new Vector3(ChildsElementsView.GetComponent<RectTransform>().position.x, positionY, ChildsElementsView.GetComponent<RectTransform>().position.z);
		ChildsElementsView.IsVisible.Value = true;
		UIQuestObjectsList.VerticalNormalizedPosition.Value = VerticalNormalizedPosition;
	}

	/// <summary>
	/// Does nothing to the group or button when none is recorded, so the many handlers that call it
	/// can do so whether or not the popup is open.
	/// </summary>
	public void HideChildsPanel()
	{
		if(ChildsPanelUIQuestMapItemGroup != null)
		{
			ChildsPanelUIQuestMapItemGroup.ChildsPanelVisible.Value = false;
			QuestMapItemObjects.ItemModified(ChildsPanelUIQuestMapItemGroup, "ChildsPanelVisible");
			ChildsPanelUIQuestMapItemGroup = null;
		}
		ChildsElementsView.IsVisible.Value = false;

		if(ChildsElementsViewButton != null)
		{
			ChildsElementsViewButton.IsVisible.Value = true;
			ChildsElementsViewButton = null;
		}
	}

	/// <summary>
	/// Finds the group that owns the chosen child and makes it the group's selected item. It then
	/// notifies the list, syncs the main list's selection to that group, closes the popup and
	/// refreshes the placement highlight.
	/// </summary>
	public void GroupChildSelected(ItemSelectionActionData data)
	{
		DOJOEdytorView.SelectedUIQuestMapItemGroup = QuestMapItemObjects.Where(x => x.ChildrenUIQuestMapItems.Contains(data.Item as UIQuestMapItem)).FirstOrDefault();
		DOJOEdytorView.SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem = data.Item as UIQuestMapItem;
		QuestMapItemObjects.ItemModified(DOJOEdytorView.SelectedUIQuestMapItemGroup, "SelectedUIQuestMapItem");
		if(UIQuestObjectsList.SelectedItem.Value != DOJOEdytorView.SelectedUIQuestMapItemGroup)
		{
			UIQuestObjectsList.SelectItem(DOJOEdytorView.SelectedUIQuestMapItemGroup);
		}
		DOJOEdytorView.SelectedUIQuestMapItemGroup = DOJOEdytorView.SelectedUIQuestMapItemGroup;

		DOJOEdytorView.DOJOQuestElementsView.HideChildsPanel();
		DOJOEdytorView.ColorPosibleItemPlacement(null, true, true);
	}
}
