/*
 * Collects error messages as strings and offers them back as console output, a newline-joined
 * string or a yes/no flag until clear empties the list. reportError either rewrites a parser
 * message into localized text using messageTokens or stores a ready-made message unchanged.
 * messageTokens must be assigned before any call with useNormal set to true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlocksGrammarTranslator
{
    // Klasa reprezetująca raport błędów
    public class CodeErrorReporter : BlocksGrammar.BlocksGrammarParser.IErrorReporter
    {
        private List<string> data = new List<string>();
        public Dictionary<string, string> messageTokens;

        public void reportError(string error, bool useNormal)
        {

            if (useNormal)
            {
                string errorLine = error.Substring(5, error.IndexOf(":") - 5);
                string message = messageTokens["ErrorInLine2"].Replace("{lineNumber}", errorLine);

                // The two checks are independent, so a message matching both gets both block hints
                // appended.
                if (error.Contains("expecting Stop"))
                {
                    message += messageTokens["CannotFindBlock"].Replace("{blockName}", messageTokens["StopBlock"]);
                }
                if (error.Contains("missing Start"))
                {
                    message += messageTokens["CannotFindBlock"].Replace("{blockName}", messageTokens["StartBlock"]);
                }

                data.Add(message);
            }
            else
            {
                // Messages built by the caller, such as MarkerTranslator's, are stored exactly as
                // given.
                data.Add(error);
            }
        }

        public void showErrors()
        {
            foreach(string d in data)
            {
                Console.WriteLine(d);
            }
        }

        public bool isError()
        {
            if(data.Count == 0)
            {
                return false;
            }

            return true;
        }

        public string getErrors()
        {
            string result = "";
            foreach(string d in data)
            {
                // Every message, including the last one, ends with "\n".
                result += d + "\n";
            }
            return result;
        }

        public void clear()
        {
            data.Clear();
        }

    }
}
