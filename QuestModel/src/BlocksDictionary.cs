/*
 * Holds one set of block definitions as an asset: pairs of ID and block enum, plus ID ranges and
 * start and end ID lists that a manager merges across several assets. saveConfigurationToObject
 * looks up each block in the global block config and writes its settings into a shared JSON object
 * keyed by ID. The other methods map between IDs and enum names. isBlockInRange lets a caller pick
 * which asset should answer for an ID before asking it.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "BlocksDictionary", menuName = "Scottie/BlocksDictionary", order = 1)]
public class BlocksDictionary : ScriptableObject
{
    [System.Serializable]
    public class Block
    {
        public int ID;
        public BlockLocalizeConfig.Blocks block;
    }

    [System.Serializable]
    public class Range
    {
        public int left;
        public int right;
    }

    [SerializeField]
    private List<Block> blocks;
    public List<Range> coreIDs;
    /// <summary>
    /// Inclusive ranges of IDs this asset answers for: isBlockInRange tests left &lt;= id &lt;=
    /// right, so a range with left 5 and right 5 covers only ID 5.
    /// </summary>
    public List<Range> blocksRange;
    public List<int> startingsIDs;
    public List<int> endIDs;

    public void saveConfigurationToObject(JObject json)
    {
        if (AlvaLor.Singleton<GameConfigManager>.instance != null && AlvaLor.Singleton<GameConfigManager>.instance.BlockConfig != null)
        {
            foreach (Block block in blocks)
            {
                JObject singleBlock = new JObject();
                // Finds the config entry whose enum matches this block. Type and both parameter
                // keys are written only when the config sets them, so an entry with BlockType none
                // and neither yes nor no yields just a Text key.
                BlockLocalizeConfig.BlockConfig blockConfig = AlvaLor.Singleton<GameConfigManager>.instance.BlockConfig.blockConfig.Find(x => x.block == block.block);
                singleBlock.Add(new JProperty("Text", blockConfig.TranslatorName));
                if (blockConfig.BlockType != BlockLocalizeConfig.BlockTypes.none)
                {
                    singleBlock.Add(new JProperty("Type", blockConfig.BlockType.ToString()));
                }
                if (blockConfig.Parameter == BlockLocalizeConfig.NullableBool.yes)
                {
                    singleBlock.Add(new JProperty("Parameter", "true"));
                }
                else if (blockConfig.Parameter == BlockLocalizeConfig.NullableBool.no)
                {
                    singleBlock.Add(new JProperty("Parameter", "false"));
                }
                if (blockConfig.ReverseParameter == BlockLocalizeConfig.NullableBool.yes)
                {
                    singleBlock.Add(new JProperty("ReverseParameter", "true"));
                }
                else if (blockConfig.ReverseParameter == BlockLocalizeConfig.NullableBool.no)
                {
                    singleBlock.Add(new JProperty("ReverseParameter", "false"));
                }
                // Each ID becomes a property name, so IDs must be unique across all assets writing
                // into the same object; JObject.Add rejects a name that is already present.
                json.Add(block.ID.ToString(), singleBlock);
            }
        }
        else
        {
            Debug.LogWarning("Cannot find blocks config!");
        }
    }

    public string getBlockNameById(int id)
    {
        Block block = getBlockById(id);
        return block.block.ToString();
    }

    private Block getBlockById(int id)
    {
        return blocks.Find(b => b.ID == id);
    }

    public int getBlockIdByName(string name)
    {
        // Compares enum names as strings and returns the first match's ID, or -1 when nothing
        // matches.
        Block block = blocks.Find(b => b.block.ToString() == name); ;
        return block != null ? block.ID : -1;
    }

    public bool isBlockTypeOf(int id, string blockType)
    {
        Block block = getBlockById(id);

        // Matches by enum name, so blockType must spell the member exactly, case included.
        if (block.block.ToString() == blockType)
        {
            return true;
        }

        return false;
    }

    public bool isBlockInRange(int id)
    {
        foreach (var range in blocksRange)
        {
            if (id >= range.left && id <= range.right)
            {
                return true;
            }
        }
        return false;
    }
}
