/*
 * Declares the internal Instruction enum, the system's own instruction set that InstructionLine
 * stores as its nullable order. Values are numbered from 0 upward in declaration order.
 */
using System;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using BlocksGrammar;

using System.Runtime.Serialization.Json;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BlocksGrammarTranslator
{
    // Enum z rozkazami wewnętrza sytemu
    internal enum Instruction {
        /// <summary>
        /// COMPARE is 0; inserting or reordering members shifts the underlying value of every
        /// member after that point.
        /// </summary>
        COMPARE, DECREASE, CHECK, RESET, REPEAT, FINISH, END, LEFT, RIGHT, BACKWARD, IS_EMPTY, JUMP, FORWARD, FRONT, BACK, TURN_LEFT, TURN_RIGHT, PICK, BEAVER_1, BEAVER_2, BEAVER_3, SCOTTIE, LEAVE, USE, IS_OBSTACLE, IS_PICKABLE, IS_ACTIONABLE, HERE, INFINITY_LOOP, BREAK, ENVELOPE_A, ENVELOPE_B, END_FUN, FUN_CALL, MOVE, SET, UPDATE, DRAW, CALC, HILL
    };
}
