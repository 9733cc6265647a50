/*
 * Edits a quest's star requirements from the editor: a three-star limit on solution code lines and
 * two-star counts per solution block type. Initialize captures the parent editor view and hooks
 * OnMainViewInitialized, which must run before any button or slider handler. That method reads the
 * current quest's requirements, sets up the line counter and its buttons, adds a zero-count block
 * requirement for each missing block type, and builds one list row per type. After that, button
 * and slider handlers update both the bound UI values and the quest's requirement objects.
 * RequirementsChanged then tells the parent view whether any requirement is in effect.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using MarkLight.Views.UI;
using QuestModel;
using SydaVikEditor;
using MarkLight;
using System;

public class DOJOBlocksRequirementsView : ViewSingleton<DOJOBlocksRequirementsView>
{
    /// <summary>
    /// Set from Parent in Initialize; every other method dereferences it, so Initialize has to run
    /// first.
    /// </summary>
    protected DOJOEdytorView DOJOEdytorView;

    public MarkLight.Views.UI.Panel RequirementPanel;
    public MarkLight.Views.UI.List QuestMapRequirementsList;

    /// <summary>
    /// Holds the quest's first three-star requirement when it is a length requirement, and null
    /// otherwise; the handlers look the requirement up again instead of reading this field.
    /// </summary>
    public QuestRequirementSolutionLength QuestRequirementSolutionLength;

    public MarkLight.Views.UI.Slider RequirementSlider;
    /// <summary>
    /// Bounds for the line limit, also applied to the slider range; IncreaseBlockRequirement reuses
    /// the maximum as its cap for block counts.
    /// </summary>
    public const int MINIMUM_NUMBER_OF_LINES = 3;
    public const int MAXIMUM_NUMBER_OF_LINES = 50;
    /// <summary>
    /// One entry per SolutionBlockType in enum order, so each entry's index equals its list
    /// position.
    /// </summary>
    public ObservableList<UIQuestMapBlockRequirement> QuestMapRequirements = new ObservableList<UIQuestMapBlockRequirement>();
    /// <summary>
    /// The currently selected row, moved by NextRequirement and PreviousRequirement.
    /// </summary>
    public UIQuestMapBlockRequirement QuestMapRequirement = new UIQuestMapBlockRequirement();

    /// <summary>
    /// Filled in OnMainViewInitialized from the quest's two-star requirements, each cast with as to
    /// a used-blocks requirement.
    /// </summary>
    public List<QuestRequirementSolutionUsedBlocks> TwoStarsRequirement = new List<QuestRequirementSolutionUsedBlocks>();

    /// <summary>
    /// Value shown by the line counter; 0 stands for a switched-off limit.
    /// </summary>
    public _int NumberOfLines = new _int()
    {
        Value = 3
    };
    /// <summary>
    /// Whether the line limit is on; once OnMainViewInitialized subscribes, each set runs
    /// NumberOfLinesEnabledChanged, which adds, updates or removes the quest's requirement.
    /// </summary>
    public _bool NumberOfLinesEnabled = new _bool()
    {
        Value = false
    };
    /// <summary>
    /// These two flags are recomputed after each change and are false at either bound or while the
    /// limit is off.
    /// </summary>
    public _bool MinusNumberOfLinesEnabled = new _bool()
    {
        Value = true
    };
    public _bool PlusNumberOfLinesEnabled = new _bool()
    {
        Value = true
    };


    /// <summary>
    /// Bound layout values for the requirements list; nothing in this class changes them after
    /// construction.
    /// </summary>
    public _ElementSize QuestMapRequirementsListHeight = new _ElementSize()
    {
        Value = new ElementSize()
        {
            Value = 1200,
            Unit = ElementSizeUnit.Pixels
        }
    };

    public _ElementMargin QuestMapRequirementsListOffset = new _ElementMargin()
    {
        Value = new ElementMargin()
        {
            Top = 0f,
            Left = 0f,
            Bottom = 0f,
            Right = 0f
        }
    };



    public override void Initialize()
    {
        DOJOEdytorView = Parent as DOJOEdytorView;
        // Removing before adding keeps exactly one subscription even if Initialize runs again.
        DOJOEdytorView.OnLevelModified.RemoveListener(OnLevelModifiedRequirementsReload);
        DOJOEdytorView.OnLevelModified.AddListener(OnLevelModifiedRequirementsReload);



        DOJOEdytorView.OnViewInitialized.RemoveListener(OnMainViewInitialized);
        DOJOEdytorView.OnViewInitialized.AddListener(OnMainViewInitialized);
        QuestMapRequirements.ListChanged += QuestMapRequirements_ListChanged;
    }

    private void RequirementsChanged()
    {
        // Every two-star requirement is cast to a used-blocks requirement, and only those with a
        // positive block count are counted.
        int usedBlocksRequirements = LoadingSceneManager.currentQuest.GetRequirements().GetRequirements(QuestRequirements.Rate.TwoStars).Where(x => ((QuestRequirementSolutionUsedBlocks)x).GetNumberOfRequiredBlocks() > 0).Count();
        // A three-star limit counts only when it is at least 3, so a stored 0 (limit switched off)
        // does not count.
        int codeLineRequirements = LoadingSceneManager.currentQuest.GetRequirements().GetRequirements(QuestRequirements.Rate.ThreeStars).Where(x => ((QuestRequirementSolutionLength)x).GetMaxNumberOfCodeLines() >= MINIMUM_NUMBER_OF_LINES).Count();
        // Example: all block counts at 0 and a limit of 5 give 0 + 1 > 0, so the flag becomes
        // true.
        DOJOEdytorView.RequirementIsNotEmpty.Value = usedBlocksRequirements + codeLineRequirements > 0;
    }


    private void NumberOfLinesEnabledChanged(object sender, EventArgs e)
    {
        // Turning the limit off removes the first three-star requirement, whatever its type.
        if (NumberOfLinesEnabled.Value == false)
        {
            try
            {
                LoadingSceneManager.currentQuest.GetRequirements().RemoveRequirement(QuestRequirements.Rate.ThreeStars, LoadingSceneManager.currentQuest.GetRequirements().GetRequirements(QuestRequirements.Rate.ThreeStars).FirstOrDefault());
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }
        else
        {
            try
            {
                // If no length requirement exists, the counter resets to 3 and a new requirement
                // with 3 lines is added.
                if (LoadingSceneManager.currentQuest.GetRequirements().GetRequirements(QuestRequirements.Rate.ThreeStars).Where(x => x.GetType() == typeof(QuestRequirementSolutionLength)).Count() == 0)
                {
                    NumberOfLines.Value = MINIMUM_NUMBER_OF_LINES;
                    LoadingSceneManager.currentQuest.GetRequirements().AddRequirement(QuestRequirements.Rate.ThreeStars, new QuestRequirementSolutionLength(LoadingSceneManager.currentQuest, MINIMUM_NUMBER_OF_LINES));
                }
                else
                {
                    var requirement = LoadingSceneManager.currentQuest.GetRequirements().GetRequirements(QuestRequirements.Rate.ThreeStars).Where(x => x.GetType() == typeof(QuestRequirementSolutionLength)).FirstOrDefault() as QuestRequirementSolutionLength;
                    // Otherwise the counter is clamped into 3..50 and written to the existing
                    // requirement; for example, 0 becomes 3.
                    NumberOfLines.Value = Mathf.Clamp(NumberOfLines.Value, MINIMUM_NUMBER_OF_LINES, MAXIMUM_NUMBER_OF_LINES);
                    requirement.SetMaxNumberOfCodeLines(NumberOfLines.Value);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }
    }

    private void QuestMapRequirements_ListChanged(object sender, ListChangedEventArgs e)
    {
    }

    private void OnLevelModifiedRequirementsReload(bool changed, bool regenerate)
    {

    }

    private void OnMainViewInitialized()
    {
        // The slider range is set before any value is read from the quest, so the slider starts
        // with the same 3..50 bounds the handlers clamp to.
        RequirementSlider.Max.Value = MAXIMUM_NUMBER_OF_LINES;
        RequirementSlider.Min.Value = MINIMUM_NUMBER_OF_LINES;
        QuestMapRequirements.Clear();
        // Only the first three-star requirement is checked; if it is not a length requirement, the
        // limit is treated as off.
        QuestRequirementSolutionLength = LoadingSceneManager.currentQuest.GetRequirements().GetRequirements(QuestRequirements.Rate.ThreeStars).FirstOrDefault() as QuestRequirementSolutionLength;
        if (QuestRequirementSolutionLength != null)
        {
            NumberOfLines.Value = QuestRequirementSolutionLength.GetMaxNumberOfCodeLines();
            // Stored values 1 or 2 are raised to 3 and values above 50 are lowered to 50, while 0
            // is left alone so it still reads as off.
            if (NumberOfLines.Value > 0 && NumberOfLines.Value < MINIMUM_NUMBER_OF_LINES)
            {
                NumberOfLines.Value = MINIMUM_NUMBER_OF_LINES;
            }
            if (NumberOfLines.Value > MAXIMUM_NUMBER_OF_LINES)
            {
                NumberOfLines.Value = MAXIMUM_NUMBER_OF_LINES;
            }
            // Example: a stored 3 turns the limit on with minus disabled and plus enabled, and a
            // stored 50 disables plus instead.
            if (NumberOfLines.Value >= MINIMUM_NUMBER_OF_LINES)
            {
                NumberOfLinesEnabled.Value = true;
                MinusNumberOfLinesEnabled.Value = (NumberOfLines.Value <= MINIMUM_NUMBER_OF_LINES) ? false : true;
                PlusNumberOfLinesEnabled.Value = (NumberOfLines.Value >= MAXIMUM_NUMBER_OF_LINES) ? false : true;
            }
            else
            {
                NumberOfLinesEnabled.Value = false;
                MinusNumberOfLinesEnabled.Value = false;
                PlusNumberOfLinesEnabled.Value = false;
            }
        }
        else
        {
            NumberOfLinesEnabled.Value = false;
            MinusNumberOfLinesEnabled.Value = false;
            PlusNumberOfLinesEnabled.Value = false;
        }

        // The handler is attached only after the initial values above are set, so those
        // assignments do not add or remove requirements.
        NumberOfLinesEnabled.ValueSet += NumberOfLinesEnabledChanged;


        LoadingSceneManager.currentQuest.GetRequirements().GetRequirements(QuestRequirements.Rate.TwoStars).ForEach(x =>
        {
            TwoStarsRequirement.Add(x as QuestRequirementSolutionUsedBlocks);
        });


        int counter = 0;
        // Walks every SolutionBlockType; `counter` becomes the row index.
        foreach (SolutionBlockType solutionBlockType in (SolutionBlockType[])System.Enum.GetValues(typeof(SolutionBlockType)))
        {
            int count = 0;
            QuestRequirementSolutionUsedBlocks twoStarsRequirementUsedBlocks = TwoStarsRequirement.Where(z => z.GetBlockType() == solutionBlockType).FirstOrDefault();

            // A missing type gets a zero-count requirement added to the quest, so the increase and
            // decrease handlers always find one to update.
            if (twoStarsRequirementUsedBlocks != null)
            {
                count = twoStarsRequirementUsedBlocks.GetNumberOfRequiredBlocks();
            }
            else
            {
                twoStarsRequirementUsedBlocks = new QuestRequirementSolutionUsedBlocks(LoadingSceneManager.currentQuest, solutionBlockType, 0);
                LoadingSceneManager.currentQuest.GetRequirements().AddRequirement(QuestRequirements.Rate.TwoStars, twoStarsRequirementUsedBlocks);
            }

            // Each row takes its count from the quest, its index from `counter` and its Max from
            // the per-type maximum; sprites, text and offsets start empty or zero.
            var blockRequirement = new UIQuestMapBlockRequirement()
            {
                Count = new _int()
                {
                    Value = count
                },
                SolutionBlockType = solutionBlockType,
                index = new _int()
                { Value = counter },

                Sprite = new _Sprite
                {
                    Value = null
                },
                SpriteOffset = new _ElementMargin
                {
                    Value = new ElementMargin
                    {
                        Left = 0, Top = 0, Bottom = 0, Right = 0
                    }
                },

                Icon = new _Sprite
                {
                    Value = null
                },
                IconOffset = new _ElementMargin
                {
                    Value = new ElementMargin
                    {
                        Left = 0, Top = 0, Bottom = 0, Right = 0
                    }
                },

                ButtonDescription = new _string
                {
                    Value = string.Empty
                },
                ButtonText = new _string
                {
                    Value = string.Empty
                },
                ButtonTextOffset = new _ElementMargin
                {
                    Value = new ElementMargin
                    {
                        Left = 0, Top = 0, Bottom = 0, Right = 0
                    }
                },

                Max = new _int()
                {
                    Value = QuestRequirementSolutionUsedBlocks.GetMaxNumberOfRequired(solutionBlockType),
                    DirectValue = QuestRequirementSolutionUsedBlocks.GetMaxNumberOfRequired(solutionBlockType),
                }
            };
            QuestMapRequirements.Add(blockRequirement);
            counter++;
        }

        // Forces the list to create its item views so the loop below can place a prefab into each
        // one.
        QuestMapRequirementsList.UpdatePresentedListItems();
        foreach (ListItem listItem in QuestMapRequirementsList.GetActiveListItems())
        {
            if (listItem != null)
            {
                try
                {
                    // The prefab from the manager's editor configuration goes under the row's
                    // "RequirementContent" region, takes the row's block type, and is scaled up by
                    // 1.5.
                    GameObject requirementPrefab = GameObject.Instantiate(DOJOManager.instance.DOJOEditorConfiguration.RequirementsPrefab, listItem.Find<Region>("RequirementContent", true).transform);
                    requirementPrefab.GetComponentInChildren<LocalizedSolutionBlock>().solutionBlockType = ((UIQuestMapBlockRequirement)listItem.Item.Value).SolutionBlockType;
                    LocalizedSolutionBlock LSB = requirementPrefab.GetComponentInChildren<LocalizedSolutionBlock>();
                    LSB.blockName.fontSize = LSB.blockName.fontSize;
                    LSB.blockName.resizeTextMaxSize = LSB.blockName.resizeTextMaxSize;
                    requirementPrefab.transform.localScale *= 1.5f;
                }
                catch { }
            }
        }
        // Subscribed last, so the zero-count requirements added above do not reach
        // RequirementsChanged through this listener.
        LoadingSceneManager.currentQuest.GetRequirements().onChanged.AddListener(RequirementsChanged);
    }

    public void DecreaseBlockRequirement(object sender, Button view)
    {
        UIQuestMapBlockRequirement uiQMR = view.Item.Value as UIQuestMapBlockRequirement;
        // The count never goes below 0.
        if (uiQMR.Count.Value > 0)
        {
            uiQMR.Count.Value--;
        }

        // Writes the row's new count to every two-star requirement that has the row's block type.
        LoadingSceneManager.currentQuest.GetRequirements().GetRequirements(QuestRequirements.Rate.TwoStars).Where(x => ((QuestRequirementSolutionUsedBlocks)x).GetBlockType() == (view.Item.Value as UIQuestMapBlockRequirement).SolutionBlockType).ToList().ForEach(xx => { (xx as QuestRequirementSolutionUsedBlocks).SetNumberOfRequiredBlocks(uiQMR.Count.Value); });
        // Notifies the bound row of these properties so its lock state, buttons and count text
        // refresh.
        QuestMapRequirements.ItemModified(uiQMR, "LockUnlockVisible");
        QuestMapRequirements.ItemModified(uiQMR, "MinusDisabled");
        QuestMapRequirements.ItemModified(uiQMR, "PlusVisible");
        QuestMapRequirements.ItemModified(uiQMR, "CountText");
    }

    public void IncreaseBlockRequirement(object sender, Button view)
    {
        UIQuestMapBlockRequirement uiQMR = view.Item.Value as UIQuestMapBlockRequirement;
        // The block count is capped at 50, the maximum number of lines.
        if (uiQMR.Count.Value < MAXIMUM_NUMBER_OF_LINES)
        {
            uiQMR.Count.Value++;
        }
        LoadingSceneManager.currentQuest.GetRequirements().GetRequirements(QuestRequirements.Rate.TwoStars).Where(x => ((QuestRequirementSolutionUsedBlocks)x).GetBlockType() == (view.Item.Value as UIQuestMapBlockRequirement).SolutionBlockType).ToList().ForEach(xx => { (xx as QuestRequirementSolutionUsedBlocks).SetNumberOfRequiredBlocks(uiQMR.Count.Value); });
        QuestMapRequirements.ItemModified(uiQMR, "LockUnlockVisible");
        QuestMapRequirements.ItemModified(uiQMR, "MinusDisabled");
        QuestMapRequirements.ItemModified(uiQMR, "PlusVisible");
        QuestMapRequirements.ItemModified(uiQMR, "CountText");
    }

    public void LockUnlock(object sender, Button view)
    {
        UIQuestMapBlockRequirement uiQMR = view.Item.Value as UIQuestMapBlockRequirement;
        // Copies the toggle state into the row's Unlocked flag; the quest's requirements are not
        // changed here.
        uiQMR.Unlocked.Value = view.ToggleValue.Value;
        QuestMapRequirements.ItemModified(uiQMR, "LockUnlockVisible");
        QuestMapRequirements.ItemModified(uiQMR, "MinusDisabled");
        QuestMapRequirements.ItemModified(uiQMR, "PlusVisible");
        QuestMapRequirements.ItemModified(uiQMR, "CountText");
    }

    public void LinesOfCodeToggle(object sender, Button view)
    {
        // With no current quest, only the button flags and slider below are refreshed.
        if (LoadingSceneManager.currentQuest != null)
        {
            var requirement = LoadingSceneManager.currentQuest.GetRequirements().GetRequirements(QuestRequirements.Rate.ThreeStars).FirstOrDefault() as QuestRequirementSolutionLength;
            if (requirement != null)
            {
                // An existing requirement's stored limit is loaded into the counter before the
                // toggle state is applied.
                NumberOfLines.Value = requirement.GetMaxNumberOfCodeLines();
            }
            else
            {
                // If none exists, a new requirement is added with the counter value when the
                // toggle is on, or 0 when it is off.
                requirement = new QuestRequirementSolutionLength(LoadingSceneManager.currentQuest,view.ToggleValue.Value ? NumberOfLines.Value : 0);
                LoadingSceneManager.currentQuest.GetRequirements().AddRequirement(QuestRequirements.Rate.ThreeStars, requirement);
            }
            if (view.ToggleValue.Value)
            {
                // Toggled on with a stored limit of at least 3, the limit is enabled and shown;
                // otherwise the counter only resets to 3 and the enabled flag is not changed here.
                if (requirement.GetMaxNumberOfCodeLines() >= MINIMUM_NUMBER_OF_LINES)
                {
                    NumberOfLinesEnabled.Value = true;
                    NumberOfLines.Value = requirement.GetMaxNumberOfCodeLines();
                    if (NumberOfLines.Value < MINIMUM_NUMBER_OF_LINES)
                    {
                        NumberOfLines.Value = MINIMUM_NUMBER_OF_LINES;
                    }
                }
                else
                {
                    NumberOfLines.Value = MINIMUM_NUMBER_OF_LINES;
                }
            }
            else
            {
                // Toggled off, the counter goes to 0, and clearing the flag runs
                // NumberOfLinesEnabledChanged, which removes the first three-star requirement.
                NumberOfLines.Value = 0;
                NumberOfLinesEnabled.Value = false;
            }
        }
        // Both buttons stay disabled while the limit is off; otherwise they are disabled at 3 and
        // 50 respectively.
        MinusNumberOfLinesEnabled.Value = (NumberOfLines.Value <= MINIMUM_NUMBER_OF_LINES || NumberOfLinesEnabled.Value == false) ? false : true;
        PlusNumberOfLinesEnabled.Value = (NumberOfLines.Value >= MAXIMUM_NUMBER_OF_LINES || NumberOfLinesEnabled.Value == false) ? false : true;
        // Lets the slider refresh itself after the counter changes.
        RequirementSlider.SliderValueChanged();
    }

    public void RemoveNumberOfLines(object sender, Button view)
    {
        // The decrement is clamped to 0..50, not 3..50; for example, 4 becomes 3.
        NumberOfLines.Value = Mathf.Clamp(NumberOfLines.Value - 1, 0, MAXIMUM_NUMBER_OF_LINES);
        var requirement = LoadingSceneManager.currentQuest.GetRequirements().GetRequirements(QuestRequirements.Rate.ThreeStars).FirstOrDefault() as QuestRequirementSolutionLength;
        if (requirement != null)
        {
            // The requirement receives the counter value while the limit is on, and 0 while it is
            // off.
            if (NumberOfLinesEnabled.Value)
            {
                requirement.SetMaxNumberOfCodeLines(NumberOfLines.Value);
            }
            else
            {
                requirement.SetMaxNumberOfCodeLines(0);
            }
        }
        else
        {
            // With no requirement yet, a new one takes the counter value or 0, depending on the
            // clicked button's toggle state.
            requirement = new QuestRequirementSolutionLength(LoadingSceneManager.currentQuest, view.ToggleValue.Value ? NumberOfLines.Value : 0);
            LoadingSceneManager.currentQuest.GetRequirements().AddRequirement(QuestRequirements.Rate.ThreeStars, requirement);
        }

        MinusNumberOfLinesEnabled.Value = (NumberOfLines.Value <= MINIMUM_NUMBER_OF_LINES || NumberOfLinesEnabled.Value == false) ? false : true;
        PlusNumberOfLinesEnabled.Value = (NumberOfLines.Value >= MAXIMUM_NUMBER_OF_LINES || NumberOfLinesEnabled.Value == false) ? false : true;
        // Runs after the button flags are set; a counter left at 1 or 2 is shown as 0.
        if(NumberOfLines.Value < MINIMUM_NUMBER_OF_LINES && NumberOfLines.Value > 0)
        {
            NumberOfLines.Value = 0;
        }
    }

    public void AddNumberOfLines(object sender, Button view)
    {
        // The lower bound is 3, so 0 becomes 3, 3 becomes 4, and 50 stays 50.
        NumberOfLines.Value = Mathf.Clamp(NumberOfLines.Value + 1, MINIMUM_NUMBER_OF_LINES, MAXIMUM_NUMBER_OF_LINES);
        var requirement = LoadingSceneManager.currentQuest.GetRequirements().GetRequirements(QuestRequirements.Rate.ThreeStars).FirstOrDefault() as QuestRequirementSolutionLength;
        if (requirement != null)
        {
            if (NumberOfLinesEnabled.Value)
            {
                requirement.SetMaxNumberOfCodeLines(NumberOfLines.Value);
            }
            else
            {
                requirement.SetMaxNumberOfCodeLines(0);
            }
        }
        else
        {
            requirement = new QuestRequirementSolutionLength(LoadingSceneManager.currentQuest, view.ToggleValue.Value ? NumberOfLines.Value : 0);
            LoadingSceneManager.currentQuest.GetRequirements().AddRequirement(QuestRequirements.Rate.ThreeStars, requirement);
        }

        MinusNumberOfLinesEnabled.Value = (NumberOfLines.Value <= MINIMUM_NUMBER_OF_LINES || NumberOfLinesEnabled.Value == false) ? false : true;
        PlusNumberOfLinesEnabled.Value = (NumberOfLines.Value >= MAXIMUM_NUMBER_OF_LINES || NumberOfLinesEnabled.Value == false) ? false : true;
    }

    public void LinesValueChanged(object sender, Slider view)
    {
        // The slider value is clamped into 3..50 and written back, so the slider cannot rest
        // outside the range.
        NumberOfLines.Value = Mathf.Clamp((int)view.Value.Value, MINIMUM_NUMBER_OF_LINES, MAXIMUM_NUMBER_OF_LINES);
        view.Value.Value = NumberOfLines.Value;
        var requirement = LoadingSceneManager.currentQuest.GetRequirements().GetRequirements(QuestRequirements.Rate.ThreeStars).FirstOrDefault() as QuestRequirementSolutionLength;
        if (requirement != null)
        {
            // The clamped value is stored whether or not the limit is enabled.
            requirement.SetMaxNumberOfCodeLines((int)view.Value.Value);
        }
        else
        {
            requirement = new QuestRequirementSolutionLength(LoadingSceneManager.currentQuest, (int)view.Value.Value);
            LoadingSceneManager.currentQuest.GetRequirements().AddRequirement(QuestRequirements.Rate.ThreeStars, requirement);
        }

        MinusNumberOfLinesEnabled.Value = (NumberOfLines.Value <= MINIMUM_NUMBER_OF_LINES || NumberOfLinesEnabled.Value == false) ? false : true;
        PlusNumberOfLinesEnabled.Value = (NumberOfLines.Value >= MAXIMUM_NUMBER_OF_LINES || NumberOfLinesEnabled.Value == false) ? false : true;
    }

    public void NextRequirement(object sender, Button view)
    {
        int currentIndex = 0;

        // IndexOf returns -1 when the selection is not in the list, so Next then selects the first
        // row; at the last index, nothing changes.
        if ((currentIndex = QuestMapRequirements.IndexOf(QuestMapRequirement)) < QuestMapRequirements.Count - 1)
        {
            // Assigned through SetValue by name so views bound to QuestMapRequirement are
            // notified.
            SetValue("QuestMapRequirement", QuestMapRequirements[currentIndex + 1]);
        }
    }
    public void PreviousRequirement(object sender, Button view)
    {
        int currentIndex = 0;
        // Moves back only from index 1 or higher; with 4 rows and index 0, nothing changes.
        if ((currentIndex = QuestMapRequirements.IndexOf(QuestMapRequirement)) > 0 && QuestMapRequirements.Count > 1)
        {
            SetValue("QuestMapRequirement", QuestMapRequirements[currentIndex - 1]);
        }
    }



    public void OnScroll(object sender, View view)
    {
        // Logs only in debug builds.
        if (Debug.isDebugBuild)
            Debug.Log("On Scroll event");
    }
}
