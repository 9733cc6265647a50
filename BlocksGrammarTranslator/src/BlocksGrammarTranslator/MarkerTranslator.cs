/*
 * Turns a program given as rows of integer block ids into source text, parses that text with the
 * ANTLR-generated BlocksGrammarParser and returns the resulting tree. A JSON configuration maps
 * each id to its Text and optional Type, Parameter and ReverseParameter entries, so
 * LoadConfiguration must run before translate, and messageTokens must be set before any error can
 * be reported. In each row, the first block typed function, loop or variable passes the whole row
 * to addMethod, addLoop or addVariable, which append to the shared code field. Translation and
 * parser errors go to the same CodeErrorReporter, which keeps accumulating until clear is called.
 */
using System;
using System.Collections.Generic;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using BlocksGrammar;

using System.Runtime.Serialization.Json;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BlocksGrammarTranslator
{
    // Klasa odpowiedzialna za tłumaczenie kodu użytkownika w formie bloków na kod programu w formie ANTLR
    public class MarkerTranslator
    {
        private JsonTextReader reader;
        /// <summary>
        /// Keyed by block id as a string; it stays null until LoadConfiguration runs.
        /// </summary>
        private JObject JSONData;

        private const string MARKER_TYPE = "Type";
        private const string FUNTION_TYPE = "function";
        private const string LOOP_TYPE = "loop";
        private const string DIGIT_TYPE = "digit";
        private const string PARAMETER_TYPE = "Parameter";
        private const string REVERSE_PARAMETER = "ReverseParameter";
        private const string VARIABLE_TYPE = "variable";

        /// <summary>
        /// Set by a function block whose ReverseParameter is true; while set, nested calls skip
        /// their parameter-count checks.
        /// </summary>
        private bool reverseParameter = false;
        private string code = "";

        public Dictionary<string, string> messageTokens;

        private CodeErrorReporter errorReporter;
        public CodeErrorReporter ErrorReporter
        {
            get
            {
                return errorReporter;
            }
            private set{
                errorReporter = value;
            }
        }

        /// <summary>
        /// 1-based row number used in error messages; only clear resets it, so a second translate
        /// without clear keeps counting.
        /// </summary>
        private int lineCounter = 1;

        public MarkerTranslator()
        {
            errorReporter = new CodeErrorReporter();
        }

        // Wczytaj konfigurację
        public void LoadConfiguration(string JSONString)
        {
            JSONData = JObject.Parse(JSONString);
        }

        // Wejście programu
        public CommonTree translate(int[][] program)
        {
            BlocksGrammarParser parser = new BlocksGrammarParser
                (new CommonTokenStream(new BlocksGrammarLexer(
                    new ANTLRStringStream(parseToCode(program)))));
            parser.setErrorReporter(errorReporter);

            // Nothing here checks the reporter, so callers inspect ErrorReporter.isError()
            // themselves.
            return parser.program().Tree;
        }

        // Wyczyść informację o błędzie i kod programu
        public void clear()
        {
            lineCounter = 1;
            code = "";
            errorReporter.clear();
        }

        // Dokonaj tłumaczenia instrukcji programu
        private string parseToCode(int[][] program)
        {
            // Only the text is reset here; lineCounter is left unchanged.
            code = "";

            for (int i = 0; i < program.Length; i++)
            {
                int[] line = program[i];
                for (int j = 0; j < line.Length; j++)
                {
                    int block = line[j];
                    // Every id must be a key in the configuration; a missing one returns null and
                    // the next SelectToken call throws.
                    JToken command = JSONData[block.ToString()];

                    // The handler receives the whole row, and the following break ends the row
                    // after the handler returns.
                    if (command.SelectToken(MARKER_TYPE) != null && command.SelectToken(MARKER_TYPE).ToString() == FUNTION_TYPE)
                    {
                        addMethod(line, command);
                        break;
                    }
                    else if (command.SelectToken(MARKER_TYPE) != null && command.SelectToken(MARKER_TYPE).ToString() == LOOP_TYPE)
                    {
                        addLoop(line, command);
                        break;
                    }
                    else if (command.SelectToken(MARKER_TYPE) != null && command.SelectToken(MARKER_TYPE).ToString() == VARIABLE_TYPE)
                    {
                        addVariable(line, command);
                        break;
                    }
                    else
                    {
                        // Plain blocks are concatenated with no separator.
                        code += command.SelectToken("Text").ToString();
                    }
                }
                // Every row ends with a newline, so text line N corresponds to row N.
                code += "\n";
                lineCounter += 1;
            }
            return code;
        }

        // Dodaj zmienną my lub your
        private void addVariable(int[] line, JToken mar)
        {
            for (int i = 0; i < line.Length; i++)
            {
                JToken token = JSONData[line[i].ToString()];
                // With Types variable, digit, digit and Texts "my", "1", "2", the row becomes "my
                // 12": only a typed block that is not a digit gets a trailing space, and never the
                // last block.
                code += token.SelectToken("Text").ToString();

                if (i < line.Length - 1)
                {
                    if (token.SelectToken(MARKER_TYPE) != null && token.SelectToken(MARKER_TYPE).ToString() != DIGIT_TYPE)
                    {
                        code += " ";
                    }
                }
            }
        }

        // Dodaj blok pętli
        private void addLoop(int[] line, JToken mar)
        {
            int counter = 0;
            for (int i = 0; i < line.Length - counter; i++)
            {
                JToken command = JSONData[line[i].ToString()];

                if (command.SelectToken(MARKER_TYPE) != null && command.SelectToken(MARKER_TYPE).ToString() == FUNTION_TYPE)
                {
                    // The call gets the row minus its first block, and the break stops the loop,
                    // so the call consumes the rest of the row.
                    int[] childLine = new int[line.Length - 1];
                    Array.Copy(line, 1, childLine, 0, line.Length - 1);
                    addMethod(childLine, command);
                    code += " ";
                    break;
                }
                else
                {
                    code += command.SelectToken("Text").ToString();
                    // Digits are glued together while other typed blocks get a space, so a loop
                    // block "repeat" followed by digits 1 and 0 gives "repeat 10 do".
                    if(command.SelectToken(MARKER_TYPE) != null && command.SelectToken(MARKER_TYPE).ToString() != DIGIT_TYPE)
                    {
                        code += " ";
                    }
                }
            }
            // Every loop header ends with " do"; after a function call there are two spaces before
            // it.
            code += " do";
        }

        // Dodaj blok funkcji
        private void addMethod(int[] line, JToken mar)
        {
            code += mar.SelectToken("Text");
            code += "(";

            // Parameter is read without a null check, so every function entry in the configuration
            // must define it.
            if (mar.SelectToken(PARAMETER_TYPE).ToObject<bool>() && line.Length < 2 && !reverseParameter)
            { 
                // An error does not stop output; the call text is still emitted.
                errorReporter.reportError(messageTokens["ErrorInLine2"].Replace("{lineNumber}", lineCounter.ToString())+ messageTokens["MissingBlockInFun"] + ".", false);
            }
            if (!mar.SelectToken(PARAMETER_TYPE).ToObject<bool>() && line.Length > 1 && !reverseParameter)
            {
                errorReporter.reportError(messageTokens["ErrorInLine2"].Replace("{lineNumber}", lineCounter.ToString()) + messageTokens["CannotHasParameter"] + ".", false);
            }

            // The flag is set only after this call's own checks, so it relaxes only calls nested
            // inside this one.
            if (mar.SelectToken(REVERSE_PARAMETER) != null && mar.SelectToken(REVERSE_PARAMETER).ToObject<bool>())
            {
                reverseParameter = true;
            }

            JToken firstParam;
            string type = "";
            // The Type of the first parameter becomes the type every later plain parameter must
            // match; if that block has no Type, no matching is done.
            if (line.Length > 1)
            {
                firstParam = JSONData[line[1].ToString()];
                if (firstParam.SelectToken(MARKER_TYPE) != null)
                { 
                    type = firstParam.SelectToken(MARKER_TYPE).ToString();
                }
            }


            for (int i = 1; i < line.Length; i++)
            {
                JToken command = JSONData[line[i].ToString()];

                if (command.SelectToken(MARKER_TYPE) != null && command.SelectToken(MARKER_TYPE).ToString() == FUNTION_TYPE)
                {
                    // The nested call takes the rest of the row from position i; an exception
                    // there is reported as an error in this line.
                    int[] childLine = new int[line.Length - i];
                    try
                    {
                        Array.Copy(line, i, childLine, 0, line.Length - i);
                        addMethod(childLine, command);
                    }catch(Exception)
                    {
                        errorReporter.reportError(messageTokens["ErrorInLine2"].Replace("{lineNumber}", lineCounter.ToString()), false);
                    }
                    // The nested call closes its own parenthesis before the outer one closes, so
                    // ids f, g, x give "f(g(x))".
                    break;
                }
                else
                {
                    if (type != "")
                    {
                        if (command.SelectToken(MARKER_TYPE) == null || type != command.SelectToken(MARKER_TYPE).ToString())
                        {
                            // A mismatched block, including one with no Type, is reported and its
                            // text is left out of the call.
                            errorReporter.reportError(messageTokens["ErrorInLine2"].Replace("{lineNumber}", lineCounter.ToString()), false);
                            continue;
                        }
                    }

                    code += command.SelectToken("Text").ToString();
                }
            }

            code += ")";
            // Every call clears the flag on exit, nested ones included, so it never carries over
            // into the next row.
            reverseParameter = false;
        }

    }
}
