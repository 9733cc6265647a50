/*
 * Fills in one solution block from the inspector-set solutionBlockType and runs again whenever the
 * component is enabled or an inspector value changes. It first hides every direct child. It then
 * sets the label to the localized text for the type, upper-casing it if asked. The label is shown
 * only if that text is not empty. Finally it activates the child named after the type and forces
 * the layout to rebuild so the block resizes to the children that are now visible.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuestModel;

public class LocalizedSolutionBlock : MonoBehaviour
{
    [HeaderAttribute ("GUI references")]
    public Text blockName;
    
    /// <summary>
    /// Picks both the localized label text and the child object shown, through the name "Solution"
    /// plus the enum name.
    /// </summary>
    public SolutionBlockType solutionBlockType;
    
    /// <summary>
    /// When true, the localized text is passed through ToUpper before it is shown.
    /// </summary>
    public bool blockNameUpperCase = true;

    public bool blockNameForGroupBlockOnly = true;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnEnable()
    {
        Setup();
    }

    /// <summary>
    /// Unity calls OnValidate in the editor when a serialized field changes, so the block updates
    /// in the editor as the type is changed.
    /// </summary>
    void OnValidate()
    {
        Setup();
    }

    protected void Setup()
    {
        // First hide everything.
        foreach(Transform child in transform)
        {
            // Every direct child starts hidden, so only what is reactivated below stays visible,
            // whatever the previous type showed.
            child.gameObject.SetActive(false);
        }
        
        // A type with no case here leaves blockName.text unchanged from its previous value.
        switch (solutionBlockType)
        {
            case SolutionBlockType.DifferentVariables: blockName.text = I2.Loc.ScriptLocalization.Dojo_SolutionBlock.DifferentVariables; break;
            case SolutionBlockType.DifferentFunctions: blockName.text = I2.Loc.ScriptLocalization.Dojo_SolutionBlock.DifferentFunctions;  break;
            case SolutionBlockType.AnyLoops: blockName.text = I2.Loc.ScriptLocalization.Dojo_SolutionBlock.AnyLoops; break;
            case SolutionBlockType.RepeatLoop: blockName.text = I2.Loc.ScriptLocalization.Dojo_SolutionBlock.RepeatLoop; break;
            case SolutionBlockType.RepeatWhileLoop: blockName.text = I2.Loc.ScriptLocalization.Dojo_SolutionBlock.RepeatWhileLoop; break;
            case SolutionBlockType.IfCondition: blockName.text = I2.Loc.ScriptLocalization.Dojo_SolutionBlock.IfCondition; break;
            case SolutionBlockType.ElseIfCondition: blockName.text = I2.Loc.ScriptLocalization.Dojo_SolutionBlock.ElseIfCondition; break;
            case SolutionBlockType.ElseCondition: blockName.text = I2.Loc.ScriptLocalization.Dojo_SolutionBlock.ElseCondition; break;
        }

        if (blockNameUpperCase)
        {
            blockName.text = blockName.text.ToUpper();
        }

        // An empty localized string leaves the label hidden, as the loop above set it.
        if (blockName.text != string.Empty)
        {
            blockName.gameObject.SetActive(true);
        }

        // A direct child with this exact name must exist, for example "SolutionRepeatLoop" for
        // RepeatLoop.
        this.gameObject.transform.Find("Solution" + solutionBlockType.ToString()).gameObject.SetActive(true);

        // Refresh Layout
        LayoutRebuilder.ForceRebuildLayoutImmediate(this.gameObject.GetComponent<RectTransform>());
    }
}
