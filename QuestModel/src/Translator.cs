/*
 * Singleton wrapper around the grammar translator's CommandList. It loads the block configuration
 * from the BlocksManager, keeps localized message tokens current, parses Program and hands out
 * orders one at a time. Parse copies Program into the command list, and NextOrder and SetResponse
 * then step through it. RestartProgram sets a flag that ActiveSceneChanged reads when the
 * "LoadingScreen" scene is left: with the flag set it restarts execution in the new scene, and
 * without it it clears the program.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using BlocksGrammarTranslator;


public class Translator : AlvaLor.Singleton<Translator>
{
    BlocksGrammarTranslator.CommandList commandList;
    /// <summary>
    /// Jagged array of block codes, one inner array per line; it is null until a caller sets it,
    /// and it is cleared again after a fresh level load.
    /// </summary>
    public int[][] Program;
    bool programRestarted = false;
    
    public BlocksManager blocksManager;

    protected override void OnAwake()
    {
        base.OnAwake();
        // The BlocksManager is taken from the config manager only when that manager exists;
        // otherwise the field keeps whatever value it already has.
        if (AlvaLor.Singleton<GameConfigManager>.instance != null)
            blocksManager = AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.BlocksManager;
    }

    protected override void OnStart()
    {
        base.OnStart();
        SceneManager.activeSceneChanged += ActiveSceneChanged;
        commandList = new BlocksGrammarTranslator.CommandList();
        // This relies on blocksManager having been set by OnAwake or beforehand.
        commandList.LoadConfiguration(blocksManager.getJSON());
        AddCommandListMessageTokens();
        // Registering the tokens again on each localize event keeps parser messages in the current
        // language.
        I2.Loc.LocalizationManager.OnLocalizeEvent += AddCommandListMessageTokens;
    }

    void ActiveSceneChanged(Scene oldScene, Scene newScene)
    {
        // Only a change away from "LoadingScreen" is handled; any other scene change does nothing.
        if (programRestarted && oldScene.name == "LoadingScreen")
        {
            programRestarted = false;
            GameObject commanderObject = GameObject.FindGameObjectWithTag("Commander");
            Commander commander = commanderObject.GetComponent<Commander>();
            commander.StartExecutingProgram();
			GameObject commandListObject = GameObject.FindGameObjectWithTag("CommandList");
			CommandList commandList = commandListObject.GetComponent<CommandList>();
			// Here the local commandList is the scene component, while this.commandList is the
			// parser; the parser's line count is copied to the component's markers.
			commandList.markersLineCount = this.commandList.NumberOfLine;
        }
        else if (oldScene.name == "LoadingScreen")
		{
            // An empty program is parsed to reset the parser, and Program is cleared for the next
            // level.
            commandList.Program = new int[0][];
            commandList.Parse();
            Program = null;
        }
    }

    private void AddCommandListMessageTokens()
    {
       
        // Tokens are cleared first so that repeated calls replace them rather than add them again.
        commandList.clearCommandMessageTokens();
        commandList.addCommandMessageToken("RecursionError", I2.Loc.ScriptLocalization.CommandList.RecursionError);
        commandList.addCommandMessageToken("FunReturnError", I2.Loc.ScriptLocalization.CommandList.FunReturnError);
        commandList.addCommandMessageToken("IncorrectFuncionName", I2.Loc.ScriptLocalization.CommandList.IncorrectFuncionName);
        commandList.addCommandMessageToken("UndefinedFunction", I2.Loc.ScriptLocalization.CommandList.UndefinedFunction);
        commandList.addCommandMessageToken("CannotHasParameter", I2.Loc.ScriptLocalization.CommandList.CannotHasParameter);
        commandList.addCommandMessageToken("ErrorInLine", I2.Loc.ScriptLocalization.CommandList.ErrorInLine);
        commandList.addCommandMessageToken("ErrorInLine2", I2.Loc.ScriptLocalization.CommandList.ErrorInLine2);  // ErrorInLine2
        commandList.addCommandMessageToken("MissingBlockInFun", I2.Loc.ScriptLocalization.CommandList.MissingBlockInFun);  
        commandList.addCommandMessageToken("StartBlock", I2.Loc.ScriptLocalization.Blocks_Title.Start);  
        commandList.addCommandMessageToken("StopBlock", I2.Loc.ScriptLocalization.Blocks_Title.End);
        commandList.addCommandMessageToken("BreakBlock", I2.Loc.ScriptLocalization.Blocks_Title.Break);
        commandList.addCommandMessageToken("CannotFindBlock", I2.Loc.ScriptLocalization.CommandList.CannotFindBlock);  
        commandList.addCommandMessageToken("LoopWithMinus", I2.Loc.ScriptLocalization.CommandList.LoopWithMinusError);  
        commandList.addCommandMessageToken("BreakError", I2.Loc.ScriptLocalization.CommandList.BreakError);
        commandList.addCommandMessageToken("IncorrectVarName", I2.Loc.ScriptLocalization.CommandList.IncorrectVariableName);
        commandList.addCommandMessageToken("InappriopriateBlockInLine", I2.Loc.ScriptLocalization.CommandList.InappriopriateBlockInLine);
        commandList.addCommandMessageToken("NotDefinedVariable", I2.Loc.ScriptLocalization.CommandList.VariableIsNotDefined);
        commandList.addCommandMessageToken("VariableAlreadyDefined", I2.Loc.ScriptLocalization.CommandList.VariableAlreadyDefined);

    }

    public bool Parse()
    {
        // A false result comes straight from the parser. Any exception is rethrown with the
        // program and the definitions of functions A, B and C written out as text.
        try
        {
            commandList.Program = Program;
            return commandList.Parse();
        }
        catch (Exception exception)
        {
            string parserCode = string.Empty;
            parserCode += codeToString(Program);
            if (commandList.isFunctionDefined("A"))
            {
                parserCode += "& ";
                parserCode += codeToString(commandList.getFunction("A"));
            }
            if (commandList.isFunctionDefined("B"))
            {
                parserCode += "& ";
                parserCode += codeToString(commandList.getFunction("B"));
            }
            if (commandList.isFunctionDefined("C"))
            {
                parserCode += "& ";
                parserCode += codeToString(commandList.getFunction("C"));
            }
            throw new Exception("Error in Translator. Code: " + parserCode + " Exception: " + exception);
        }
    }

    /// <summary>
    /// For example, {{1,2},{3}} becomes "1 2 |3 |".
    /// </summary>
    private string codeToString(int[][] code)
    {
        string result = string.Empty;
        for (int i = 0; i < code.Length; i++)
        {
            for (int j = 0; j < code[i].Length; j++)
            {
                result += code[i][j].ToString();
                result += " ";
            }
            result += "|";
        }
        return result;
    }

    public string getMessageError()
    {
        return commandList.ErrorMessage;
    }

    public Orders? NextOrder()
    {
        return commandList.NextOrder();
    }

    public void SetResponse(bool value)
    {
        commandList.Response = value;
    }

    public void RestartProgram()
    {
        commandList.Restart();
        // ActiveSceneChanged reads this flag on the next change away from "LoadingScreen".
        programRestarted = true;
    }

    public void addFuncion(string name, int[][] function)
    {
        commandList.addFunction(name, function);
    }

    public void removeFunction(string name)
    {
        commandList.removeFunction(name);
    }

    public bool isFunctionDefined(string name)
    {
        return commandList.isFunctionDefined(name);
    }

    public int getNumberOfLine()
    {
        return commandList.NumberOfLine;
    }

    public int[][] getFunction(string name)
    {
        return commandList.getFunction(name);
    }
}
