/*
 * Holds two plain data records: MemoryFrame keeps a return line together with references to a
 * name-to-integer variable map and an integer list, and InstructionLine pairs an optional
 * Instruction with its operands and an optional tree node. Neither type does more than store what
 * its constructor receives. All fields are public and mutable, so any holder can change them after
 * construction.
 */
using System.Collections.Generic;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using BlocksGrammar;

using System.Runtime.Serialization.Json;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BlocksGrammarTranslator
{
    // Pomocnicza klasa przechowująca informację o zmiannych środowiska przed i po wykonaniu przez robota instrukcji
    internal class MemoryFrame
    {
        public int returnLine;
        public Dictionary<string, int> variables;
        public List<int> asmMemory;

        public MemoryFrame(int returnLine, Dictionary<string, int> variables, List<int> asmMemory)
        {
            this.returnLine = returnLine;
            this.variables = variables;
            this.asmMemory = asmMemory;
        }

    }
    // Pomocnicza klasa przechowująca informację o rozkazie wykonywanym przez robota
    internal class InstructionLine
    {

        public Instruction? order;
        public int jumpLine;
        /// <summary>
        /// Set to -1 by the two-argument constructor as its "no second operand" value.
        /// </summary>
        public int secondParameter;
        /// <summary>
        /// No constructor assigns this, so it stays at the int default of 0.
        /// </summary>
        public int thirdParameter;
        /// <summary>
        /// Only the four-argument constructor sets this; otherwise it stays null.
        /// </summary>
        public CommonTree node;

        public InstructionLine(Instruction? order, int firstParameter)
        {
            this.order = order;
            jumpLine = firstParameter;
            secondParameter = -1;
        }

        public InstructionLine(Instruction? order, int firstParameter, int secondParameter)
        {
            this.order = order;
            jumpLine = firstParameter;
            this.secondParameter = secondParameter;
        }

        public InstructionLine(Instruction? order, int firstParameter, int secondParameter, CommonTree thirdParameter)
        {
            this.order = order;
            jumpLine = firstParameter;
            this.secondParameter = secondParameter;
            node = thirdParameter;
        }

    }

}
