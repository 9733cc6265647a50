/*
 * Shared base for the visualiser integration tests. Init finds the scene's BlocksVisualizer and
 * the BlocksManager held by the Translator, then rebuilds programs as seven test programs, each an
 * array of lines and each line an array of block IDs. Names are turned into IDs through GetID, so
 * those programs follow the manager's mapping, while one program lists raw IDs 0 to 178 directly.
 * Subclasses call Init from Start and then pass programs by index to the visualiser, pausing
 * BEFORE_ASSERT_WAIT_TIME between draws.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Abstract, so it only works through subclasses, which must call Init before touching programs,
/// blocksVisualiser or blocksManager.
/// </summary>
public abstract class VisualiserTest : UITest
{
    /// <summary>
    /// Set by Init from the first BlocksVisualizer found in the scene; subclasses draw through it
    /// and read its BlocksContainer.
    /// </summary>
    protected BlocksVisualizer blocksVisualiser;
    /// <summary>
    /// Taken from the Translator found in the scene; GetID uses it to map block names to IDs.
    /// </summary>
    protected BlocksManager blocksManager;
    /// <summary>
    /// The outer list index picks a program, the middle array holds its lines in order, and each
    /// inner array holds the IDs on one line, for example programs[1][1] is STEP and DIGIT_3 as
    /// IDs.
    /// </summary>
    public List<int[][]> programs = new List<int[][]>();

    /// <summary>
    /// Seconds a subclass waits after each draw; public, so a scene can change it in the Inspector.
    /// </summary>
    public float BEFORE_ASSERT_WAIT_TIME = 0.2f;

    // === Protected ===
    protected void Init()
    {
        // FindObjectOfType returns null when no active BlocksVisualizer exists, which the next
        // check reports.
        blocksVisualiser = FindObjectOfType<BlocksVisualizer>();
        if (blocksVisualiser == null)
        {
            Debug.LogWarning("BlocksVisualiser is null");
            // Fail does not leave Init; the BlocksManager lookup and the program building below
            // still run.
            IntegrationTest.Fail();
        }

        // The null check below covers a Translator whose blocksManager is unset; GetID relies on
        // it for every named ID.
        blocksManager = FindObjectOfType<Translator>().blocksManager;
        if (blocksManager == null)
        {
            // Same report as above: a warning in the log, then the test is marked failed.
            Debug.LogWarning("BlocksManager is null");
            IntegrationTest.Fail();
        }

        // Cleared first so that a repeated Init does not append a second copy; subclasses index
        // programs as 0 to 6 and depend on this exact order.
        programs.Clear();

        // simple
        int[]  program_0 = {GetID("BEGIN")};
        // Program 0 is the shortest case: two lines, BEGIN then END, one ID each.
        int[] program_1 = {GetID("END")};
        int[][] ProgramBeginEnd = {program_0, program_1};
        programs.Add(ProgramBeginEnd);
        // one executable
        int[] program_2 = { GetID("BEGIN") };
        // A line can hold more than one ID: STEP is followed by its digit argument on the same
        // line.
        int[] program_3 = { GetID("STEP"), GetID("DIGIT_3") };
        int[] program_4 = { GetID("END") };
        // Program 1: BEGIN, one STEP with DIGIT_3, END, three lines.
        int[][] ProgramBeginStepEnd = { program_2, program_3, program_4 };
        programs.Add(ProgramBeginStepEnd);
        // if repeat and indentation
        int[] program_5 = { GetID("BEGIN") };
        // The IF line carries its condition as two more IDs, IN_FRONT and EMPTY_SQUARE, giving
        // three IDs on one line.
        int[] program_6 = { GetID("IF"), GetID("IN_FRONT"), GetID("EMPTY_SQUARE") };
        int[] program_7 = { GetID("STEP"), GetID("DIGIT_1") };
        // END_IF_REPEAT closes the IF opened above, so STEP sits between an opener and its closer.
        int[] program_8 = { GetID("END_IF_REPEAT") };
        int[] program_9 = { GetID("END") };
        // Program 2: five lines, BEGIN, IF, STEP, END_IF_REPEAT, END.
        int[][] ProgramBeginIfStepEndIf = { program_5, program_6, program_7, program_8, program_9 };
        programs.Add(ProgramBeginIfStepEndIf);
        // complex indentation
        int[] program_10 = { GetID("BEGIN") };
        // Seven TURN and STEP pairs follow, turns alternating from TURN_LEFT and steps using
        // digits 5, 6, 7, 8, 9, 0 and 4, with no openers or closers.
        int[] program_11 = { GetID("TURN_LEFT") };
        int[] program_12 = { GetID("STEP"), GetID("DIGIT_5") };
        int[] program_13 = { GetID("TURN_RIGHT") };
        int[] program_14 = { GetID("STEP"), GetID("DIGIT_6") };
        int[] program_15 = { GetID("TURN_LEFT") };
        int[] program_16 = { GetID("STEP"), GetID("DIGIT_7") };
        int[] program_17 = { GetID("TURN_RIGHT") };
        int[] program_18 = { GetID("STEP"), GetID("DIGIT_8") };
        int[] program_19 = { GetID("TURN_LEFT") };
        int[] program_20 = { GetID("STEP"), GetID("DIGIT_9") };
        int[] program_21 = { GetID("TURN_RIGHT") };
        int[] program_22 = { GetID("STEP"), GetID("DIGIT_0") };
        int[] program_23 = { GetID("TURN_LEFT") };
        int[] program_24 = { GetID("STEP"), GetID("DIGIT_4") };
        int[] program_25 = { GetID("END") };
        // Program 3: BEGIN, fourteen turn and step lines, and END, sixteen lines in all.
        int[][] ProgramBeginStepEnd2 = { program_10, program_11, program_12, program_13, program_14, program_15, program_16, program_17, program_18,
            program_19, program_20, program_21, program_22, program_23, program_24, program_25};
        programs.Add(ProgramBeginStepEnd2);
        // all blocks that can be visualised indentation etc
        {
            // Raw integers rather than GetID: this program lists every ID from 0 to 178 as its own
            // line, so it does not follow block names and does not change if names map to other
            // IDs.
            int[] test_program_0 = { 0 };
            int[] test_program_1 = { 1 };
            int[] test_program_2 = { 2 };
            int[] test_program_3 = { 3 };
            int[] test_program_4 = { 4 };
            int[] test_program_5 = { 5 };
            int[] test_program_6 = { 6 };
            int[] test_program_7 = { 7 };
            int[] test_program_8 = { 8 };
            int[] test_program_9 = { 9 };
            int[] test_program_10 = { 10 };
            int[] test_program_11 = { 11 };
            int[] test_program_12 = { 12 };
            int[] test_program_13 = { 13 };
            int[] test_program_14 = { 14 };
            int[] test_program_15 = { 15 };
            int[] test_program_16 = { 16 };
            int[] test_program_17 = { 17 };
            int[] test_program_18 = { 18 };
            int[] test_program_19 = { 19 };
            int[] test_program_20 = { 20 };
            int[] test_program_21 = { 21 };
            int[] test_program_22 = { 22 };
            int[] test_program_23 = { 23 };
            int[] test_program_24 = { 24 };
            int[] test_program_25 = { 25 };
            int[] test_program_26 = { 26 };
            int[] test_program_27 = { 27 };
            int[] test_program_28 = { 28 };
            int[] test_program_29 = { 29 };
            int[] test_program_30 = { 30 };
            int[] test_program_31 = { 31 };
            int[] test_program_32 = { 32 };
            int[] test_program_33 = { 33 };
            int[] test_program_34 = { 34 };
            int[] test_program_35 = { 35 };
            int[] test_program_36 = { 36 };
            int[] test_program_37 = { 37 };
            int[] test_program_38 = { 38 };
            int[] test_program_39 = { 39 };
            int[] test_program_40 = { 40 };
            int[] test_program_41 = { 41 };
            int[] test_program_42 = { 42 };
            int[] test_program_43 = { 43 };
            int[] test_program_44 = { 44 };
            int[] test_program_45 = { 45 };
            int[] test_program_46 = { 46 };
            int[] test_program_47 = { 47 };
            int[] test_program_48 = { 48 };
            int[] test_program_49 = { 49 };
            int[] test_program_50 = { 50 };
            int[] test_program_51 = { 51 };
            int[] test_program_52 = { 52 };
            int[] test_program_53 = { 53 };
            int[] test_program_54 = { 54 };
            int[] test_program_55 = { 55 };
            int[] test_program_56 = { 56 };
            int[] test_program_57 = { 57 };
            int[] test_program_58 = { 58 };
            int[] test_program_59 = { 59 };
            int[] test_program_60 = { 60 };
            int[] test_program_61 = { 61 };
            int[] test_program_62 = { 62 };
            int[] test_program_63 = { 63 };
            int[] test_program_64 = { 64 };
            int[] test_program_65 = { 65 };
            int[] test_program_66 = { 66 };
            int[] test_program_67 = { 67 };
            int[] test_program_68 = { 68 };
            int[] test_program_69 = { 69 };
            int[] test_program_70 = { 70 };
            int[] test_program_71 = { 71 };
            int[] test_program_72 = { 72 };
            int[] test_program_73 = { 73 };
            int[] test_program_74 = { 74 };
            int[] test_program_75 = { 75 };
            int[] test_program_76 = { 76 };
            int[] test_program_77 = { 77 };
            int[] test_program_78 = { 78 };
            int[] test_program_79 = { 79 };
            int[] test_program_80 = { 80 };
            int[] test_program_81 = { 81 };
            int[] test_program_82 = { 82 };
            int[] test_program_83 = { 83 };
            int[] test_program_84 = { 84 };
            int[] test_program_85 = { 85 };
            int[] test_program_86 = { 86 };
            int[] test_program_87 = { 87 };
            int[] test_program_88 = { 88 };
            int[] test_program_89 = { 89 };
            int[] test_program_90 = { 90 };
            int[] test_program_91 = { 91 };
            int[] test_program_92 = { 92 };
            int[] test_program_93 = { 93 };
            int[] test_program_94 = { 94 };
            int[] test_program_95 = { 95 };
            int[] test_program_96 = { 96 };
            int[] test_program_97 = { 97 };
            int[] test_program_98 = { 98 };
            int[] test_program_99 = { 99 };
            int[] test_program_100 = { 100 };
            int[] test_program_101 = { 101 };
            int[] test_program_102 = { 102 };
            int[] test_program_103 = { 103 };
            int[] test_program_104 = { 104 };
            int[] test_program_105 = { 105 };
            int[] test_program_106 = { 106 };
            int[] test_program_107 = { 107 };
            int[] test_program_108 = { 108 };
            int[] test_program_109 = { 109 };
            int[] test_program_110 = { 110 };
            int[] test_program_111 = { 111 };
            int[] test_program_112 = { 112 };
            int[] test_program_113 = { 113 };
            int[] test_program_114 = { 114 };
            int[] test_program_115 = { 115 };
            int[] test_program_116 = { 116 };
            int[] test_program_117 = { 117 };
            int[] test_program_118 = { 118 };
            int[] test_program_119 = { 119 };
            int[] test_program_120 = { 120 };
            int[] test_program_121 = { 121 };
            int[] test_program_122 = { 122 };
            int[] test_program_123 = { 123 };
            int[] test_program_124 = { 124 };
            int[] test_program_125 = { 125 };
            int[] test_program_126 = { 126 };
            int[] test_program_127 = { 127 };
            int[] test_program_128 = { 128 };
            int[] test_program_129 = { 129 };
            int[] test_program_130 = { 130 };
            int[] test_program_131 = { 131 };
            int[] test_program_132 = { 132 };
            int[] test_program_133 = { 133 };
            int[] test_program_134 = { 134 };
            int[] test_program_135 = { 135 };
            int[] test_program_136 = { 136 };
            int[] test_program_137 = { 137 };
            int[] test_program_138 = { 138 };
            int[] test_program_139 = { 139 };
            int[] test_program_140 = { 140 };
            int[] test_program_141 = { 141 };
            int[] test_program_142 = { 142 };
            int[] test_program_143 = { 143 };
            int[] test_program_144 = { 144 };
            int[] test_program_145 = { 145 };
            int[] test_program_146 = { 146 };
            int[] test_program_147 = { 147 };
            int[] test_program_148 = { 148 };
            int[] test_program_149 = { 149 };
            int[] test_program_150 = { 150 };
            int[] test_program_151 = { 151 };
            int[] test_program_152 = { 152 };
            int[] test_program_153 = { 153 };
            int[] test_program_154 = { 154 };
            int[] test_program_155 = { 155 };
            int[] test_program_156 = { 156 };
            int[] test_program_157 = { 157 };
            int[] test_program_158 = { 158 };
            int[] test_program_159 = { 159 };
            int[] test_program_160 = { 160 };
            int[] test_program_161 = { 161 };
            int[] test_program_162 = { 162 };
            int[] test_program_163 = { 163 };
            int[] test_program_164 = { 164 };
            int[] test_program_165 = { 165 };
            int[] test_program_166 = { 166 };
            int[] test_program_167 = { 167 };
            int[] test_program_168 = { 168 };
            int[] test_program_169 = { 169 };
            int[] test_program_170 = { 170 };
            int[] test_program_171 = { 171 };
            int[] test_program_172 = { 172 };
            int[] test_program_173 = { 173 };
            int[] test_program_174 = { 174 };
            int[] test_program_175 = { 175 };
            int[] test_program_176 = { 176 };
            int[] test_program_177 = { 177 };
            int[] test_program_178 = { 178 };

            // The braces around this block keep its 179 locals out of the rest of Init; program 4
            // holds 179 one-ID lines in ascending order, from 0 to 178.
            int[][] Program_all_blocks = {
                test_program_0,  test_program_1,  test_program_2,  test_program_3,  test_program_4,  test_program_5,  test_program_6,
                test_program_7,  test_program_8,  test_program_9,  test_program_10,  test_program_11,  test_program_12,  test_program_13,
                test_program_14,  test_program_15,  test_program_16,  test_program_17,  test_program_18,  test_program_19,  test_program_20,
                test_program_21,  test_program_22,  test_program_23,  test_program_24,  test_program_25,  test_program_26,  test_program_27,
                test_program_28,  test_program_29,  test_program_30,  test_program_31,  test_program_32,  test_program_33,  test_program_34,
                test_program_35,  test_program_36,  test_program_37,  test_program_38,  test_program_39,  test_program_40,  test_program_41,
                test_program_42,  test_program_43,  test_program_44,  test_program_45,  test_program_46,  test_program_47,  test_program_48,
                test_program_49,  test_program_50,  test_program_51,  test_program_52,  test_program_53,  test_program_54,  test_program_55,
                test_program_56,  test_program_57,  test_program_58,  test_program_59,  test_program_60,  test_program_61,  test_program_62,
                test_program_63,  test_program_64,  test_program_65,  test_program_66,  test_program_67,  test_program_68,  test_program_69,
                test_program_70,  test_program_71,  test_program_72,  test_program_73,  test_program_74,  test_program_75,  test_program_76,
                test_program_77,  test_program_78,  test_program_79,  test_program_80,  test_program_81,  test_program_82,  test_program_83,
                test_program_84,  test_program_85,  test_program_86,  test_program_87,  test_program_88,  test_program_89,  test_program_90,
                test_program_91,  test_program_92,  test_program_93,  test_program_94,  test_program_95,  test_program_96,  test_program_97,
                test_program_98,  test_program_99,  test_program_100,  test_program_101,  test_program_102,  test_program_103,  test_program_104,
                test_program_105,  test_program_106,  test_program_107,  test_program_108,  test_program_109,  test_program_110,  test_program_111,
                test_program_112,  test_program_113,  test_program_114,  test_program_115,  test_program_116,  test_program_117,  test_program_118,
                test_program_119,  test_program_120,  test_program_121,  test_program_122,  test_program_123,  test_program_124,  test_program_125,
                test_program_126,  test_program_127,  test_program_128,  test_program_129,  test_program_130,  test_program_131,  test_program_132,
                test_program_133,  test_program_134,  test_program_135,  test_program_136,  test_program_137,  test_program_138,  test_program_139,
                test_program_140,  test_program_141,  test_program_142,  test_program_143,  test_program_144,  test_program_145,  test_program_146,
                test_program_147,  test_program_148,  test_program_149,  test_program_150,  test_program_151,  test_program_152,  test_program_153,
                test_program_154,  test_program_155,  test_program_156,  test_program_157,  test_program_158,  test_program_159,  test_program_160,
                test_program_161,  test_program_162,  test_program_163,  test_program_164,  test_program_165,  test_program_166,  test_program_167,
                test_program_168,  test_program_169,  test_program_170,  test_program_171,  test_program_172,  test_program_173,  test_program_174,
                test_program_175,  test_program_176,  test_program_177,  test_program_178,
            };

            // Added fifth, so it is programs[4].
            programs.Add(Program_all_blocks);
        }

        // complex program that requires a lot of config
        {
            // Trailing numbers give each line's position in ProgramComplex.
            int[] ProgramBegin = { GetID("BEGIN") }; // 0
            // REPEAT_WHILE carries the two condition IDs IN_FRONT and EMPTY_SQUARE on its own
            // line.
            int[] ProgramRepeatWhileInFrontEmptySquare = { GetID("REPEAT_WHILE"), GetID("IN_FRONT"), GetID("EMPTY_SQUARE") }; // 1
            // IF carries IN_FRONT and OBJECT_OBSTACLE as its condition on the same line.
            int[] ProgramIfInFrontObjectObstacle = { GetID("IF"), GetID("IN_FRONT"), GetID("OBJECT_OBSTACLE") }; // 2
            int[] ProgramStepDigit1 = { GetID("STEP"), GetID("DIGIT_1") }; // 3
            // JUMP, like PLACE and TURN_RIGHT, fills a line alone with no argument.
            int[] ProgramJump = { GetID("JUMP") }; // 4
            // The three END_IF_REPEAT lines at positions 10 to 12 match the three lines
            // REPEAT_WHILE, IF and REPEAT; ELSE_IF and ELSE have no closer of their own in this
            // program.
            int[] ProgramElseIfHereObjectActionable = { GetID("ELSE_IF"), GetID("HERE"), GetID("OBJECT_ACTIONABLE") }; // 5
            int[] ProgramPlace = { GetID("PLACE") }; // 6
            int[] ProgramElse = { GetID("ELSE") }; // 7
            // REPEAT carries DIGIT_4 on the same line, as STEP carries its digit.
            int[] ProgramRepeatDigit4 = { GetID("REPEAT"), GetID("DIGIT_4") }; // 8
            int[] ProgramTurnRight = { GetID("TURN_RIGHT") }; // 9
            // Three separate one-ID arrays with the same ID; only their names tell them apart.
            int[] ProgramEndIfFirst = { GetID("END_IF_REPEAT") }; // 10
            int[] ProgramEndIfSecond = { GetID("END_IF_REPEAT") }; // 11
            int[] ProgramEndIfThird = { GetID("END_IF_REPEAT") }; // 12
            int[] ProgramEnd = { GetID("END") }; // 13

            // Program 5: fourteen lines in the position order of the trailing comments, from BEGIN
            // to END.
            int[][] ProgramComplex = { ProgramBegin, ProgramRepeatWhileInFrontEmptySquare, ProgramIfInFrontObjectObstacle, ProgramStepDigit1, ProgramJump,
                ProgramElseIfHereObjectActionable, ProgramPlace, ProgramElse, ProgramRepeatDigit4, ProgramTurnRight, ProgramEndIfFirst, ProgramEndIfSecond,
                ProgramEndIfThird, ProgramEnd };

            // Added sixth, so it is programs[5].
            programs.Add(ProgramComplex);
        }

        // functions
        {
            // Unlike the others this program has no BEGIN or END; it starts with DEFINE_FUNCTION
            // naming FUNCTION_A and ends with END_FUNCTION.
            int[] ProgramDefAndCall = { GetID("DEFINE_FUNCTION"), GetID("FUNCTION_A") }; // 0
            // FOREVER stands where a digit count goes after REPEAT.
            int[] ProgramRepeatForever = { GetID("REPEAT"), GetID("FOREVER") }; // 1
            // CALL_FUNCTION names the same FUNCTION_A that the first line defines.
            int[] ProgramCallFunction = { GetID("CALL_FUNCTION"), GetID("FUNCTION_A") }; // 2
            int[] ProgramBreakFunction = { GetID("BREAK_FUNCTION") }; // 3
            // The only END_IF_REPEAT here, matching the single REPEAT line; END_FUNCTION after it
            // matches DEFINE_FUNCTION.
            int[] ProgramEndIf = { GetID("END_IF_REPEAT") }; // 4
            int[] ProgramEndFunction = { GetID("END_FUNCTION") }; // 5

            int[][] ProgramFunctionsOnly = { ProgramDefAndCall, ProgramRepeatForever, ProgramCallFunction, ProgramBreakFunction, ProgramEndIf, ProgramEndFunction };

            // Added last, so it is programs[6], the highest index the subclasses use.
            programs.Add(ProgramFunctionsOnly);
        }
    }

    /// <summary>
    /// Maps a block name such as STEP to an ID by asking blocksManager for the IDs with that name
    /// and taking the first, so Init must set blocksManager before any call. If several IDs share a
    /// name only the first is used, and an empty result makes the [0] index throw.
    /// </summary>
    protected int GetID(string name)
    {
        return blocksManager.getIDListByName(name)[0];
    }
}
