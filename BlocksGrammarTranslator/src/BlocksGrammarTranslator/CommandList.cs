using System.Text;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using BlocksGrammarTranslator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlocksGrammarTranslator
{
    
    /// <summary>
    /// Main class for the library. This class works as a method supplier and data controller for the context where the 
    /// library would be used. User simple enter the Program in numbers, the version of library to use, parse this code 
    /// and execute it with the NextOrder method.  If some response is required, you have to set the variable ConditionState
    /// before execute the NextOrder method.
    /// </summary>
    public class CommandList
    {
        /// <summary>
        /// The constant directly sent to the library from the blocks. In the librarys version 1.0 the program should be 
        /// a array where the first dimension is the actual line of code and the second dimension is the numeric format
        /// of the constant.
        /// </summary>
        ///         

        private int[][] program;
        private int numberOfLine;

        /// <summary>
        /// THis counter keep track of the actual line in the code that was execute. All programs in the library
        /// must have a finish call in the end, before that the NextOrder method is the responsable for get the next order in
        /// the library memory.
        /// </summary>
        private int orderCounter;
        private int startOrderCounter;


        /// <summary>
        /// This two data is responsable to register the actual state of the robot. The variable next contain the memory of the
        /// next step for the robot to move forward, backward or turn left/right. If some response is required, you have to set the variable ConditionState
        /// before execute the NextOrder method.
        /// </summary>
        /// 
        
        private bool moveForward = true;
        private int conditionState = -1; // -1 - unknow; 0 - false; 1 - true

        /// <summary>
        /// In the case if the readed program is incorrect or unknow, this variable return a string with the error message.
        /// </summary>
        private String errorMessage = "";

        /// <summary>
        /// The variable where the evaluate program is saved. The main function return the next step to be taken by the robot.
        /// </summary> 

        private List<InstructionLine> compiledProgram;
        private List<int> asmMemory;  /* asmMemory is responsable for saving the value of the physcal assembly memory to order things in the program. */
        private List<int> asmMemoryBackup; /* asmMemory is responsable for saving the inicial memory values to be used in the next runnings of the program  */

        private List<String> unrollingMethods = new List<string> { "Move" };
        private bool[] functionCounted;
        private int asmCounter = 0;
        private AST ast = null;
        private MarkerTranslator translator;


        //commandMessageTokens
        private Dictionary<String, String> messageTokens;

        //local variables control
        private Dictionary<String, int> variables;
        private Dictionary<String, int> variablesBackup;

        //functions control
        private Dictionary<String, int> functionsBegining;
        private Dictionary<String, int[][]> definedFunctions;

        private const int BLOCKS_LOOP = -2;

        //stack frame for local memory in functions
        private Stack<MemoryFrame> frames;

        //general error control
        private bool parseErrorDetected;
        private int actualParsedLine = 0;

        //loop/function recursion control
        private int maxRecursionIteration = 5;
        private int loopRecursionCounter = 0;
        private int nextOrderLoopIteration = 0;
        private const int MAX_ORDER_LOOP_ITERATION = 10;
        private int counterRecursionIteration = 0;
        private bool defineFunctionContext = false;

        /// <summary>
        /// The compilec version of the library.
        /// </summary>
        public string Version { get { return "1.0"; } }

        /// <summary>
        /// The constant directly sent to the library from the blocks. In the librarys version 1.0 the program should be 
        /// a array where the first dimension is the actual line of code and the second dimension is the numeric format
        /// of the constant.
        /// </summary>
        public int[][] Program {
            set
            {
                program = value;
                NumberOfLine = value.Length;
            }
        }

        public int NumberOfLine {
            get { return numberOfLine; }
            private set { numberOfLine = value; }
        }

        /// <summary>
        /// Function responsable to add tokens to be changed when the library return a message.
        /// </summary>
        public void addCommandMessageToken(String token, String message)
        {
            messageTokens.Add(token, message);
        }

        /// <summary>
        /// Function responsable to remove all adictional custom tokens.
        /// </summary>
        public void clearCommandMessageTokens()
        {
            messageTokens.Clear();
        }

        /// <summary>
        /// This variable need to be setted when there is the next instruction is a response to the context where
        /// this library was called. Like in a if statment we need to know if the expression if true or false
        /// to advance in the execution. 
        /// </summary> 
        public bool Response
        {
            set
            {
                if (value)
                    conditionState = 1;
                else
                    conditionState = 0;
            }
        }

        /// <summary>
        /// In the case if the readed program is incorrect or unknow, this variable return a string with the error message.
        /// </summary> 
        public String ErrorMessage
        {
            get { return errorMessage; }
            private set { errorMessage = value; }
        }

        /// <summary>
        /// Function reponsable to recover a funcion in the library to be display in the context of function in the variables.
        /// </summary> 
        public int[][] getFunction(String name)
        {
            return definedFunctions[name];
        }

        /// <summary>
        /// Default constructor for the library. This function initializes all the structs that might be useful.
        /// </summary> 
        public CommandList()
        {            
            compiledProgram = new List<InstructionLine>();
            asmMemory = new List<int>();
            translator = new MarkerTranslator();
            messageTokens = new Dictionary<string, string>();
            functionCounted = new bool[3];

            translator.messageTokens = messageTokens;
            translator.ErrorReporter.messageTokens = messageTokens;

            variables = new Dictionary<string, int>();
            definedFunctions = new Dictionary<string, int[][]>();
            functionsBegining = new Dictionary<string, int>();
            frames = new Stack<MemoryFrame>();
            actualParsedLine = 0;
        }

        /// <summary>
        /// The default function for translate the constants in the Program into assemblly code to the execution.
        /// </summary>
        public bool Parse()
        {
            // Everything from the previous parse is discarded first. Defined functions survive
            // because clear never touches definedFunctions.
            this.clear();

            int tamanhoArray = program != null ? program.Length : 0;

            // Function bodies are placed before the main program in the array given to the AST, so
            // their instructions are compiled first. COMMANDS then records where the main program
            // starts.
            foreach (int[][] function in definedFunctions.Values)
            {
                tamanhoArray += function.Length;
            }

            int[][] AST_translation_program = new int[tamanhoArray][];


            int j = 0;

            foreach (int[][] function in definedFunctions.Values)
            {
                foreach (int[] item in function)
                {
                    AST_translation_program[j++] = item;
                }
            }

            // program must have been set. A null program throws here, even though the size
            // calculation above tolerates null.
            foreach (int[] l in program)
            {
                AST_translation_program[j++] = l;
            }

            // numberOfLine counts only the main program's lines. Each called function adds its
            // length once during parseTree.
            numberOfLine = program.Length;

            this.ast = new AST(AST_translation_program, this.translator);
            AST_translation_program = null;

            if (translator.ErrorReporter.isError())
            {
                errorMessage = translator.ErrorReporter.getErrors();
                return false;
            }

            this.parseTree(ast.getNode());

            if (parseErrorDetected)
                return false;

            // Calls are pointed at their functions once all bodies are compiled, so a function
            // may call one whose body comes after its own.
            foreach (InstructionLine line in compiledProgram.Where(x => x.order == Instruction.FUN_CALL))
                line.jumpLine = functionsBegining[line.node.GetChild(0).Text];

            // Execution starts at the first instruction of the main program, not at index 0, which
            // holds the function bodies.
            orderCounter = startOrderCounter;
            // The memory snapshot taken after parsing is what Restart copies back, so each run
            // starts from the initial loop counters.
            asmMemoryBackup = new List<int>(asmMemory);
            variablesBackup = new Dictionary<String, int>(variables);

            return true;
        }


        /// <summary>
        /// This function add a new permanent function to the compiler. Function has to be named as A, B or C.
        /// </summary>
        public bool addFunction(String name, int[][] program)
        {
            // Only the three names A, B and C are accepted. The error text is looked up in
            // messageTokens, so the host must have added the "IncorrectFuncionName" token or a
            // KeyNotFoundException is thrown.
            if (name != "A" && name != "B" && name != "C")
            {
                errorMessage = messageTokens["IncorrectFuncionName"];
                return false;
            }

            // Adding an existing name replaces its body. The change takes effect only at the next
            // Parse.
            if (definedFunctions.ContainsKey(name))
            {
                definedFunctions.Remove(name);
            }

            definedFunctions.Add(name, program);

            return true;
        }

        public void removeFunction(String name)
        {
            definedFunctions.Remove(name);
        }

        public bool isFunctionDefined (String name)
        {
            return definedFunctions.ContainsKey(name);
        }

        public int MaxRecursionIteration
        {
            get { return maxRecursionIteration; }
            set { maxRecursionIteration = value; }
        }

        public void LoadConfiguration(String JSONString)
        {
            this.translator.LoadConfiguration(JSONString);
        }

        /// <summary>
        /// This function reset the local memory and the position counter to the first command.
        /// The compiled program is still saved and ready to be executed again.
        /// </summary> 
        public void Restart()
        {
            // The compiled instruction list is kept. Only the run-time state is reset, so the same
            // program can be executed again without parsing.
            orderCounter = startOrderCounter;
            conditionState = -1;
            // Memory is refilled from the snapshot. If Parse never succeeded, the snapshot is null
            // and memory stays empty.
            asmMemory.Clear();
            //service method to add the backup



            if (asmMemoryBackup != null)
                asmMemory.AddRange(asmMemoryBackup);
            if (variablesBackup != null)
                variables = new Dictionary<String, int>(variablesBackup);
            moveForward = true;

            frames.Clear();
            counterRecursionIteration = 0;
            nextOrderLoopIteration = 0;
        }

        /// <summary>
        /// Next order is the primary execution method for the lbirary. You should call this function after you call the parse and the 
        /// transtlation of the code. This function returns each step taken by the robot acording with the ASM code put into the exec_memory.        
        /// </summary>
        public Orders? NextOrder()
        {
            nextOrderLoopIteration = 0;

            // An empty compiled program, including one from a failed Parse, reports FINISH instead
            // of indexing into the list.
            if (compiledProgram.Count == 0)
                return Orders.FINISH;

            while (true)
            {
                // END and BREAK emit no order: jumpLine is where control resumes, so the loop
                // keeps walking until an instruction that produces an order is reached.
                if (compiledProgram[orderCounter].order == Instruction.END ||
                    compiledProgram[orderCounter].order == Instruction.BREAK)
                {
                    orderCounter = compiledProgram[orderCounter].jumpLine;
                    continue;
                }


                // COMPARE reads the answer the host set through Response. Only an explicit false
                // (0) takes the jump; true and the unknown state -1 both fall into the body.
                if (compiledProgram[orderCounter].order == Instruction.COMPARE)
                {
                    if (conditionState == 0)
                        orderCounter = compiledProgram[orderCounter].jumpLine;
                    else
                        orderCounter++;
                    continue;
                }


                // CALC evaluates its expression at run time. The magnitude is stored in the memory
                // slot named by jumpLine, and secondParameter points at the instruction whose
                // thirdParameter is flagged when the result is negative.
                if (compiledProgram[orderCounter].order == Instruction.CALC)
                {
                    int calc = evaluteExpression(compiledProgram[orderCounter].node);

                    // The slot always receives a non-negative count, for example -3 stores 3. The
                    // sign survives only through the flag set below, set again on every pass.
                    asmMemory[compiledProgram[orderCounter].jumpLine] = Math.Abs(calc);

                    compiledProgram[compiledProgram[orderCounter].secondParameter].thirdParameter = Math.Sign(calc) == -1 ? 1 : 0;

                    orderCounter++;
                    continue;
                }

                
                
                // A call that returns to the same line as the frame on top counts as one more
                // level of recursion. This counter is cleared only by Restart and by Parse.
                if (compiledProgram[orderCounter].order == Instruction.FUN_CALL)
                {
                    /* alguns blocos podem chamar a função recursivamente sem nem saber */
                    if (frames.Count > 0 && frames.Peek().returnLine == orderCounter + 1)
                        counterRecursionIteration++;

                    // The frame copies the variables and the memory, so END_FUN can restore the
                    // caller's state exactly as it was before the call.
                    frames.Push(new MemoryFrame(orderCounter + 1, new Dictionary<String, int>(variables), new List<int>(asmMemory)));


                    // The check runs after the push, so the error fires on the call that reaches
                    // maxRecursionIteration. With the default of 5, the fifth nested self-call
                    // stops the program.
                    if (counterRecursionIteration == maxRecursionIteration)
                    {
                        errorMessage = messageTokens["RecursionError"];
                        return Orders.ERROR;
                    }


                    orderCounter = compiledProgram[orderCounter].jumpLine;
                    continue;
                }


                if (compiledProgram[orderCounter].order == Instruction.END_FUN)
                {
                    // Pop assumes a matching FUN_CALL pushed a frame. Reaching END_FUN with an
                    // empty stack throws InvalidOperationException.
                    MemoryFrame frame = frames.Pop();
                    orderCounter = frame.returnLine;
                    variables = frame.variables;
                    asmMemory = frame.asmMemory;

                    continue;
                }


                if (compiledProgram[orderCounter].order == Instruction.INFINITY_LOOP)
                {
                    // An endless loop that comes round more than MAX_ORDER_LOOP_ITERATION times in
                    // one call without an order will never give one, so the program ends there.
                    if (++nextOrderLoopIteration > MAX_ORDER_LOOP_ITERATION)
                        return Orders.FINISH;

                    orderCounter++;
                    continue;
                }


                // Layout emitted by the parser: REPEAT, DECREASE, CHECK, then the body. After the
                // first increment, orderCounter points at DECREASE, and jumpLine on that
                // instruction is the counter's memory slot.
                if (compiledProgram[orderCounter].order == Instruction.REPEAT)
                {
                    orderCounter++;

                    int index = compiledProgram[orderCounter].jumpLine;
                    // Only Blocks repeat loops carry BLOCKS_LOOP. For those, orderCounter-2 is the
                    // CALC emitted just before REPEAT, and its thirdParameter flag marks a
                    // negative iteration count.
                    if (compiledProgram[orderCounter - 1].jumpLine == BLOCKS_LOOP && compiledProgram[orderCounter - 2].thirdParameter == 1)
                    {
                        ErrorMessage = messageTokens["LoopWithMinus"];
                        return Orders.ERROR;
                    }


                    // The counter is decremented before it is tested, so a count of n runs the
                    // body n times. With n = 2, the values go 1, 0, then -1, which exits.
                    asmMemory[index] = asmMemory[index] - 1;

                    orderCounter++;

                    // On a non-negative count, control skips CHECK into the body. Otherwise it
                    // follows CHECK's jumpLine, which points at the RESET after the loop's END.
                    if (asmMemory[index] >= 0)
                        orderCounter++;
                    else
                        orderCounter = compiledProgram[orderCounter].jumpLine;

                    continue;
                }


                // The variable name is stored as its ASCII code in secondParameter, for example
                // 'x' is 120, and it is turned back into a one-letter key here.
                if (compiledProgram[orderCounter].order == Instruction.SET) {
                    String variableName = ((char)compiledProgram[orderCounter].secondParameter).ToString();

                    // Like CALC, SET stores only the magnitude in memory. The sign goes to
                    // thirdParameter and to moveForward instead.
                    asmMemory[compiledProgram[orderCounter].jumpLine] = Math.Abs(variables[variableName]);

                    if (Math.Sign(variables[variableName]) == -1)
                        compiledProgram[orderCounter].thirdParameter = 1;

                    if (variables[variableName] >= 0)
                        moveForward = true;
                    else
                        moveForward = false;

                    orderCounter++;
                    continue;
                }


                if (compiledProgram[orderCounter].order == Instruction.RESET) {
                    int index = compiledProgram[orderCounter].jumpLine;
                    asmMemory[index] = compiledProgram[orderCounter].secondParameter;
                    orderCounter++;
                    continue;
                }


                if (compiledProgram[orderCounter].order == Instruction.MOVE) {
                    // The branches are tested in order. A plain unflagged move goes forward while
                    // moveForward holds (a constant count, jumpLine 0, ignores it), jumpLine == 1
                    // forces backward, and any other case falls through to backward.
                    if (compiledProgram[orderCounter].thirdParameter == 0 && (moveForward || compiledProgram[orderCounter].jumpLine == 0)) {
                        orderCounter++;
                        return Orders.FORWARD;
                    }
                    else if (compiledProgram[orderCounter].jumpLine == 1) {
                        orderCounter++;
                        return Orders.BACKWARD;
                    }
                    else if (compiledProgram[orderCounter].secondParameter == 1 && moveForward) {
                        orderCounter++;
                        return Orders.FORWARD;
                    }

                    orderCounter++;
                    return Orders.BACKWARD;
                }

                // UPDATE has no continue. Execution drops into the getOrder check on the next
                // instruction in the same pass.
                if (compiledProgram[orderCounter].order == Instruction.UPDATE)
                {
                    String variableName = ((char)compiledProgram[orderCounter].jumpLine).ToString();
                    variables[variableName] = evaluteExpression(compiledProgram[orderCounter].node);
                    orderCounter++;
                }

                // Instructions that map to no order, such as DECREASE and CHECK, are skipped here
                // only by the increment inside their own branch. Any other non-order instruction
                // without a branch makes this loop spin without advancing.
                if (this.getOrder(compiledProgram[orderCounter].order) != null)
                    break;
            }

            // Post-increment: the current instruction's order is returned, and the counter already
            // points at the next step for the following call.
            return this.getOrder(compiledProgram[orderCounter++].order);
        }

        /// <summary>
        /// Cleaning method to reset all atribures and structs in memory.
        /// </summary>
        private void clear()
        {
            startOrderCounter = 0;
            orderCounter = 0;
            compiledProgram.Clear();
            asmMemory.Clear();
            asmCounter = 0;
            ast = null;
            conditionState = -1;
            moveForward = true;
            errorMessage = "";
            translator.clear();
            variables.Clear();
            functionsBegining.Clear();
            parseErrorDetected = false;
            frames.Clear();
            counterRecursionIteration = 0;
            nextOrderLoopIteration = 0;
            actualParsedLine = 0;

            for (int i = 0; i < functionCounted.Length; i++)
            {
                functionCounted[i] = false;
            }
        }

        /// <summary>
        /// Function that make the main translations between the compiled AST tree with the aasembly machine.
        /// All the code statement is parsed in this function.
        /// </summary>
        private void parseTree(CommonTree node)
        {
            if (parseErrorDetected)
                return;

            switch (node.Type)
            {
                //chamada de função                
                case (BlocksGrammar.BlocksGrammarParser.FUNC_CALL):
                    {                        
                        CommonTree nameNode =  (CommonTree)node.GetChild(0);

                        if (this.unrollingMethods.Contains(nameNode.Text))
                        {                          
                            this.moveMethod(node);
                        }
                        else
                        { 
                            // Leave is accepted only with a MEASURE argument. Otherwise the error
                            // names the current top-level line, counted from 1.
                            if (nameNode.Text == "Leave" && ((CommonTree)node.GetChild(1)).Type != AntlrTranslator.MEASURE) {
                                parseErrorDetected = true;
                                errorMessage = messageTokens["InappriopriateBlockInLine"] + " " + (actualParsedLine+1) + "\n";
                                break;
                            }
                        
                            if (node.ChildCount > 1)
                            {
                                addInstruction(this.returnMethodCall(node.GetChild(0).Text), -1);

                                for (int i = 1, j = node.ChildCount; i < j; i++)
                                {
                                    parseTree((CommonTree)node.GetChild(i));
                                }
                            }
                            else
                            {
	                            node = (CommonTree)node.GetChild(0);

	                            addInstruction(this.returnMethodCall(node.Text), -1);
                            }
                        }
                    }
                    break;

                // COMMANDS marks where the main program begins. orderCounter equals the number of
                // instructions emitted so far.
                case (AntlrTranslator.COMMANDS):
                    startOrderCounter = orderCounter;
                    break;

                case (AntlrTranslator.STOP):

                    addInstruction(Instruction.FINISH, -1);
                    break;

                case (AntlrTranslator.MEASURE):
                    addInstruction(this.returnMethodCall(node.GetChild(0).Text), -1);
                    break;
                
                case (AntlrTranslator.VALUE):
                    parseTree((CommonTree)node.GetChild(0));

                    break;

                case (AntlrTranslator.COMPARISION):
                    addInstruction(this.returnMethodCall(node.GetChild(0).Text), -1);
                    addInstruction(this.returnMethodCall(node.GetChild(1).Text), -1);
                    break;

                case (AntlrTranslator.ELSE):
                    parseTree((CommonTree)node.GetChild(0));
                    break;

                case (AntlrTranslator.ELIF):
                    parseTree((CommonTree)node.GetChild(0));
                    break;

                case (AntlrTranslator.IF):
                    parseIfNode(node);
                    break;

                case (AntlrTranslator.WHILE):
                    parseWhileNode(node);
                    break;

                case (AntlrTranslator.REPEAT):
                    parseRepeatNode(node);
                    break;

                case (AntlrTranslator.INIT_VAR):
                    parseInitializationNode(node);
                    break;

                case (AntlrTranslator.MODIFY_VAR):
                    {
                        CommonTree varNameNode = (CommonTree)node.GetChild(0);
                        // Evaluated here only to report errors; UPDATE evaluates the expression
                        // again each time it runs.
                        evaluteExpression((CommonTree)node.GetChild(1));
                        // Variables are keyed by their first character only, stored as its ASCII
                        // code.
                        byte[] name = Encoding.ASCII.GetBytes(varNameNode.Text);

                        addInstruction(Instruction.UPDATE, (int)name[0], (CommonTree)node.GetChild(1));
                        break;
                    }

                case (AntlrTranslator.EXPRESSION):
                    evaluteExpression(node);
                    break;


                case (AntlrTranslator.BREAK):
                    // BREAK is accepted only inside a loop being parsed. Its jumpLine is patched
                    // later by setBreakJumpLine.
                    if (loopRecursionCounter == 0)
                    {
                        parseErrorDetected = true;
                        errorMessage = messageTokens["BreakError"].Replace("{BlockName}", messageTokens["BreakBlock"]);
                        break;
                    }

                    addInstruction(Instruction.BREAK, -1);
                    break;


                case (AntlrTranslator.FUNDEF_RET):
                    if (!defineFunctionContext)
                    {
                        errorMessage = messageTokens["FunReturnError"];
                        parseErrorDetected = true;
                        break;
                    }
                    addInstruction(Instruction.END_FUN, -1);
                    break;

                case (AntlrTranslator.FUN):
                    defineFunctionContext = true;
                    // A function's entry point is the index of its first instruction. Functions
                    // are parsed before the main program, so calls to them can find this index.
                    functionsBegining.Add(node.GetChild(0).Text, orderCounter);
                    parseTree((CommonTree)node.GetChild(1));
                    parseTree((CommonTree)node.GetChild(2));                    
                    break;

                case (AntlrTranslator.FUNDEF_NORET):
                    addInstruction(Instruction.END_FUN, -1);
                    defineFunctionContext = false; 
                    break;

                case (AntlrTranslator.PROG):
                    for (int i = 0, j = node.ChildCount; i < j; i++)
                    {
                        parseTree((CommonTree)node.GetChild(i));
                    }
                    break;

                case (AntlrTranslator.CALL_FUNC):
                    String funName = node.GetChild(0).Text;

                    if (funName != "A" && funName != "B" && funName != "C")
                    {
                        errorMessage = messageTokens["IncorrectFuncionName"];
                        parseErrorDetected = true;
                        break;
                    }

                    // The function's line count is added to NumberOfLine only on its first call.
                    // Later calls just emit another FUN_CALL.
                    if (definedFunctions.ContainsKey(funName))
                    {
                        if (!functionCounted[0] && funName == "A")
                        {
                            functionCounted[0] = true;
                            NumberOfLine += definedFunctions["A"].Length;
                        }
                        else if (!functionCounted[1] && funName == "B")
                        {
                            functionCounted[1] = true;
                            NumberOfLine += definedFunctions["B"].Length;
                        }
                        else if (!functionCounted[2] && funName == "C")
                        {
                            functionCounted[2] = true;
                            NumberOfLine += definedFunctions["C"].Length;
                        }

                        addInstruction(Instruction.FUN_CALL, -1, node);
                        break;
                    }

                    parseErrorDetected = true;
                    errorMessage = messageTokens["UndefinedFunction"].Replace("{funName}", funName.ToString());
                    break;
            }


            // Type 0 is the nil root that holds several top-level statements. The line counter
            // advances only for direct children of the root, so error messages can name the
            // top-level block.
            if (node.Type == 0)
            {
                for (int i = 0, j = this.ast.getChildCount(); i < j; i++)
                {                   
                    parseTree((CommonTree)node.GetChild(i));
                    if(node.Parent == null)
                        actualParsedLine++;
                }
            }
        }
        


        /// <summary>
        /// This function translate the move method with unconstant number of iteration in Blocks (variable and/or expression) to the 
        /// assemly code. 
        /// </summary>
        private void moveMethod(CommonTree node)
        {
            // Move cannot take an infinite count.
            if (((CommonTree)node.GetChild(1).GetChild(0)).Type == AntlrTranslator.INFINITY)
            {
                parseErrorDetected = true;
                errorMessage += messageTokens["InappriopriateBlockInLine"] + " " + (actualParsedLine + 1) + "\n";
                return;
            }

            // Any argument other than a plain variable is compiled with a CALC, so the count is
            // evaluated at run time.
            if (((CommonTree)node.GetChild(1).GetChild(0)).Type != AntlrTranslator.VARIABLE)
            {
                this.addMoveWithConstantIteration(node);
                return;
            }

            CommonTree variableNode = (CommonTree)node.GetChild(1).GetChild(0);
            if (node.GetChild(1).Type == AntlrTranslator.EXPRESSION && !variables.ContainsKey(variableNode.Text))
            {
                parseErrorDetected = true;
                errorMessage += messageTokens["NotDefinedVariable"].Replace("{VarName}", variableNode.Text) + "\n";
                return;
            }

            this.evaluteExpression((CommonTree)node.GetChild(1));
            // Each loop takes a new memory slot. asmCounter must stay equal to asmMemory.Count so
            // that position refers to the slot just added.
            asmMemory.Add(0);
            asmCounter++;

            byte[] variableName = Encoding.ASCII.GetBytes(node.GetChild(1).GetChild(0).Text);
            int position = asmCounter - 1;

            addInstruction(Instruction.SET, position, (int)variableName[0]);

            int repeatPosition = orderCounter;

            addInstruction(Instruction.REPEAT, -1);
            addInstruction(Instruction.DECREASE, position);

            int compare = orderCounter;

            addInstruction(Instruction.CHECK, position);
            addInstruction(Instruction.MOVE, -1, 1);
            addInstruction(Instruction.END, repeatPosition);
            // CHECK's jumpLine is patched to the index after END, which is where a finished loop
            // continues.
            compiledProgram[compare].jumpLine = orderCounter;
        }

        /// <summary>
        /// This function translates the method move with constant number of iteration in Block.
        /// </summary>
        private void addMoveWithConstantIteration(CommonTree node)
        {
            // The slot's initial value is 0, and RESET writes it back after the loop, so a later
            // pass through the same code sees a fresh count.
            asmMemory.Add(0);
            int value = asmMemory[asmCounter];
            asmCounter++;
            int calc = orderCounter; /* CALC instruction index */

            addInstruction(Instruction.CALC, asmCounter - 1, (CommonTree)node.GetChild(1));

            int repeatPosition = orderCounter;
            addInstruction(Instruction.REPEAT, -1);
            addInstruction(Instruction.DECREASE, asmCounter - 1);
            int compare = orderCounter;
            addInstruction(Instruction.CHECK, asmCounter - 1);

            // CALC flags the MOVE instruction that is emitted next, so a negative count turns each
            // step into a backward move.
            compiledProgram[calc].secondParameter = orderCounter;

            addInstruction(Instruction.MOVE, 0);
            addInstruction(Instruction.END, repeatPosition);
            addInstruction(Instruction.RESET, asmCounter - 1, value);

            // orderCounter-1 is RESET, so the loop exit still restores the slot.
            compiledProgram[compare].jumpLine = orderCounter - 1;
        }

        /// <summary>
        /// This function translate the Move, TurnLeft and TurnRight methods with variable parameter inside
        /// the Blocks version. This parameter for this functions can assume positive or negative values.        
        /// </summary>
        private void methodWithVariable(CommonTree node) {
            CommonTree child = (CommonTree)node.GetChild(1);
            node = (CommonTree)node.GetChild(0);

            if (variables.ContainsKey(child.GetChild(0).Text)) {
                String funcionName = node.Text;
                byte[] name = Encoding.ASCII.GetBytes(child.GetChild(0).Text);

                if (funcionName == "Move" && variables[child.GetChild(0).Text] >= 0) {
                    funcionName = "forward";
                    addInstruction(this.returnMethodCall(funcionName), -1, (int)name[0]);
                    return;
                }

                funcionName = "backward";

                addInstruction(this.returnMethodCall(funcionName), -1, (int)name[0]);
            }
        }

        /// <summary>
        /// A recursively-descending function that check if an expression is syntactically correct.
        /// An expression can be an simple operand or a complex operand composed by unital expressions.
        /// </summary>
        private int evaluteExpression(CommonTree node)
        {

            switch (node.Type)
            {
                case (AntlrTranslator.NEG):
                    return -1 * evaluteExpression((CommonTree)node.GetChild(0));

                case (AntlrTranslator.OPEN_PAR):
                    return evaluteExpression((CommonTree)node.GetChild(0));

                case (AntlrTranslator.NUMBER):
                    return int.Parse(node.Text);

                case (AntlrTranslator.VARIABLE):  /* if constant is variable */

                    // Only x and y are valid variable names.
                    if (node.Text != "x" && node.Text != "y")
                    {
                        parseErrorDetected = true;
                        errorMessage = messageTokens["IncorrectVarName"];
                        return 0;
                    }

                    if (!variables.ContainsKey(node.Text))
                    {
                        parseErrorDetected = true;
                        errorMessage = messageTokens["NotDefinedVariable"].Replace("{VarName}", node.Text);
                        return 0;
                    }

                    // Variables are resolved with their current values: the initial ones while
                    // parsing, the ones the program has set when CALC or UPDATE runs.
                    return variables[node.Text];

                case (AntlrTranslator.SUM):
                    return evaluteExpression((CommonTree)node.GetChild(0)) + evaluteExpression((CommonTree)node.GetChild(1));

                case (AntlrTranslator.SUB):
                    return evaluteExpression((CommonTree)node.GetChild(0)) - evaluteExpression((CommonTree)node.GetChild(1));

                case (AntlrTranslator.EXPRESSION):
                    int children = node.ChildCount;
                    int sum = 0;

                    for (int i = 0; i < children; i++)
                    {
                        sum += evaluteExpression((CommonTree)node.GetChild(i));
                    }

                    return sum;

                default:
                    parseErrorDetected = true;
                    errorMessage += messageTokens["InappriopriateBlockInLine"] + " " + (actualParsedLine + 1) + "\n";
                    return 0;
            }
        }

        /// <summary>
        /// A function for parse the if node and its dependencies in the program.
        /// </summary>
        private void parseIfNode(CommonTree node)
        {
            List<int> endPositions = new List<int>();

            // The condition instructions are emitted before COMPARE, which tests the host's answer
            // to the last sensor order.
            parseTree((CommonTree)node.GetChild(0));

            addInstruction(Instruction.COMPARE, -1);

            int firstCompare = orderCounter - 1;
            parseTree((CommonTree)node.GetChild(1));
            // After a true branch, this END must skip every elif and else part. Its target is
            // patched at the end of this method.
            addInstruction(Instruction.END, orderCounter + 1);

            /* first end is where the if statment should jmp when the condition is true */
            endPositions.Add(orderCounter - 1);

            int end = orderCounter;
            // A false condition jumps just past the END, to the first elif or else.
            compiledProgram[firstCompare].jumpLine = end;

            for (int i = 2; i < node.ChildCount; i++)
            {
                CommonTree child = ((CommonTree)node.GetChild(i));

                if (child.Type == AntlrTranslator.ELIF)
                {
                    for (int j = 0; j < child.ChildCount; j++)
                    {
                        parseTree((CommonTree)child.GetChild(j));

                        if (((CommonTree)child.GetChild(j)).Type == AntlrTranslator.COMPARISION)
                        {
                            addInstruction(Instruction.COMPARE, -1);
                            firstCompare = orderCounter - 1;
                        }

                        if (j == child.ChildCount - 1)
                        {
                            // A false elif condition jumps past the END added next.
                            compiledProgram[firstCompare].jumpLine = orderCounter + 1;
                            addInstruction(Instruction.END, -1);
                            endPositions.Add(orderCounter - 1);
                        }
                    }
                }
            }

            if (((CommonTree)node.GetChild(node.ChildCount - 1)).Type == AntlrTranslator.ELSE)
            {
                parseTree((CommonTree)node.GetChild(node.ChildCount - 1));
                addInstruction(Instruction.END, orderCounter + 1);
            }

            // Every branch-ending END is pointed at the first instruction after the whole if.
            foreach (int fix in endPositions)
            {
                compiledProgram[fix].jumpLine = orderCounter;
            }
        }

        /// <summary>
        /// A function for parse the initialization variable node and its dependencies in the program.
        /// </summary>
        private void parseInitializationNode(CommonTree node)
        {
            CommonTree varNameNode = (CommonTree)node.GetChild(0);
            // The value is fixed at parse time. Redefining a variable is an error, not an update.
            int value = evaluteExpression((CommonTree)node.GetChild(1));

            if (variables.ContainsKey(varNameNode.Text))
            {
                parseErrorDetected = true;
                errorMessage = messageTokens["VariableAlreadyDefined"].Replace("{VarName}", varNameNode.Text);
                return;
            }

            variables.Add(varNameNode.Text, value);
        }

        /// <summary>
        /// A function with the specific instructions for the translation of the while node in Blocks
        /// </summary>
        private void parseWhileNode(CommonTree node)
        {
            loopRecursionCounter++;

            /* same as if */
            parseTree((CommonTree)node.GetChild(0));
            addInstruction(Instruction.COMPARE, -1);
            int firstCompare = orderCounter - 1;
            parseTree((CommonTree)node.GetChild(1));

            // The loop END jumps back to firstCompare-2, which assumes the condition emitted
            // exactly two instructions, as COMPARISION does.
            addInstruction(Instruction.END, firstCompare - 2);

            int end = orderCounter;

            /* notice we are with +1*/
            compiledProgram[firstCompare].jumpLine = end;

            setBreakJumpLine(firstCompare - 2);
            loopRecursionCounter--;
        }

        /// <summary>
        /// A function with the specific instructions for the translation of the repeat node in Blocks
        /// </summary>
        private void parseRepeatNode(CommonTree node)
        {
            loopRecursionCounter++;

            CommonTree iterationNode = (CommonTree)node.GetChild(0);

            if (((CommonTree)iterationNode.GetChild(0)).Type == AntlrTranslator.INFINITY)
            {
                infinityLoop(node);
                loopRecursionCounter--;
                return;
            }

            // A negative constant count is rejected at parse time. Counts that depend on variables
            // are checked at run time through the CALC flag.
            if (evaluteExpression(iterationNode) < 0)
            {
                parseErrorDetected = true;
                errorMessage = messageTokens["LoopWithMinus"];
                loopRecursionCounter--;
                return;
            }

            asmMemory.Add(0);
            int value = asmMemory[asmCounter];
            int position = asmCounter;
            asmCounter++;
            addInstruction(Instruction.CALC, asmCounter - 1, iterationNode);
            // The CALC flags itself, where REPEAT reads a negative count.
            compiledProgram[orderCounter - 1].secondParameter = orderCounter - 1;

            int repeatPosition = orderCounter;
            /* This -2 is unique for a Blocks translation */
            addInstruction(Instruction.REPEAT, BLOCKS_LOOP);
            addInstruction(Instruction.DECREASE, position);

            int compare = orderCounter;
            addInstruction(Instruction.CHECK, position);
            parseTree((CommonTree)node.GetChild(1));

            addInstruction(Instruction.END, repeatPosition);
            addInstruction(Instruction.RESET, position, value);

            // CHECK exits to the RESET instruction.
            compiledProgram[compare].jumpLine = orderCounter - 1;

            setBreakJumpLine(repeatPosition);
            loopRecursionCounter--;
        }

        private void infinityLoop(CommonTree node)
        {
            int repeatPosition = orderCounter;
            addInstruction(Instruction.INFINITY_LOOP, -1);
            parseTree((CommonTree)node.GetChild(1));
            addInstruction(Instruction.END, repeatPosition);

            setBreakJumpLine(repeatPosition);
        }

        private void setBreakJumpLine(int repeatPosition)
        {
            // Every BREAK within the loop's range that no inner loop has patched yet is sent to the
            // instruction after the loop.
            for (int i = repeatPosition; i < orderCounter; i++)
            {
                if (compiledProgram[i].order == Instruction.BREAK && compiledProgram[i].jumpLine == -1)
                    compiledProgram[i].jumpLine = orderCounter;
            }
        }

        /// <summary>
        /// This function unrolling a method call from the Blocks in different calls to the ASM.
        /// For example a Move(5) call is translated to five Move().
        /// </summary>
        private void unrollMethod(CommonTree node)
        {
            int iterations = evaluteExpression((CommonTree)node.GetChild(1));
            node = (CommonTree)node.GetChild(0);
            String function = node.Text;

            // A count of zero leaves the name as Move, and no instruction is emitted.
            if (function == "Move" && iterations > 0)
            {
                function = "forward";
            }
            else if (function == "Move" && iterations < 0)
            {
                function = "backward";
            }

            for (int i = 0; i < Math.Abs(iterations); i++)
            {
                addInstruction(this.returnMethodCall(function), -1);
            }
        }

        /// <summary>
        /// Functions for returning the numeric representation of the Blocks functions in conjunct with a constant parameter.        
        /// </summary>
        private Instruction? returnMethodCall(String method)
        {
            if (method.CompareTo("forward") == 0)
                return Instruction.FORWARD;

            if (method.CompareTo("left") == 0)
                return Instruction.LEFT;

            if (method.CompareTo("right") == 0)
                return Instruction.RIGHT;

            if (method.CompareTo("front") == 0)
                return Instruction.FRONT;

            if (method.CompareTo("back") == 0)
                return Instruction.BACK;

            if (method.CompareTo("backward") == 0)
                return Instruction.BACKWARD;

            if (method.CompareTo("isEmpty") == 0)
                return Instruction.IS_EMPTY;

            if (method.CompareTo("jump") == 0)
                return Instruction.JUMP;

            if (method.CompareTo("TurnLeft") == 0)
                return Instruction.TURN_LEFT;

            if (method.CompareTo("TurnRight") == 0)
                return Instruction.TURN_RIGHT;

            if (method.CompareTo("Pick") == 0)
                return Instruction.PICK;

            if (method.CompareTo("Beaver1") == 0)
                return Instruction.BEAVER_1;

            if (method.CompareTo("Beaver2") == 0)
                return Instruction.BEAVER_2;

            if (method.CompareTo("Beaver3") == 0)
                return Instruction.BEAVER_3;

            if (method.CompareTo("Scottie") == 0)
                return Instruction.SCOTTIE;

            if (method.CompareTo("Leave") == 0)
                return Instruction.LEAVE;

            if (method.CompareTo("Hill") == 0)
                return Instruction.HILL;

            if (method.CompareTo("Use") == 0)
                return Instruction.USE;

            if (method.CompareTo("IsObstacle") == 0)
                return Instruction.IS_OBSTACLE;

            if (method.CompareTo("isPickable") == 0)
                return Instruction.IS_PICKABLE;

            if (method.CompareTo("isActionable") == 0)
                return Instruction.IS_ACTIONABLE;

            if (method.CompareTo("here") == 0)
                return Instruction.HERE;

            if (method.CompareTo("EnvelopeA") == 0)
                return Instruction.ENVELOPE_A;

            if (method.CompareTo("EnvelopeB") == 0)
                return Instruction.ENVELOPE_B;

            if (method.CompareTo("Draw") == 0)
                return Instruction.DRAW;

            // Unknown names give null. An instruction added with null maps to no order.
            return null;
        }

        /// <summary>
        /// This function is an utility for add ASM instructions in the compiled program, whithout a parameter.
        /// The index for the next position is also increased.
        /// </summary>
        private void addInstruction(Instruction? instruction, int parameter)
        {
            // orderCounter is incremented with every add, so during parsing it always equals the
            // index the next instruction will get.
            this.compiledProgram.Add(new InstructionLine(instruction, parameter));
            orderCounter++;
        }

        /// <summary>
        /// This function is an utility for add ASM instructions in the compiled program, with two integer parameters.
        /// The index for the next position is also increased.
        /// </summary>
        private void addInstruction(Instruction? instruction, int firstParameter, int secondParameter)
        {
            this.compiledProgram.Add(new InstructionLine(instruction, firstParameter, secondParameter));
            orderCounter++;
        }

        /// <summary>
        /// This function is an utility for add ASM instructions in the compiled program, with one integer parameter and a common tree node.
        /// The index for the next position is also increased.
        /// </summary>
        private void addInstruction(Instruction? instruction, int secondPosition, CommonTree node)
        {
            this.compiledProgram.Add(new InstructionLine(instruction, secondPosition, 0, node));
            orderCounter++;
        }

        /// <summary>
        /// Function utility for return the simplified assembly instructions calls. 
        /// </summary>
        private Orders? getOrder(Instruction? instruction)
        {
            switch (instruction)
            {
                
                case (Instruction.FORWARD):
                    return Orders.FORWARD;
                case (Instruction.LEFT):
                    return Orders.LEFT;
                case (Instruction.RIGHT):
                    return Orders.RIGHT;
                case (Instruction.BACKWARD):
                    return Orders.BACKWARD;
                case (Instruction.IS_EMPTY):
                    return Orders.IS_EMPTY;
                case (Instruction.JUMP):
                    return Orders.JUMP;
                case (Instruction.FINISH):
                    return Orders.FINISH;
                case (Instruction.HILL):
                    return Orders.HILL;
                case (Instruction.FRONT):
                    return Orders.FRONT;
                case (Instruction.BACK):
                    return Orders.BACK;
                case (Instruction.TURN_LEFT):
                    return Orders.TURN_LEFT;
                case (Instruction.TURN_RIGHT):
                    return Orders.TURN_RIGHT;
                case (Instruction.PICK):
                    return Orders.PICK;
                case (Instruction.BEAVER_1):
                    return Orders.BEAVER_1;
                case (Instruction.BEAVER_2):
                    return Orders.BEAVER_2;
                case (Instruction.BEAVER_3):
                    return Orders.BEAVER_3;
                case (Instruction.SCOTTIE):
                    return Orders.SCOTTIE;
                case (Instruction.LEAVE):
                    return Orders.LEAVE;
                case (Instruction.USE):
                    return Orders.USE;
                case (Instruction.IS_OBSTACLE):
                    return Orders.IS_OBSTACLE;
                case (Instruction.IS_PICKABLE):
                    return Orders.IS_PICKABLE;
                case (Instruction.IS_ACTIONABLE):
                    return Orders.IS_ACTIONABLE;
                case (Instruction.HERE):
                    return Orders.HERE;
                case (Instruction.ENVELOPE_A):
                    return Orders.ENVELOPE_A;
                case (Instruction.ENVELOPE_B):
                    return Orders.ENVELOPE_B;
                case (Instruction.DRAW):
                    return Orders.DRAW;
            }

            return null;
        }

	}
}
