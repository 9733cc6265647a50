/*
 * Holds the tables that BlockLocalize reads: per-block entries, per-language entries and
 * per-base-image entries, along with the enums that key them. Each table is searched by key and
 * the first match wins, so later duplicates are shadowed. Blocks member names also act as strings:
 * BlocksVisualizer parses block names from the blocks manager into this enum and checks block
 * types by enum name, so a renamed member no longer matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "BlockLocalizeConfig", menuName = "Scottie/BlockLocalizeConfig", order = 1)]
public class BlockLocalizeConfig : ScriptableObject
{
    [SerializeField]
    public List<BlockConfig> blockConfig;

    [SerializeField]
    public List<LanguageBlockConfig> languageBlockConfig;

    [SerializeField]
    public List<BaseBlockImageConfig> baseBlockImageConfig;

    /// <summary>
    /// Joins BlockConfig.baseImage to the BaseBlockImageConfig entry carrying the sprite, margins
    /// and text color.
    /// </summary>
    public enum BaseBlockImages
    {
        PURPLE_BEGIN,
        PURPLE_END,
        PURPLE_DEFINE_FUNCTION,
        PURPLE_BREAK_FUNCTION,
        PURPLE_END_FUNCTION,
        PURPLE_CALL_FUNCTION,
        PURPLE_FUNCTION_NAME,
        RED,
        RED_PARAM,
        GREEN,
        BLUE,
        DARK_BLUE,
        ORANGE_START_IF_REPEAT,
        ORANGE_ELSE_IF,
        ORANGE_ELSE,
        ORANGE_BREAK,
        ORANGE_END_IF_REPEAT,
        BROWN,
    }

    public enum BlockTypes
    {
        none,
        loop,
        function,
        digit,
        variable
    }

    /// <summary>
    /// Unity serializes enum fields as their integer values, so inserting or reordering members
    /// shifts what existing assets and lists refer to.
    /// </summary>
    public enum Blocks
    {
        NONE,
        BEGIN,
        END,
        STEP,
        PLACE,
        VARIABLE,
        TURN_LEFT,
        TURN_RIGHT,
        PICK_UP,
        ACTIVATE,
        JUMP,
        DRAW,
        BEHIND,
        HERE,
        IN_FRONT,
        ON_THE_LEFT,
        ON_THE_RIGHT,
        FOREVER,
        SWITCH_TO_RED_BEAVER,
        SWITCH_TO_YELLOW_BEAVER,
        SWITCH_TO_BLUE_BEAVER,
        SWITCH_TO_SCOTTIE,
        DEFINE_FUNCTION,
        BREAK_FUNCTION,
        END_FUNCTION,
        CALL_FUNCTION,
        IF,
        ELSE_IF,
        ELSE,
        REPEAT_WHILE,
        REPEAT,
        BREAK,
        END_IF_REPEAT,
        EMPTY_SQUARE,
        OBJECT_ACTIONABLE,
        OBJECT_PICKABLE,
        OBJECT_HILL,
        OBJECT_MARK_CROSS,
        OBJECT_MARK_SQUARE,
        OBJECT_OBSTACLE,
        PLUS,
        MINUS,
        EQUALS,
        VARIABLE_X,
        VARIABLE_Y,
        FUNCTION_A,
        FUNCTION_B,
        FUNCTION_C,
        DIGIT_0,
        DIGIT_1,
        DIGIT_2,
        DIGIT_3,
        DIGIT_4,
        DIGIT_5,
        DIGIT_6,
        DIGIT_7,
        DIGIT_8,
        DIGIT_9,
        BLANK
    }
    /// <summary>
    /// Adds a none state so that an unset value can be told apart from an explicit no.
    /// </summary>
    public enum NullableBool
    {
        none,
        no,
        yes
    }

    [Serializable]
    public class BlockConfig
    {
        public Blocks block;
        public BaseBlockImages baseImage;
        /// <summary>
        /// Zero or less keeps the sprite's native size; a positive value gives a sliced image of
        /// exactly this width.
        /// </summary>
        public float OverrideBaseImageWidth;
        public Sprite iconImage;
        public Sprite backgroundImage;
        /// <summary>
        /// When non-empty, this wins over iconImage.
        /// </summary>
        public string iconLocalizationTerm;
        /// <summary>
        /// A null or empty term hides the block's text area.
        /// </summary>
        public string term;
        public string TranslatorName;
        public BlockTypes BlockType;
        public NullableBool Parameter;
        public NullableBool ReverseParameter;
    }

    [Serializable]
    public class LanguageBlockConfig
    {
        /// <summary>
        /// Matched against LocalizationManager.CurrentLanguage. primaryLanguage and
        /// secondaryLanguage name the languages the text is actually shown in, and a null secondary
        /// gives a single line.
        /// </summary>
        public string language;
        public string primaryLanguage;
        public string secondaryLanguage;
        public List<Blocks> blocksWithReverseLayout;
        public List<Blocks> blocksWithHiddenIcon;
    }

    [Serializable]
    public class BaseBlockImageConfig
    {
        [Serializable]
        public class Margins
        {
            /// <summary>
            /// Insets, in the base image's units, applied to the text and icon layout inside the
            /// block.
            /// </summary>
            public float left;
            public float top;
            public float right;
            public float bottom;
        }
        public BaseBlockImages baseImage;
        public Sprite sprite;
        public Margins margins;
        /// <summary>
        /// Applied to both the primary and the secondary text.
        /// </summary>
        public Color textColor;
    }
}
