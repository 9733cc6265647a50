using System.Collections.Generic;
using AlvaLor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The script that visualizes commands/blocks.
/// Works in next way: if the program have been changed, all previous blocks are deleted and the new ones are generated and attached to BlocksContainer object. 
/// When a new block is being created, AddBlock function is called. 
/// This function setups all of the important characteristics of each block - position, flip/rotation and scale. 
/// Each block should have the same scale, therefore BlockScale script variable should be changed instead block's scale itself.
/// </summary>
public class BlocksVisualizer : MonoBehaviour
{
    public GameObject BlocksContainer; // object that will house the blocks
    public GameObject blockPrefab; // prefab instantiated for every block

    /// <summary>
    /// Values returned by CheckBlockOffset, read by the switch and the checks in createProgramInList.
    /// </summary>
    private const int NO_OFFSET = 0;
    private const int ADD_OFFSET = 1;
    private const int REMOVE_OFFSET = 2;
    private const int TEMPORARY_OFFSET = 3;

    /// <summary>
    /// Starts at 0, so the first program is redrawn unless its hash also happens to be 0.
    /// </summary>
    private long lastVisualizedProgramHashValue; // hash of the program that was visualized last

    // these help to properly create blocks that are house in RectTransform components 
    private Vector2 blockPosition; // current position of a new block that has to be added
    public Vector2 StartBlock = Vector2.zero; // it is the starting point of the first block
    public Vector3 BlockScale = new Vector3(1, 1, 1); // determines the scale of each block

    [Header("Standard gaps between blocks")]
    [Tooltip("The distance beetwen two blocks on X axis")]
	public float BlocksGapX = -30; // distance on X axis between any two blocks
    [Tooltip("The distance beetwen two blocks on Y axis")]
    public float BlocksGapY = -25; // distance on Y axis between any two blocks

    [Header("X axis indentation")]
    public float Xindent = 35; // this offset indents the block to the side; used whenever there is a start of If-Else or Loop function

    [Header("Other special offsets")]
    public float YEndLoopSpecialOffset = 23; // adds the diffrence in distance on Y axis whenever the end of any of the aforementioned functions (described above) is in the program and is the first command on the line
    public float YElseIfSpecialOffset = 24; // adds the diffrence in distance on Y axis whenever "else if" or "else" is the first command on the line
    /// <summary>
    /// Subtracted from y after lines that open a block or are else/else if. A negative value
    /// therefore adds extra space below such lines.
    /// </summary>
    public float YLoopIfElseElseIfDefineSpecialOffset = -6;

    private List<GameObject> blocks = new List<GameObject>();

    private Vector2 specialBlocksOffset = new Vector2(0, 0); // current indentation of the lines

    /// <summary>
    /// Creates list of GameObject containing blocks that can be displayed by Unity
    /// </summary>
    /// <param name="program"></param>
    /// <param name="newList"></param>
    private void createProgramInList(int[][] program, List<GameObject> newList)
    {
        // Each row of program is one line, and its first entry alone controls indentation. An
        // empty row would throw.
        blockPosition = StartBlock; //
        // Index of the line's first block. The line height comes from this block, not from the
        // tallest block on the line.
        int LoopCommandIndex = 0; // as a placeholder in the list before adding aforementioned commands; later it is needed to reference the very same command in order to determine its width

        // go through every line of the program 
        for (int i = 0; i < program.Length; i++)
        {
            int blockOffset = CheckBlockOffset(program[i][0]); // check if the first command on this line is a function of any kind

            // indent or reverse indent the next block/command depending on the offset (above), same goes for the prefered indent type on the upcomming lines, add the offset at the end of the line
            switch (blockOffset)
            {
                case ADD_OFFSET: // start of an If-Else or Loop
                    ModifyOffset(program[i][0]);
                    break;
                // The end block moves left of the current indent, then the indent shrinks for
                // later lines. The Y offset pulls the end line closer to the line above.
                case REMOVE_OFFSET: // end of the any of the aforementioned
                    blockPosition.x -= Xindent;
                    ModifyOffset(program[i][0]);
                    blockPosition.y += YEndLoopSpecialOffset;
                    break;
                // Else and else if move to the outer indent for this line only, since
                // specialBlocksOffset is unchanged.
                case TEMPORARY_OFFSET: // else if or else
                    blockPosition.x -= Xindent;
                    blockPosition.y += YElseIfSpecialOffset;
                    break;
                default:
                    // no offset if no function is found
                    break;
            }

            // add the first element in the line
            AddBlock(program[i][0], newList);

            // keep track of how many blocks were added
            LoopCommandIndex = newList.Count - 1;

            // add the rest of the elements
            for (int j = 1; j < program[i].Length; j++)
            {
                // The first block of an else/else if line is raised. The other blocks on that line
                // are lowered back, so they sit at the normal line height.
                if (blockOffset == TEMPORARY_OFFSET)
                {
                    blockPosition.y -= YElseIfSpecialOffset;
                }
                // set the x offset equal to the width of the previous command/block added and the spot between width and gap between the commands/blocks
                blockPosition.x += (newList[newList.Count - 1].transform as RectTransform).rect.width + BlocksGapX;
                // add the block
                AddBlock(program[i][j], newList);
                if (blockOffset == TEMPORARY_OFFSET)
                {
                    blockPosition.y += YElseIfSpecialOffset;
                }
            }

            // when the line is finished, the x offset should change back
            blockPosition.x = specialBlocksOffset.x + StartBlock.x;
            // and the y offset should move down for the next line
            blockPosition.y -= (newList[LoopCommandIndex].transform as RectTransform).rect.height + BlocksGapY;
            // lastly add an additional offset if the last command is not the end of a function
            if (blockOffset == ADD_OFFSET || blockOffset == TEMPORARY_OFFSET)
            {
                blockPosition.y -= YLoopIfElseElseIfDefineSpecialOffset;
            }
        }
    }

    // in case if the program has been changed, the visualized blocks pannel will be updated with new blocks
    public void visualizeProgram(int[][] program, bool forceRebuildProgram)
    {
        // HasProgramChanged must always run, even when forcing a rebuild, so the stored hash stays
        // current.
        if (HasProgramChanged(program) || forceRebuildProgram)
        {
            clearCurrentVisualization();

            createProgramInList(program, blocks);

            // when every block is visualized, adjust the container according to the largest sections of the blocks that were visualized
            RectTransform rect = BlocksContainer.transform as RectTransform;
            // blockPosition.y is negative after layout, so negating it gives a positive container
            // height for scrolling.
            rect.sizeDelta = new Vector2(rect.rect.width, -(blockPosition.y + BlocksGapY + StartBlock.y)); // the height of the container will be the total height it took up to visualize all of the blocks + 1 offset more
        }
    }

    private BlocksManager bd;
    private const string LOCALIZATION_PATH = "Blocks/Image/";
    /// <summary>
    /// Instantiates a block for the given id, sets up its localized look and places it at the current block position.
    /// </summary>
    /// <param name="id">the id / value of the block</param>
    private void AddBlock(int id, List<GameObject> newList)
    {
        string text = bd.getBlockNameById(id);
        GameObject block = Instantiate(blockPrefab, BlocksContainer.transform);
        var blockLocalizeComponent = block.GetComponent<BlockLocalize>();
        // Enum.Parse throws if the block name is not a member of Blocks, and a null name from an
        // unknown id also throws.
        blockLocalizeComponent.block = (BlockLocalizeConfig.Blocks)System.Enum.Parse(typeof(BlockLocalizeConfig.Blocks), text);
        // Set up before it is positioned, because the next block's x offset reads this block's
        // rect width.
        blockLocalizeComponent.SetupBlock();

        // will position all of the blocks never the less they may be moved
        RectTransform rect = (RectTransform)block.transform;
        rect.anchorMin = new Vector2(0, 1); // the anchor position should be in the top-left corner...
        rect.anchorMax = new Vector2(0, 1);   // ... which is set above while the anchor itself can be moved to any arbitrary position in the canvas
        rect.pivot = new Vector2(0, 1); // a pivot position relative to pos

        newList.Add(block);

        // scale the block according to the the Scale of the object
        rect.localScale = BlockScale;
        rect.anchoredPosition = blockPosition;
    }

    public void clearCurrentVisualization()
    {
        foreach (var item in blocks)
        {
            Destroy(item);
        }
        blocks.Clear();

        // The indent resets only here. An unbalanced program therefore carries no indent into the
        // next redraw.
        specialBlocksOffset = Vector2.zero;

        // adjust the height of the container according to the scale
        RectTransform rect = BlocksContainer.transform as RectTransform;
        rect.sizeDelta = new Vector2(rect.rect.width, 0);

    }

    /// <summary>
    /// Initializes the typical position of the first block and gets the blocks manager.
    /// </summary>
    private void Awake()
    {
        blockPosition = StartBlock; // call attention to properly position all of the blocks
        // Needs the Translator singleton to exist before this Awake runs.
        bd = Singleton<Translator>.instance.blocksManager;
    }

    /// <summary>
    /// Call this method whenever a block with special offset is visualized.
    /// By knowing the width of any block, the gap between the blocks and the special offsets one
    /// may arbitrarily position the blocks on the X axis.
    /// </summary>
    /// <param name="id">the id of the special block</param>
    private void ModifyOffset(int id)
    {
        // The order matches CheckBlockOffset. Opening blocks add one indent and closing blocks
        // remove one.
        if (bd.isBlockTypeOf(id, BlockLocalizeConfig.Blocks.IF.ToString()))
        {
            specialBlocksOffset += new Vector2(Xindent, 0);
            return;
        }
        if (bd.isBlockTypeOf(id, BlockLocalizeConfig.Blocks.REPEAT.ToString()))
        {
            specialBlocksOffset += new Vector2(Xindent, 0);
            return;
        }
        if (bd.isBlockTypeOf(id, BlockLocalizeConfig.Blocks.REPEAT_WHILE.ToString()))
        {
            specialBlocksOffset += new Vector2(Xindent, 0);
            return;
        }
        if (bd.isBlockTypeOf(id, BlockLocalizeConfig.Blocks.DEFINE_FUNCTION.ToString()))
        {
            specialBlocksOffset += new Vector2(Xindent, 0);
            return;
        }

        if (bd.isBlockTypeOf(id, BlockLocalizeConfig.Blocks.END_IF_REPEAT.ToString()))
        {
            specialBlocksOffset -= new Vector2(Xindent, 0);
            return;
        }
        if (bd.isBlockTypeOf(id, BlockLocalizeConfig.Blocks.END_FUNCTION.ToString()))
        {
            specialBlocksOffset -= new Vector2(Xindent, 0);
            return;
        }
    }

    // determines if the block is one of the special ones
    private int CheckBlockOffset(int id)
    {
        if (bd.isBlockTypeOf(id, BlockLocalizeConfig.Blocks.IF.ToString()))
        {
            return ADD_OFFSET;
        }
        if (bd.isBlockTypeOf(id, BlockLocalizeConfig.Blocks.REPEAT.ToString()))
        {
            return ADD_OFFSET;
        }
        if (bd.isBlockTypeOf(id, BlockLocalizeConfig.Blocks.REPEAT_WHILE.ToString()))
        {
            return ADD_OFFSET;
        }
        if (bd.isBlockTypeOf(id, BlockLocalizeConfig.Blocks.DEFINE_FUNCTION.ToString()))
        {
            return ADD_OFFSET;
        }

        if (bd.isBlockTypeOf(id, BlockLocalizeConfig.Blocks.END_IF_REPEAT.ToString()))
        {
            return REMOVE_OFFSET;
        }
        if (bd.isBlockTypeOf(id, BlockLocalizeConfig.Blocks.ELSE_IF.ToString()) ||
            bd.isBlockTypeOf(id, BlockLocalizeConfig.Blocks.ELSE.ToString()))
        {
            return TEMPORARY_OFFSET;
        }
        if (bd.isBlockTypeOf(id, BlockLocalizeConfig.Blocks.END_FUNCTION.ToString()))
        {
            return REMOVE_OFFSET;
        }
        
        return NO_OFFSET;
    }

    // compares the program with the one visualized last and remembers it
    private bool HasProgramChanged(int[][] program)
    {
        long hash = CalculateHash(program);
        bool changed = lastVisualizedProgramHashValue != hash;
        lastVisualizedProgramHashValue = hash;
        return changed;
    }

    /// <summary>
    /// A rolling 31-multiplier hash over every id, with line breaks ignored. [[1,2]] and [[1],[2]]
    /// both give the same hash, so changing only the line split is not detected. Overflow wraps
    /// silently.
    /// </summary>
    private long CalculateHash(int[][] array)
    {
        long hash = 17;
        for (int i = 0; i < array.Length; i++)
        {
            for (int j = 0; j < array[i].Length; j++)
            {
                hash = hash * 31 + array[i][j];
            }
        }
        return hash;
    }
}
