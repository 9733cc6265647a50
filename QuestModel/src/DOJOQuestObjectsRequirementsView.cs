/*
 * Shows, for each object kind the editor offers as requireable or completable, how many such
 * objects the current quest holds and how many its one-star rating requires, and lets the user
 * change the required number. Once the parent editor view reports it is initialized, rows are
 * built from the editor's item groups and the quest's existing object completion requirements. The
 * view then listens to the quest's requirement added, removed and changed events to keep each row
 * in step. Panel and list widths follow the number of rows with a positive count, and hovering the
 * side buttons scrolls the list each frame.
 */
using System.Linq;
using SydaVikEditor;
using QuestModel;
using MarkLight;
using MarkLight.Views.UI;


public class DOJOQuestObjectsRequirementsView : ViewSingleton<DOJOQuestObjectsRequirementsView>
{

    protected DOJOEdytorView DOJOEdytorView;

    public List UIDOJOObjectsRequirementsList;

    public ElementSize ItemWidth = new ElementSize()
    {
        Fill = true,
        Unit = ElementSizeUnit.Pixels,
        Value = 140
    };

    public ElementSize PanelWidth = new ElementSize()
    {
        Fill = true,
        Unit = ElementSizeUnit.Pixels,
        Value = 140
    };

    public ElementSize RequirementsPanelWidth = new ElementSize()
    {
        Fill = true,
        Unit = ElementSizeUnit.Pixels,
        Value = 400
    };

    public ElementSize RequirementsListWidth = new ElementSize()
    {
        Fill = true,
        Unit = ElementSizeUnit.Pixels,
        Value = 140
    };

    /// <summary>
    /// Caps how many enabled rows count toward the panel and list widths. Beyond this number the
    /// widths stop growing.
    /// </summary>
    public int NumberOfItemsVisible = 8;

    /// <summary>
    /// True while at least one row has a positive Count. It is recomputed by OnMainViewInitialized,
    /// RequirementRemoved and UpdatePanelSize.
    /// </summary>
    public _bool RequirementsPanelActive = new _bool()
    {
        Value = false
    };

    public ObservableList<UIQuestRequirement> ObjectsRequirementsItems = new ObservableList<UIQuestRequirement>();

    public Button PanelButtonUp;
    public Button PanelButtonDown;
    public Button PanelButtonLeft;
    public Button PanelButtonRight;

    public Region ObjectsRequirementsPanel;

    /// <summary>
    /// One row of the list: an object kind given as a type plus a slot, stored both as a string and
    /// as the enum from EnvironmentReader, with its sprite, how many such objects the quest holds
    /// and how many the one-star requirement asks for.
    /// </summary>
    public class UIQuestRequirement
    {
        public UnityEngine.Sprite Sprite;

        public System.Type RequirementType;
        public string Slot;
        public System.Enum EnumSlot;

        public _int Count = new _int()
        {
            Value = 0,
            DirectValue = 0
        };
        public _int Required = new _int()
        {
            Value = 0,
            DirectValue = 0
        };
        /// <summary>
        /// A row with no objects of its kind counts as disabled and is left out of every width and
        /// visibility count.
        /// </summary>
        public bool IsDisabled
        {
            get{ 
                return Count.Value <= 0;
            }
        }

        public _bool IsSelected = new _bool()
        {
            DirectValue = false,
            Value = false,
        };

        public UIQuestRequirement()
        {
            this.Count = new _int()
            {
                Value = 0,
                DirectValue = 0
            };
            this.Required = new _int()
            {
                Value = 0,
                DirectValue = 0
            };

        }
        /// <summary>
        /// Pushes this row's Required value into the quest's one-star object completion requirement
        /// for the same type and slot. A new requirement is added when none exists. Otherwise the
        /// existing one is updated only when Required does not exceed Count, so a value above the
        /// number of placed objects is not applied.
        /// </summary>
        public void Required_ValueSet(object sender, System.EventArgs e)
        {
            QuestRequirementObjectCompletion qror = LoadingSceneManager.currentQuest.GetRequirements().FindObjectCompletionRequirement(QuestRequirements.Rate.OneStar, new QuestModel.QuestMapObjectType(this.RequirementType, this.EnumSlot));
            if (qror == null)
            {
                LoadingSceneManager.currentQuest.GetRequirements().AddRequirement(QuestRequirements.Rate.OneStar, new QuestRequirementObjectCompletion(LoadingSceneManager.currentQuest, new QuestMapObjectType(this.RequirementType, this.EnumSlot), Required.Value));
            }
            else
            {
                // Any exception from SetRequired is caught and discarded, and the row keeps the
                // value that was entered.
                try
                {
                    if (Required.Value <= Count.Value)
                        qror.SetRequired(Required.Value);
                }catch{
                }
            }
        }

        public void Count_ValueSet(object sender, System.EventArgs e)
        {
        }

    }


    /// <summary>
    /// Pass-through to the parent editor's data. Without a parent, each read returns a new empty
    /// list that is not shared with anything.
    /// </summary>
    public MarkLight.ObservableList<UIQuestMapItemGroup> QuestMapItemObjects 
    { 
        get
        {
            if(DOJOEdytorView != null)
                return DOJOEdytorView.QuestMapItemObjects;
            return new MarkLight.ObservableList<UIQuestMapItemGroup>();
        }
    }
    public MarkLight.ObservableList<UIQuestMapItem> ChildrenUIQuestMapItems 
    { 
        get
        {
            if(DOJOEdytorView != null)
                return DOJOEdytorView.ChildrenUIQuestMapItems;
            return new MarkLight.ObservableList<UIQuestMapItem>();
        }
    }

    /// <summary>
    /// Falls back to a 200-pixel width when no parent editor is set. CameraBackgroundColor below
    /// falls back to white in the same way.
    /// </summary>
    public ElementSize RightPanelWidth
    { 
        get
        {
            if(DOJOEdytorView != null)
                return DOJOEdytorView.RightPanelWidth;
            return new ElementSize()
            {
                Unit = ElementSizeUnit.Pixels,
                Value = 200
            };
        }
    }

    public _Color CameraBackgroundColor
    { 
        get
        {
            if(DOJOEdytorView != null)
                return DOJOEdytorView.CameraBackgroundColor;
            return new _Color()
            {
                Value = UnityEngine.Color.white
            };
        }
    }

    #region View inherited methods



    /// <summary>
    /// Initializes a newly created view.
    /// </summary>
    public override void Initialize() 
    {
        
        // The parent must be a DOJOEdytorView, because the calls below use the cast result without
        // a null check.
        DOJOEdytorView = Parent as DOJOEdytorView;

        // Removing before adding keeps a repeated Initialize from registering the same handler
        // twice.
        DOJOEdytorView.OnLevelModified.RemoveListener(this.OnLevelModifiedRequirementsReload);
        DOJOEdytorView.OnLevelModified.AddListener(this.OnLevelModifiedRequirementsReload);

        DOJOEdytorView.OnViewInitialized.RemoveListener(this.OnMainViewInitialized);
        DOJOEdytorView.OnViewInitialized.AddListener(this.OnMainViewInitialized);
    }

    /// <summary>
    /// Rebuilds every row from scratch once the editor is ready.
    /// </summary>
    void OnMainViewInitialized()
    {
        this.ObjectsRequirementsItems.Clear();
        // Keeps only groups whose selected item type implements RequireableQuestMapObject or
        // CompletableQuestMapObject. It then makes one row for each child item of each such group.
        DOJOEdytorView.QuestMapItemObjects.Where(x=> x.SelectedUIQuestMapItem != null 
                                                && (
                                                    x.SelectedUIQuestMapItem.Type.GetInterfaces().ToList().Contains(typeof(RequireableQuestMapObject))
                                                    || x.SelectedUIQuestMapItem.Type.GetInterfaces().ToList().Contains(typeof(CompletableQuestMapObject))))
                .ToList()
                .ForEach(x =>
            {
                x.ChildrenUIQuestMapItems.ForEach(z =>
                {
                    UIQuestRequirement qr = new UIQuestRequirement()
                    {
                        Sprite = z.Sprite,
                        Count = new _int()
                        {
                            Value = 0,
                            DirectValue = 0
                        },
                        Required = new _int()
                        {
                            Value = 0,
                            DirectValue = 0
                        },
                        RequirementType = z.Type, 
                        Slot = (string)z.Slot, 
                        EnumSlot = EnvironmentReader.GetSlotType(z.Type, (string)z.Slot)
                    };

                    qr.Required.ValueSet += qr.Required_ValueSet;

                    qr.Count.ValueSet += qr.Count_ValueSet;

                    // The row takes its starting Count and Required from an existing one-star
                    // requirement for the same type and slot. Without one, both stay 0 and the row
                    // starts disabled.
                    QuestModel.QuestMapObjectType t = new QuestModel.QuestMapObjectType(z.Type, EnvironmentReader.GetSlotType(z.Type, (string)z.Slot));

                     QuestRequirementObjectCompletion qro = LoadingSceneManager.currentQuest.GetRequirements().FindObjectCompletionRequirement(QuestRequirements.Rate.OneStar, t);
                      if(qro != null)
                      {
                          qr.Count.DirectValue = qro.CountAll(); //it's for showing in textmesh
                          qr.Count.Value = qro.CountAll();

                          qr.Required.DirectValue = qro.GetRequired();//it's for showing in textmesh
                          qr.Required.Value = qro.GetRequired();
                      }
                    this.ObjectsRequirementsItems.Add(qr);
                });
            });

        float CurrentPanelWidth = 0;
        // Width is one item width per enabled row plus 100, clamped between one item width and
        // NumberOfItemsVisible items plus 100. With 140-pixel items and 8 visible: 3 enabled rows
        // give 520, 10 rows give 1500 clamped to 1220, and no rows give 100 raised to 140.
        CurrentPanelWidth = UnityEngine.Mathf.Clamp((this.ItemWidth.Pixels * this.ObjectsRequirementsItems.Where(x=>!x.IsDisabled).Count()) + (100), ItemWidth.Pixels , (this.ItemWidth.Pixels * this.NumberOfItemsVisible) + (100));
        
        this.RequirementsPanelActive.Value = this.ObjectsRequirementsItems.Where(x=>!x.IsDisabled).Count() > 0;

        this.SetValue("PanelWidth", new ElementSize(CurrentPanelWidth));

        // Same remove-then-add pattern, so reinitializing does not double the quest event
        // handlers.
        LoadingSceneManager.currentQuest.GetRequirements().onRequirementAdded.RemoveListener(this.RequirementAdded);
        LoadingSceneManager.currentQuest.GetRequirements().onRequirementAdded.AddListener(this.RequirementAdded);

        LoadingSceneManager.currentQuest.GetRequirements().onRequirementRemoved.RemoveListener(this.RequirementRemoved);
        LoadingSceneManager.currentQuest.GetRequirements().onRequirementRemoved.AddListener(this.RequirementRemoved);

        LoadingSceneManager.currentQuest.GetRequirements().onRequirementChanged.RemoveListener(this.RequirementChanged);
        LoadingSceneManager.currentQuest.GetRequirements().onRequirementChanged.AddListener(this.RequirementChanged);

        this.UpdatePanelSize();
    }

    /// <summary>
    /// Finds the row whose type matches the requirement's object class and whose slot string equals
    /// the object slot's ToString. It then raises both Count and Required by one.
    /// </summary>
    public void RequirementAdded(QuestRequirement qr)
    {
        UIQuestRequirement item = null;
        if( qr is QuestRequirementObjectCompletion)
        {
           item = this.ObjectsRequirementsItems.Where(x=>x.RequirementType == (qr as QuestRequirementObjectCompletion).GetObjectType().objectClass
                                                        && x.Slot == (qr as QuestRequirementObjectCompletion).GetObjectType().objectSlot.ToString()).FirstOrDefault();
        }
        
        if(item != null)
        {
            item.Count.Value ++;
            item.Required.Value ++;

            // IsDisabled is computed from Count, so it is announced separately for bindings to
            // refresh it.
            this.ObjectsRequirementsItems.ItemModified(item, "Count");
            this.ObjectsRequirementsItems.ItemModified(item, "Required");
            this.ObjectsRequirementsItems.ItemModified(item, "IsDisabled");

            UpdatePanelSize();
        }
    }

    /// <summary>
    /// Mirror of RequirementAdded: Count drops by one, while Required drops only when above zero,
    /// so it never goes negative.
    /// </summary>
    public void RequirementRemoved(QuestRequirement qr)
    {
         UIQuestRequirement item = null;
        if( qr is QuestRequirementObjectCompletion)
        {
           item = this.ObjectsRequirementsItems.Where(x=>x.RequirementType == (qr as QuestRequirementObjectCompletion).GetObjectType().objectClass
                                                        && x.Slot == (qr as QuestRequirementObjectCompletion).GetObjectType().objectSlot.ToString()).FirstOrDefault();
        }
        
        if(item != null)
        {
            item.Count.Value --;
            if (item.Required.Value > 0)
                item.Required.Value --;

            this.ObjectsRequirementsItems.ItemModified(item, "Count");
            this.ObjectsRequirementsItems.ItemModified(item, "Required");
            this.ObjectsRequirementsItems.ItemModified(item, "IsDisabled");

            this.RequirementsPanelActive.Value = this.ObjectsRequirementsItems.Where(x=>!x.IsDisabled).Count() > 0;
            UpdatePanelSize();
        }
    }

    /// <summary>
    /// Copies GetRequired and CountAll from the changed requirement into the matching row,
    /// assigning only values that differ.
    /// </summary>
    public void RequirementChanged(QuestRequirement qr)
    {
        UIQuestRequirement item = null;
        if( qr is QuestRequirementObjectCompletion)
        {
            item = this.ObjectsRequirementsItems.Where(x=>x.RequirementType == (qr as QuestRequirementObjectCompletion).GetObjectType().objectClass
                                                        && x.Slot == (qr as QuestRequirementObjectCompletion).GetObjectType().objectSlot.ToString()).FirstOrDefault();
        }
        
        if(item != null)
        {
            if( item.Required.Value != (qr as QuestRequirementObjectCompletion).GetRequired())
               item.Required.Value = (qr as QuestRequirementObjectCompletion).GetRequired();

            if( item.Count.Value != (qr as QuestRequirementObjectCompletion).CountAll())
               item.Count.Value = (qr as QuestRequirementObjectCompletion).CountAll();

            this.ObjectsRequirementsItems.ItemModified(item, "Count");
            this.ObjectsRequirementsItems.ItemModified(item, "Required");
            this.ObjectsRequirementsItems.ItemModified(item, "IsDisabled");

            UpdatePanelSize();
        }
    }

    /// <summary>
    /// Resizes from the number of enabled rows, capped at NumberOfItemsVisible. With 140-pixel
    /// items, 3 rows give a panel of (3+1)*140+240 = 800 and a list of 420. Ten rows are capped to
    /// 8 and give 1500 and 1120.
    /// </summary>
    private void UpdatePanelSize()
    {
        int panelSize = this.ObjectsRequirementsItems.Where(x=>!x.IsDisabled).Count();
        this.RequirementsPanelActive.Value = panelSize > 0;
        panelSize = UnityEngine.Mathf.Clamp(panelSize, 0, NumberOfItemsVisible);

        this.SetValue("RequirementsPanelWidth", new ElementSize()
            {
                Fill = true,
                Unit = ElementSizeUnit.Pixels,
                Value = ((panelSize + 1) * this.ItemWidth.Pixels) + 240
            });

        this.SetValue("RequirementsListWidth", new ElementSize()
            {
                Fill = true,
                Unit = ElementSizeUnit.Pixels,
                Value = panelSize * this.ItemWidth.Pixels
            });
            
        // Both layouts are refreshed after the widths are set, so the new sizes take effect.
        this.UIDOJOObjectsRequirementsList.LayoutChanged();
        this.ObjectsRequirementsPanel.LayoutChanged();

    }

    private void OnLevelModifiedRequirementsReload(bool modified, bool regenerate)
    {
        
    }

    #region Buttons

    /// <summary>
    /// Hovering a scroll button hides the elements view's child panel and sets that button's flag.
    /// It also clears the opposite flag on the same axis, so Update never scrolls both ways at
    /// once.
    /// </summary>
    public void PanelButtonMouseEnter(object sender, View uielement)
    {
        this.DOJOEdytorView.DOJOQuestElementsView.HideChildsPanel();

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
    /// Leaving any button clears both flags of its axis, which stops the scrolling in Update.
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

    /// <summary>
    /// Hover flags written by the mouse handlers and read every frame by Update.
    /// </summary>
    private bool OverPanelButtonLeft = false;
    private bool OverPanelButtonRight = false;
    private bool OverPanelButtonDown = false;
    private bool OverPanelButtonUp = false;

#endregion


    #endregion

#region Handle Actions

    /// <summary>
    /// Marks the row selected and maps its position onto the scrollbar. For example, index 2 of 5
    /// rows gives 2 * (1/5) = 0.4.
    /// </summary>
    public void RequirementSelected(ItemSelectionActionData data)
    {
        (data.Item as UIQuestRequirement).IsSelected.Value = true;

        this.ObjectsRequirementsItems.ItemModified(data.Item as UIQuestRequirement, "IsSelected");

        if(UnityEngine.Debug.isDebugBuild)
            UnityEngine.Debug.Log("INDEX " + this.ObjectsRequirementsItems.IndexOf(data.Item as UIQuestRequirement) + " COUNT " + this.ObjectsRequirementsItems.Count);

        this.UIDOJOObjectsRequirementsList.HorizontalScrollbarValue.Value = this.ObjectsRequirementsItems.IndexOf(data.Item as UIQuestRequirement) * (1.0f/this.ObjectsRequirementsItems.Count);
        
    }

    public void RequirementDeselected(ItemSelectionActionData data)
    {
        (data.Item as UIQuestRequirement).IsSelected.Value = false;
        this.ObjectsRequirementsItems.ItemModified(data.Item as UIQuestRequirement, "IsSelected");
    }

    /// <summary>
    /// Raises the row's Required by one but never above its Count. At Count 3 and Required 3, it
    /// stays 3.
    /// </summary>
    public void IncreaseSelected(object sender, View button)
    {
        if(UnityEngine.Debug.isDebugBuild)
            UnityEngine.Debug.Log("IncreaseSelected");
        (button.Item.Value as UIQuestRequirement).Required.Value = UnityEngine.Mathf.Clamp((button.Item.Value as UIQuestRequirement).Required.Value + 1, 0, (button.Item.Value as UIQuestRequirement).Count.Value);
        this.ObjectsRequirementsItems.ItemModified(button.Item.Value as UIQuestRequirement, "Required");
    }

    /// <summary>
    /// Lowers the row's Required by one, held in the range 0 to Count, so at 0 it stays 0.
    /// </summary>
    public void DecreaseSelected(object sender, View button)
    {
        if(UnityEngine.Debug.isDebugBuild)
            UnityEngine.Debug.Log("DecreaseSelected");
        (button.Item.Value as UIQuestRequirement).Required.Value = UnityEngine.Mathf.Clamp((button.Item.Value as UIQuestRequirement).Required.Value - 1, 0, (button.Item.Value as UIQuestRequirement).Count.Value);
        this.ObjectsRequirementsItems.ItemModified(button.Item.Value as UIQuestRequirement, "Required");
    }

    public void RequirementsMouseExit(object sender, View view)
    {
        // Acts only when the list has a selected value. ClearRequirementsSelection adds the check
        // that the value is a requirement row.
        if (this.UIDOJOObjectsRequirementsList.SelectedItem != null && this.UIDOJOObjectsRequirementsList.SelectedItem.Value != null)
        {
            this.UIDOJOObjectsRequirementsList.SelectItem(this.UIDOJOObjectsRequirementsList.SelectedItem.Value);
        }
    }

    public void ClearRequirementsSelection()
    {
        if (this.UIDOJOObjectsRequirementsList.SelectedItem != null 
            && this.UIDOJOObjectsRequirementsList.SelectedItem.Value != null
            && this.UIDOJOObjectsRequirementsList.SelectedItem.Value is UIQuestRequirement)
        {
            this.UIDOJOObjectsRequirementsList.SelectItem(this.UIDOJOObjectsRequirementsList.SelectedItem.Value);
        }
    }


#endregion

    #region Update Loop

    /// <summary>
    /// While a horizontal button is hovered, moves the scrollbar by 0.025 per frame. The bound is
    /// tested before the step, so the value can end one step past 0 or 1.
    /// </summary>
    private void Update() 
    {
        if(OverPanelButtonRight == true && UIDOJOObjectsRequirementsList.HorizontalScrollbarValue.Value <= 1)
        {
            UIDOJOObjectsRequirementsList.HorizontalScrollbarValue.Value +=  0.025f;
        }
        if(OverPanelButtonLeft == true && UIDOJOObjectsRequirementsList.HorizontalScrollbarValue.Value >= 0)
        {
            UIDOJOObjectsRequirementsList.HorizontalScrollbarValue.Value -=  0.025f;
        }  
    }

    #endregion


    #region Destroy

    /// <summary>
    /// Clears all runtime listeners on the editor's two events, not only the ones this view added.
    /// </summary>
    void OnDestroy()
    {
        DOJOEdytorView.OnLevelModified.RemoveAllListeners();
        DOJOEdytorView.OnViewInitialized.RemoveAllListeners();
    }

    #endregion
}
