using System;
using System.CodeDom.Compiler;
using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace BlocksGrammar
{
	[GeneratedCode("ANTLR", "3.5.0.2")]
	[CLSCompliant(false)]
	public class BlocksGrammarParser : Parser
	{
		public interface IErrorReporter
		{
			void reportError( string error, bool useNormal );
			void showErrors();
			bool isError();
			
			string getErrors();
			
			void clear();
			
		}
		
		internal static readonly string[] tokenNames = new string[] {
			"<invalid>", "<EOR>", "<DOWN>", "<UP>", "AND", "ASSIGMENT", "BLOCK_STATEMENT_", 
			"BREAK", "Back", "Break", "CALL_DEF_FUN", "CONDITION_", "CallFunction", "DEF_FUN", "DIRECTION", 
			"DIVIDE_", "ELSE", "ELSIF", "END_FUN", "END_FUNCTION", "EXPRESSION", "EnvelopeA", "EnvelopeB", 
			"FUNCTION", "FUNC_CALL", "Front", "Here", "Hill", "IF_STAT", "INITIALIZATION", 
			"Ident", "Infinity", "Integer", "IsActionable", "IsEmpty", "IsObstacle", "IsPickable", 
			"Left", "MINUS_", "MULTIPLICATION_", "NEGATIVE", "OR", "PLUS", "PLUS_", "REPEAT_STATEMENT_", 
			"RETURN", "Return", "Right", "STATEMENT_", "Start", "Stop", "WHILE_STATEMENT_", 
			"WS", "'!='", "'('", "')'", "'<'", "'<='", "'='", "'=='", "'>'", "'>='", 
			"'do'", "'else'", "'elsif'", "'end'", "'if'", "'repeat'", "'var'", "'while'"
		};
		public const int EOF = -1;
		public const int AND = 4;
		public const int ASSIGMENT = 5;
		public const int BLOCK_STATEMENT_ = 6;
		public const int BREAK = 7;
		public const int Back = 8;
		public const int Break = 9;
		public const int CALL_DEF_FUN = 10;
		public const int CONDITION_ = 11;
		public const int CallFunction = 12;
		public const int DEF_FUN = 13;
		public const int DIRECTION = 14;
		public const int DIVIDE_ = 15;
		public const int ELSE = 16;
		public const int ELSIF = 17;
		public const int END_FUN = 18;
		public const int END_FUNCTION = 19;
		public const int EXPRESSION = 20;
		public const int EnvelopeA = 21;
		public const int EnvelopeB = 22;
		public const int FUNCTION = 23;
		public const int FUNC_CALL = 24;
		public const int Front = 25;
		public const int Here = 26;
		public const int Hill = 27;
		public const int IF_STAT = 28;
		public const int INITIALIZATION = 29;
		public const int Ident = 30;
		public const int Infinity = 31;
		public const int Integer = 32;
		public const int IsActionable = 33;
		public const int IsEmpty = 34;
		public const int IsObstacle = 35;
		public const int IsPickable = 36;
		public const int Left = 37;
		public const int MINUS_ = 38;
		public const int MULTIPLICATION_ = 39;
		public const int NEGATIVE = 40;
		public const int OR = 41;
		public const int PLUS = 42;
		public const int PLUS_ = 43;
		public const int REPEAT_STATEMENT_ = 44;
		public const int RETURN = 45;
		public const int Return = 46;
		public const int Right = 47;
		public const int STATEMENT_ = 48;
		public const int Start = 49;
		public const int Stop = 50;
		public const int WHILE_STATEMENT_ = 51;
		public const int WS = 52;
		public const int T__53 = 53;
		public const int T__54 = 54;
		public const int T__55 = 55;
		public const int T__56 = 56;
		public const int T__57 = 57;
		public const int T__58 = 58;
		public const int T__59 = 59;
		public const int T__60 = 60;
		public const int T__61 = 61;
		public const int T__62 = 62;
		public const int T__63 = 63;
		public const int T__64 = 64;
		public const int T__65 = 65;
		public const int T__66 = 66;
		public const int T__67 = 67;
		public const int T__68 = 68;
		public const int T__69 = 69;

		#region Configure for programmatic error reporting

		private IErrorReporter errorReporter;
		public void setErrorReporter(IErrorReporter errorReporter)
		{
			this.errorReporter = errorReporter;
		}
		public override void EmitErrorMessage (string msg)
		{
			errorReporter.reportError(msg, true);
		}

		#endregion Configure for programmatic error reporting


        public BlocksGrammarParser(ITokenStream input)
		    : this(input, new RecognizerSharedState()) {
        }

		public BlocksGrammarParser(ITokenStream input, RecognizerSharedState state)
			: base(input, state) {
			ITreeAdaptor treeAdaptor = null;
			this.TreeAdaptor = treeAdaptor ?? new CommonTreeAdaptor();
		}
        
		private ITreeAdaptor adaptor;

		public ITreeAdaptor TreeAdaptor
		{
		    get { return this.adaptor; }
		    set {
    		    this.adaptor = value;
    		}
		}
    override public string[] TokenNames {
		get { return BlocksGrammarParser.tokenNames; }
    }

    override public string GrammarFileName {
		get { return "BlocksGrammar.g"; }
    }


	// $ANTLR start "program"
	// program : ( defineFunc )* Start ( statement )* Stop EOF! ;
	[GrammarRule("program")]
	public AstParserRuleReturnScope<CommonTree, CommonToken> program()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken Start2 = null;
		CommonToken Stop4 = null;
		CommonToken EOF5 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> defineFunc1 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> statement3 = null;

		CommonTree Start2_tree = null;
		CommonTree Stop4_tree = null;
		try 
		{
			root_0 = (CommonTree)adaptor.Nil();

			// ( defineFunc )*
			while (true)
			{
				int alt1 = 2;
				int LA1_0 = input.LA(1);

				if ((LA1_0 == FUNCTION))
				{
					alt1 = 1;
				}

				if (alt1 != 1)
					break;

				PushFollow(Follow._defineFunc_in_program233);
				defineFunc1=defineFunc();
				PopFollow();

				adaptor.AddChild(root_0, defineFunc1.Tree);
			}

			Start2=(CommonToken)Match(input,Start,Follow._Start_in_program236);  
			Start2_tree = (CommonTree)adaptor.Create(Start2);
			adaptor.AddChild(root_0, Start2_tree);

			// ( statement )*
			while (true)
			{
				int alt2 = 2;
				int LA2_0 = input.LA(1);

				if ((LA2_0 == Break || LA2_0 == CallFunction || LA2_0 == Ident || LA2_0 == Return || (LA2_0 >= 66 && LA2_0 <= 69)))
				{
					alt2 = 1;
				}

				if (alt2 != 1)
					break;

				PushFollow(Follow._statement_in_program238);
				statement3=statement();
				PopFollow();

				adaptor.AddChild(root_0, statement3.Tree);
			}

			Stop4=(CommonToken)Match(input,Stop,Follow._Stop_in_program241);  
			Stop4_tree = (CommonTree)adaptor.Create(Stop4);
			adaptor.AddChild(root_0, Stop4_tree);

			EOF5=(CommonToken)Match(input,EOF,Follow._EOF_in_program243);  

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);

		}
		catch (RecognitionException e) 
		{
			ReportError(e);
			Recover(input,e);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);
		}
		return retval;

	}


	// $ANTLR start "defineFunc"
	// defineFunc : FUNCTION Ident ( statement )* END_FUNCTION -> ^( DEF_FUN Ident ^( BLOCK_STATEMENT_ ( statement )* ) END_FUN ) ;
	[GrammarRule("defineFunc")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> defineFunc()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken FUNCTION6 = null;
		CommonToken Ident7 = null;
		CommonToken END_FUNCTION9 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> statement8 = null;

		RewriteRuleTokenStream stream_FUNCTION = new RewriteRuleTokenStream(adaptor, "token FUNCTION");
		RewriteRuleTokenStream stream_Ident = new RewriteRuleTokenStream(adaptor, "token Ident");
		RewriteRuleTokenStream stream_END_FUNCTION = new RewriteRuleTokenStream(adaptor, "token END_FUNCTION");
		RewriteRuleSubtreeStream stream_statement = new RewriteRuleSubtreeStream(adaptor, "rule statement");
		try 
		{
		FUNCTION6=(CommonToken)Match(input,FUNCTION,Follow._FUNCTION_in_defineFunc261);  
		stream_FUNCTION.Add(FUNCTION6);

		Ident7=(CommonToken)Match(input,Ident,Follow._Ident_in_defineFunc263);  
		stream_Ident.Add(Ident7);

		// ( statement )*
		while (true)
		{
			int alt3 = 2;
			int LA3_0 = input.LA(1);

			if ((LA3_0 == Break || LA3_0 == CallFunction || LA3_0 == Ident || LA3_0 == Return || (LA3_0 >= 66 && LA3_0 <= 69)))
			{
				alt3 = 1;
			}

			if (alt3 != 1)
				break;

			PushFollow(Follow._statement_in_defineFunc265);
			statement8=statement();
			PopFollow();

			stream_statement.Add(statement8.Tree);
		}

		END_FUNCTION9=(CommonToken)Match(input,END_FUNCTION,Follow._END_FUNCTION_in_defineFunc268);  
		stream_END_FUNCTION.Add(END_FUNCTION9);

		{
		// AST REWRITE
		retval.Tree = root_0;
		RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

		root_0 = (CommonTree)adaptor.Nil();
		// -> ^( DEF_FUN Ident ^( BLOCK_STATEMENT_ ( statement )* ) END_FUN )
		{
			CommonTree root_1 = (CommonTree)adaptor.Nil();
			root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(DEF_FUN, "DEF_FUN"), root_1);

			adaptor.AddChild(root_1, stream_Ident.NextNode());
			{
			CommonTree root_2 = (CommonTree)adaptor.Nil();
			root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(BLOCK_STATEMENT_, "BLOCK_STATEMENT_"), root_2);

			while ( stream_statement.HasNext )
			{
				adaptor.AddChild(root_2, stream_statement.NextTree());
			}
			stream_statement.Reset();

			adaptor.AddChild(root_1, root_2);
			}
			adaptor.AddChild(root_1, (CommonTree)adaptor.Create(END_FUN, "END_FUN"));

			adaptor.AddChild(root_0, root_1);
		}

		retval.Tree = root_0;
		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "statement"
	// statement : ( assigment -> ^( STATEMENT_ assigment ) | functionCall -> ^( STATEMENT_ functionCall ) | ifStatemnt | repeatStatement | whileStatement | Break -> ^( STATEMENT_ BREAK ) | Return -> ^( STATEMENT_ RETURN ) );
	[GrammarRule("statement")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> statement()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken Break14 = null;
		CommonToken Return15 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> assigment10 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> functionCall11 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> ifStatemnt12 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> repeatStatement13 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> whileStatement16 = null;

		RewriteRuleTokenStream stream_Break = new RewriteRuleTokenStream(adaptor, "token Break");
		RewriteRuleTokenStream stream_Return = new RewriteRuleTokenStream(adaptor, "token Return");
		RewriteRuleSubtreeStream stream_assigment = new RewriteRuleSubtreeStream(adaptor, "rule assigment");
		RewriteRuleSubtreeStream stream_functionCall = new RewriteRuleSubtreeStream(adaptor, "rule functionCall");
		try 
		{
		int alt4 = 7;
		switch (input.LA(1)) 
		{
		case Ident:
			{
			int LA4_1 = input.LA(2);

			if ((LA4_1 == 58))
			{
				alt4 = 1;
			}
			else if ((LA4_1 == 54))
			{
				alt4 = 2;
			}
			else
			{
				NoViableAltException nvae = new NoViableAltException("", 4, 2, input, 2);
				throw nvae;
			}
			}
			break;
		case 68:
			{
			alt4 = 1;
			}
			break;
		case CallFunction:
			{
			alt4 = 2;
			}
			break;
		case 66:
			{
			alt4 = 3;
			}
			break;
		case 67:
			{
			alt4 = 4;
			}
			break;
		case 69:
			{
			alt4 = 5;
			}
			break;
		case Break:
			{
			alt4 = 6;
			}
			break;
		case Return:
			{
			alt4 = 7;
			}
			break;
		default:
			{
				NoViableAltException nvae = new NoViableAltException("", 4, 0, input, 1);
				throw nvae;
			}
		}

		switch (alt4) 
		{
		case 1:
			// assigment
			{
			PushFollow(Follow._assigment_in_statement302);
			assigment10=assigment();
			PopFollow();

			stream_assigment.Add(assigment10.Tree);

			{
			// AST REWRITE
			retval.Tree = root_0;
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

			root_0 = (CommonTree)adaptor.Nil();
			// -> ^( STATEMENT_ assigment )
			{
				CommonTree root_1 = (CommonTree)adaptor.Nil();
				root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(STATEMENT_, "STATEMENT_"), root_1);

				adaptor.AddChild(root_1, stream_assigment.NextTree());

				adaptor.AddChild(root_0, root_1);
			}

			retval.Tree = root_0;
			}

			}
			break;
		case 2:
			// functionCall
			{
			PushFollow(Follow._functionCall_in_statement318);
			functionCall11=functionCall();
			PopFollow();

			stream_functionCall.Add(functionCall11.Tree);

			{
			// AST REWRITE
			retval.Tree = root_0;
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

			root_0 = (CommonTree)adaptor.Nil();
			// -> ^( STATEMENT_ functionCall )
			{
				CommonTree root_1 = (CommonTree)adaptor.Nil();
				root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(STATEMENT_, "STATEMENT_"), root_1);

				adaptor.AddChild(root_1, stream_functionCall.NextTree());

				adaptor.AddChild(root_0, root_1);
			}

			retval.Tree = root_0;
			}

			}
			break;
		case 3:
			// ifStatemnt
			{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._ifStatemnt_in_statement334);
			ifStatemnt12=ifStatemnt();
			PopFollow();

			adaptor.AddChild(root_0, ifStatemnt12.Tree);

			}
			break;
		case 4:
			// repeatStatement
			{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._repeatStatement_in_statement342);
			repeatStatement13=repeatStatement();
			PopFollow();

			adaptor.AddChild(root_0, repeatStatement13.Tree);

			}
			break;
		case 5:
			// whileStatement
			{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._whileStatement_in_statement350);
			whileStatement16=whileStatement();
			PopFollow();

			adaptor.AddChild(root_0, whileStatement16.Tree);

			}
			break;
		case 6:
			// Break
			{
			Break14=(CommonToken)Match(input,Break,Follow._Break_in_statement358);  
			stream_Break.Add(Break14);

			{
			// AST REWRITE
			retval.Tree = root_0;
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

			root_0 = (CommonTree)adaptor.Nil();
			// -> ^( STATEMENT_ BREAK )
			{
				CommonTree root_1 = (CommonTree)adaptor.Nil();
				root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(STATEMENT_, "STATEMENT_"), root_1);

				adaptor.AddChild(root_1, (CommonTree)adaptor.Create(BREAK, "BREAK"));

				adaptor.AddChild(root_0, root_1);
			}

			retval.Tree = root_0;
			}

			}
			break;
		case 7:
			// Return
			{
			Return15=(CommonToken)Match(input,Return,Follow._Return_in_statement374);  
			stream_Return.Add(Return15);

			{
			// AST REWRITE
			retval.Tree = root_0;
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

			root_0 = (CommonTree)adaptor.Nil();
			// -> ^( STATEMENT_ RETURN )
			{
				CommonTree root_1 = (CommonTree)adaptor.Nil();
				root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(STATEMENT_, "STATEMENT_"), root_1);

				adaptor.AddChild(root_1, (CommonTree)adaptor.Create(RETURN, "RETURN"));

				adaptor.AddChild(root_0, root_1);
			}

			retval.Tree = root_0;
			}

			}
			break;

		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "assigment"
	// assigment : ( 'var' Ident '=' expression -> ^( INITIALIZATION Ident ^( EXPRESSION expression ) ) | Ident '=' expression -> ^( ASSIGMENT Ident ^( EXPRESSION expression ) ) );
	[GrammarRule("assigment")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> assigment()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken char_literal17 = null;
		CommonToken Ident18 = null;
		CommonToken char_literal19 = null;
		CommonToken Ident21 = null;
		CommonToken char_literal22 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> expression20 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> expression23 = null;

		RewriteRuleTokenStream stream_68 = new RewriteRuleTokenStream(adaptor, "token 68");
		RewriteRuleTokenStream stream_Ident = new RewriteRuleTokenStream(adaptor, "token Ident");
		RewriteRuleTokenStream stream_58 = new RewriteRuleTokenStream(adaptor, "token 58");
		RewriteRuleSubtreeStream stream_expression = new RewriteRuleSubtreeStream(adaptor, "rule expression");
		try 
		{
		int alt5 = 2;
		int LA5_0 = input.LA(1);

		if ((LA5_0 == 68))
		{
			alt5 = 1;
		}
		else if ((LA5_0 == Ident))
		{
			alt5 = 2;
		}
		else
		{
			NoViableAltException nvae = new NoViableAltException("", 5, 0, input, 1);
			throw nvae;
		}
		switch (alt5) 
		{
		case 1:
			// 'var' Ident '=' expression
			{
			char_literal17=(CommonToken)Match(input,68,Follow._68_in_assigment399);  
			stream_68.Add(char_literal17);

			Ident18=(CommonToken)Match(input,Ident,Follow._Ident_in_assigment401);  
			stream_Ident.Add(Ident18);

			char_literal19=(CommonToken)Match(input,58,Follow._58_in_assigment403);  
			stream_58.Add(char_literal19);

			PushFollow(Follow._expression_in_assigment405);
			expression20=expression();
			PopFollow();

			stream_expression.Add(expression20.Tree);

			{
			// AST REWRITE
			retval.Tree = root_0;
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

			root_0 = (CommonTree)adaptor.Nil();
			// -> ^( INITIALIZATION Ident ^( EXPRESSION expression ) )
			{
				CommonTree root_1 = (CommonTree)adaptor.Nil();
				root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(INITIALIZATION, "INITIALIZATION"), root_1);

				adaptor.AddChild(root_1, stream_Ident.NextNode());
				{
				CommonTree root_2 = (CommonTree)adaptor.Nil();
				root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(EXPRESSION, "EXPRESSION"), root_2);

				adaptor.AddChild(root_2, stream_expression.NextTree());

				adaptor.AddChild(root_1, root_2);
				}

				adaptor.AddChild(root_0, root_1);
			}

			retval.Tree = root_0;
			}

			}
			break;
		case 2:
			// Ident '=' expression
			{
			Ident21=(CommonToken)Match(input,Ident,Follow._Ident_in_assigment427);  
			stream_Ident.Add(Ident21);

			char_literal22=(CommonToken)Match(input,58,Follow._58_in_assigment429);  
			stream_58.Add(char_literal22);

			PushFollow(Follow._expression_in_assigment431);
			expression23=expression();
			PopFollow();

			stream_expression.Add(expression23.Tree);

			{
			// AST REWRITE
			retval.Tree = root_0;
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

			root_0 = (CommonTree)adaptor.Nil();
			// -> ^( ASSIGMENT Ident ^( EXPRESSION expression ) )
			{
				CommonTree root_1 = (CommonTree)adaptor.Nil();
				root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(ASSIGMENT, "ASSIGMENT"), root_1);

				adaptor.AddChild(root_1, stream_Ident.NextNode());
				{
				CommonTree root_2 = (CommonTree)adaptor.Nil();
				root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(EXPRESSION, "EXPRESSION"), root_2);

				adaptor.AddChild(root_2, stream_expression.NextTree());

				adaptor.AddChild(root_1, root_2);
				}

				adaptor.AddChild(root_0, root_1);
			}

			retval.Tree = root_0;
			}

			}
			break;

		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "ifStatemnt"
	// ifStatemnt : 'if' condition 'do' ifPart ( elsif )* ( elsePart )? 'end' -> ^( IF_STAT ^( CONDITION_ condition ) ifPart ( elsif )* ( elsePart )? ) ;
	[GrammarRule("ifStatemnt")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> ifStatemnt()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken string_literal24 = null;
		CommonToken string_literal26 = null;
		CommonToken string_literal30 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> condition25 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> ifPart27 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> elsif28 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> elsePart29 = null;

		RewriteRuleTokenStream stream_66 = new RewriteRuleTokenStream(adaptor, "token 66");
		RewriteRuleTokenStream stream_62 = new RewriteRuleTokenStream(adaptor, "token 62");
		RewriteRuleTokenStream stream_65 = new RewriteRuleTokenStream(adaptor, "token 65");
		RewriteRuleSubtreeStream stream_condition = new RewriteRuleSubtreeStream(adaptor, "rule condition");
		RewriteRuleSubtreeStream stream_ifPart = new RewriteRuleSubtreeStream(adaptor, "rule ifPart");
		RewriteRuleSubtreeStream stream_elsif = new RewriteRuleSubtreeStream(adaptor, "rule elsif");
		RewriteRuleSubtreeStream stream_elsePart = new RewriteRuleSubtreeStream(adaptor, "rule elsePart");
		try 
		{
		string_literal24=(CommonToken)Match(input,66,Follow._66_in_ifStatemnt462);  
		stream_66.Add(string_literal24);

		PushFollow(Follow._condition_in_ifStatemnt464);
		condition25=condition();
		PopFollow();

		stream_condition.Add(condition25.Tree);
		string_literal26=(CommonToken)Match(input,62,Follow._62_in_ifStatemnt466);  
		stream_62.Add(string_literal26);

		PushFollow(Follow._ifPart_in_ifStatemnt468);
		ifPart27=ifPart();
		PopFollow();

		stream_ifPart.Add(ifPart27.Tree);
		// ( elsif )*
		while (true)
		{
			int alt6 = 2;
			int LA6_0 = input.LA(1);

			if ((LA6_0 == 64))
			{
				alt6 = 1;
			}

			if (alt6 != 1)
				break;

			PushFollow(Follow._elsif_in_ifStatemnt470);
			elsif28=elsif();
			PopFollow();

			stream_elsif.Add(elsif28.Tree);
		}

		// ( elsePart )?
		int alt7 = 2;
		int LA7_0 = input.LA(1);

		if ((LA7_0 == 63))
		{
			alt7 = 1;
		}
		switch (alt7) 
		{
		case 1:
			// elsePart
			{
			PushFollow(Follow._elsePart_in_ifStatemnt473);
			elsePart29=elsePart();
			PopFollow();

			stream_elsePart.Add(elsePart29.Tree);

			}
			break;

		}

		string_literal30=(CommonToken)Match(input,65,Follow._65_in_ifStatemnt476);  
		stream_65.Add(string_literal30);

		{
		// AST REWRITE
		retval.Tree = root_0;
		RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

		root_0 = (CommonTree)adaptor.Nil();
		// -> ^( IF_STAT ^( CONDITION_ condition ) ifPart ( elsif )* ( elsePart )? )
		{
			CommonTree root_1 = (CommonTree)adaptor.Nil();
			root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(IF_STAT, "IF_STAT"), root_1);

			{
			CommonTree root_2 = (CommonTree)adaptor.Nil();
			root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(CONDITION_, "CONDITION_"), root_2);

			adaptor.AddChild(root_2, stream_condition.NextTree());

			adaptor.AddChild(root_1, root_2);
			}
			adaptor.AddChild(root_1, stream_ifPart.NextTree());
			while ( stream_elsif.HasNext )
			{
				adaptor.AddChild(root_1, stream_elsif.NextTree());
			}
			stream_elsif.Reset();
			if (stream_elsePart.HasNext)
			{
				adaptor.AddChild(root_1, stream_elsePart.NextTree());
			}
			stream_elsePart.Reset();

			adaptor.AddChild(root_0, root_1);
		}

		retval.Tree = root_0;
		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "ifPart"
	// ifPart : ( statement )+ -> ^( BLOCK_STATEMENT_ ( statement )+ ) ;
	[GrammarRule("ifPart")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> ifPart()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		AstParserRuleReturnScope<CommonTree, CommonToken> statement31 = null;

		RewriteRuleSubtreeStream stream_statement = new RewriteRuleSubtreeStream(adaptor, "rule statement");
		try 
		{
		// ( statement )+
		int cnt8 = 0;
		while (true)
		{
			int alt8 = 2;
			int LA8_0 = input.LA(1);

			if ((LA8_0 == Break || LA8_0 == CallFunction || LA8_0 == Ident || LA8_0 == Return || (LA8_0 >= 66 && LA8_0 <= 69)))
			{
				alt8 = 1;
			}

			if (alt8 != 1)
			{
				if (cnt8 >= 1)
					break;

				EarlyExitException eee = new EarlyExitException(8, input);
				throw eee;
			}

			PushFollow(Follow._statement_in_ifPart513);
			statement31=statement();
			PopFollow();

			stream_statement.Add(statement31.Tree);
			cnt8++;
		}

		{
		// AST REWRITE
		retval.Tree = root_0;
		RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

		root_0 = (CommonTree)adaptor.Nil();
		// -> ^( BLOCK_STATEMENT_ ( statement )+ )
		{
			CommonTree root_1 = (CommonTree)adaptor.Nil();
			root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(BLOCK_STATEMENT_, "BLOCK_STATEMENT_"), root_1);

			if ( !(stream_statement.HasNext) ) {
				throw new RewriteEarlyExitException();
			}
			while ( stream_statement.HasNext )
			{
				adaptor.AddChild(root_1, stream_statement.NextTree());
			}
			stream_statement.Reset();

			adaptor.AddChild(root_0, root_1);
		}

		retval.Tree = root_0;
		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "elsif"
	// elsif : 'elsif' condition 'do' ( statement )+ -> ^( ELSIF ^( CONDITION_ condition ) ^( BLOCK_STATEMENT_ ( statement )+ ) ) ;
	[GrammarRule("elsif")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> elsif()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken string_literal32 = null;
		CommonToken string_literal34 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> condition33 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> statement35 = null;

		RewriteRuleTokenStream stream_64 = new RewriteRuleTokenStream(adaptor, "token 64");
		RewriteRuleTokenStream stream_62 = new RewriteRuleTokenStream(adaptor, "token 62");
		RewriteRuleSubtreeStream stream_condition = new RewriteRuleSubtreeStream(adaptor, "rule condition");
		RewriteRuleSubtreeStream stream_statement = new RewriteRuleSubtreeStream(adaptor, "rule statement");
		try 
		{
		string_literal32=(CommonToken)Match(input,64,Follow._64_in_elsif544);  
		stream_64.Add(string_literal32);

		PushFollow(Follow._condition_in_elsif546);
		condition33=condition();
		PopFollow();

		stream_condition.Add(condition33.Tree);
		string_literal34=(CommonToken)Match(input,62,Follow._62_in_elsif548);  
		stream_62.Add(string_literal34);

		// ( statement )+
		int cnt9 = 0;
		while (true)
		{
			int alt9 = 2;
			int LA9_0 = input.LA(1);

			if ((LA9_0 == Break || LA9_0 == CallFunction || LA9_0 == Ident || LA9_0 == Return || (LA9_0 >= 66 && LA9_0 <= 69)))
			{
				alt9 = 1;
			}

			if (alt9 != 1)
			{
				if (cnt9 >= 1)
					break;

				EarlyExitException eee = new EarlyExitException(9, input);
				throw eee;
			}

			PushFollow(Follow._statement_in_elsif550);
			statement35=statement();
			PopFollow();

			stream_statement.Add(statement35.Tree);
			cnt9++;
		}

		{
		// AST REWRITE
		retval.Tree = root_0;
		RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

		root_0 = (CommonTree)adaptor.Nil();
		// -> ^( ELSIF ^( CONDITION_ condition ) ^( BLOCK_STATEMENT_ ( statement )+ ) )
		{
			CommonTree root_1 = (CommonTree)adaptor.Nil();
			root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(ELSIF, "ELSIF"), root_1);

			{
			CommonTree root_2 = (CommonTree)adaptor.Nil();
			root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(CONDITION_, "CONDITION_"), root_2);

			adaptor.AddChild(root_2, stream_condition.NextTree());

			adaptor.AddChild(root_1, root_2);
			}
			{
			CommonTree root_2 = (CommonTree)adaptor.Nil();
			root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(BLOCK_STATEMENT_, "BLOCK_STATEMENT_"), root_2);

			if ( !(stream_statement.HasNext) ) {
				throw new RewriteEarlyExitException();
			}
			while ( stream_statement.HasNext )
			{
				adaptor.AddChild(root_2, stream_statement.NextTree());
			}
			stream_statement.Reset();

			adaptor.AddChild(root_1, root_2);
			}

			adaptor.AddChild(root_0, root_1);
		}

		retval.Tree = root_0;
		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "elsePart"
	// elsePart : 'else' ( statement )+ -> ^( ELSE ^( BLOCK_STATEMENT_ ( statement )+ ) ) ;
	[GrammarRule("elsePart")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> elsePart()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken string_literal36 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> statement37 = null;

		RewriteRuleTokenStream stream_63 = new RewriteRuleTokenStream(adaptor, "token 63");
		RewriteRuleSubtreeStream stream_statement = new RewriteRuleSubtreeStream(adaptor, "rule statement");
		try 
		{
		string_literal36=(CommonToken)Match(input,63,Follow._63_in_elsePart588);  
		stream_63.Add(string_literal36);

		// ( statement )+
		int cnt10 = 0;
		while (true)
		{
			int alt10 = 2;
			int LA10_0 = input.LA(1);

			if ((LA10_0 == Break || LA10_0 == CallFunction || LA10_0 == Ident || LA10_0 == Return || (LA10_0 >= 66 && LA10_0 <= 69)))
			{
				alt10 = 1;
			}

			if (alt10 != 1)
			{
				if (cnt10 >= 1)
					break;

				EarlyExitException eee = new EarlyExitException(10, input);
				throw eee;
			}

			PushFollow(Follow._statement_in_elsePart590);
			statement37=statement();
			PopFollow();

			stream_statement.Add(statement37.Tree);
			cnt10++;
		}

		{
		// AST REWRITE
		retval.Tree = root_0;
		RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

		root_0 = (CommonTree)adaptor.Nil();
		// -> ^( ELSE ^( BLOCK_STATEMENT_ ( statement )+ ) )
		{
			CommonTree root_1 = (CommonTree)adaptor.Nil();
			root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(ELSE, "ELSE"), root_1);

			{
			CommonTree root_2 = (CommonTree)adaptor.Nil();
			root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(BLOCK_STATEMENT_, "BLOCK_STATEMENT_"), root_2);

			if ( !(stream_statement.HasNext) ) {
				throw new RewriteEarlyExitException();
			}
			while ( stream_statement.HasNext )
			{
				adaptor.AddChild(root_2, stream_statement.NextTree());
			}
			stream_statement.Reset();

			adaptor.AddChild(root_1, root_2);
			}

			adaptor.AddChild(root_0, root_1);
		}

		retval.Tree = root_0;
		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "repeatStatement"
	// repeatStatement : 'repeat' expression 'do' ( statement )* 'end' -> ^( REPEAT_STATEMENT_ ^( EXPRESSION expression ) ^( BLOCK_STATEMENT_ ( statement )* ) ) ;
	[GrammarRule("repeatStatement")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> repeatStatement()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken string_literal38 = null;
		CommonToken string_literal40 = null;
		CommonToken string_literal43 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> expression39 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> statement41 = null;

		RewriteRuleTokenStream stream_67 = new RewriteRuleTokenStream(adaptor, "token 67");
		RewriteRuleTokenStream stream_62 = new RewriteRuleTokenStream(adaptor, "token 62");
		RewriteRuleTokenStream stream_65 = new RewriteRuleTokenStream(adaptor, "token 65");
		RewriteRuleSubtreeStream stream_expression = new RewriteRuleSubtreeStream(adaptor, "rule expression");
		RewriteRuleSubtreeStream stream_statement = new RewriteRuleSubtreeStream(adaptor, "rule statement");
		try 
		{
		string_literal38=(CommonToken)Match(input,67,Follow._67_in_repeatStatement621);  
		stream_67.Add(string_literal38);

		PushFollow(Follow._expression_in_repeatStatement623);
		expression39=expression();
		PopFollow();

		stream_expression.Add(expression39.Tree);
		string_literal40=(CommonToken)Match(input,62,Follow._62_in_repeatStatement625);  
		stream_62.Add(string_literal40);

		// ( statement )*
		while (true)
		{
			int alt11 = 2;
			int LA11_0 = input.LA(1);

			if ((LA11_0 == Break || LA11_0 == CallFunction || LA11_0 == Ident || LA11_0 == Return || (LA11_0 >= 66 && LA11_0 <= 69)))
			{
				alt11 = 1;
			}

			if (alt11 != 1)
				break;

			PushFollow(Follow._statement_in_repeatStatement632);
			statement41=statement();
			PopFollow();

			stream_statement.Add(statement41.Tree);
		}

		string_literal43=(CommonToken)Match(input,65,Follow._65_in_repeatStatement639);  
		stream_65.Add(string_literal43);

		{
		// AST REWRITE
		retval.Tree = root_0;
		RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

		root_0 = (CommonTree)adaptor.Nil();
		// -> ^( REPEAT_STATEMENT_ ^( EXPRESSION expression ) ^( BLOCK_STATEMENT_ ( statement )* ) )
		{
			CommonTree root_1 = (CommonTree)adaptor.Nil();
			root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(REPEAT_STATEMENT_, "REPEAT_STATEMENT_"), root_1);

			{
			CommonTree root_2 = (CommonTree)adaptor.Nil();
			root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(EXPRESSION, "EXPRESSION"), root_2);

			adaptor.AddChild(root_2, stream_expression.NextTree());

			adaptor.AddChild(root_1, root_2);
			}
			{
			CommonTree root_2 = (CommonTree)adaptor.Nil();
			root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(BLOCK_STATEMENT_, "BLOCK_STATEMENT_"), root_2);

			while ( stream_statement.HasNext )
			{
				adaptor.AddChild(root_2, stream_statement.NextTree());
			}
			stream_statement.Reset();

			adaptor.AddChild(root_1, root_2);
			}

			adaptor.AddChild(root_0, root_1);
		}

		retval.Tree = root_0;
		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "whileStatement"
	// whileStatement : 'while' condition 'do' ( statement )* 'end' -> ^( WHILE_STATEMENT_ ^( CONDITION_ condition ) ^( BLOCK_STATEMENT_ ( statement )* ) ) ;
	[GrammarRule("whileStatement")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> whileStatement()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken string_literal44 = null;
		CommonToken string_literal46 = null;
		CommonToken string_literal49 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> condition45 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> statement47 = null;

		RewriteRuleTokenStream stream_69 = new RewriteRuleTokenStream(adaptor, "token 69");
		RewriteRuleTokenStream stream_62 = new RewriteRuleTokenStream(adaptor, "token 62");
		RewriteRuleTokenStream stream_65 = new RewriteRuleTokenStream(adaptor, "token 65");
		RewriteRuleSubtreeStream stream_condition = new RewriteRuleSubtreeStream(adaptor, "rule condition");
		RewriteRuleSubtreeStream stream_statement = new RewriteRuleSubtreeStream(adaptor, "rule statement");
		try 
		{
		string_literal44=(CommonToken)Match(input,69,Follow._69_in_whileStatement675);  
		stream_69.Add(string_literal44);

		PushFollow(Follow._condition_in_whileStatement677);
		condition45=condition();
		PopFollow();

		stream_condition.Add(condition45.Tree);
		string_literal46=(CommonToken)Match(input,62,Follow._62_in_whileStatement679);  
		stream_62.Add(string_literal46);

		// ( statement )*
		while (true)
		{
			int alt12 = 2;
			int LA12_0 = input.LA(1);

			if ((LA12_0 == Break || LA12_0 == CallFunction || LA12_0 == Ident || LA12_0 == Return || (LA12_0 >= 66 && LA12_0 <= 69)))
			{
				alt12 = 1;
			}

			if (alt12 != 1)
				break;

			PushFollow(Follow._statement_in_whileStatement685);
			statement47=statement();
			PopFollow();

			stream_statement.Add(statement47.Tree);
		}

		string_literal49=(CommonToken)Match(input,65,Follow._65_in_whileStatement692);  
		stream_65.Add(string_literal49);

		{
		// AST REWRITE
		retval.Tree = root_0;
		RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

		root_0 = (CommonTree)adaptor.Nil();
		// -> ^( WHILE_STATEMENT_ ^( CONDITION_ condition ) ^( BLOCK_STATEMENT_ ( statement )* ) )
		{
			CommonTree root_1 = (CommonTree)adaptor.Nil();
			root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(WHILE_STATEMENT_, "WHILE_STATEMENT_"), root_1);

			{
			CommonTree root_2 = (CommonTree)adaptor.Nil();
			root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(CONDITION_, "CONDITION_"), root_2);

			adaptor.AddChild(root_2, stream_condition.NextTree());

			adaptor.AddChild(root_1, root_2);
			}
			{
			CommonTree root_2 = (CommonTree)adaptor.Nil();
			root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(BLOCK_STATEMENT_, "BLOCK_STATEMENT_"), root_2);

			while ( stream_statement.HasNext )
			{
				adaptor.AddChild(root_2, stream_statement.NextTree());
			}
			stream_statement.Reset();

			adaptor.AddChild(root_1, root_2);
			}

			adaptor.AddChild(root_0, root_1);
		}

		retval.Tree = root_0;
		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "condition"
	// condition : direction object ;
	[GrammarRule("condition")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> condition()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		AstParserRuleReturnScope<CommonTree, CommonToken> direction50 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> object51 = null;

		try 
		{
		root_0 = (CommonTree)adaptor.Nil();

		PushFollow(Follow._direction_in_condition728);
		direction50=direction();
		PopFollow();

		adaptor.AddChild(root_0, direction50.Tree);
		PushFollow(Follow._object_in_condition730);
		object51=@object();
		PopFollow();

		adaptor.AddChild(root_0, object51.Tree);

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "functionCall"
	// functionCall : ( Ident '(' ( parameter )? ')' -> ^( FUNC_CALL Ident ( parameter )? ) | CallFunction Ident -> ^( CALL_DEF_FUN Ident ) );
	[GrammarRule("functionCall")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> functionCall()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken Ident52 = null;
		CommonToken char_literal53 = null;
		CommonToken char_literal55 = null;
		CommonToken CallFunction56 = null;
		CommonToken Ident57 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> parameter54 = null;

		RewriteRuleTokenStream stream_Ident = new RewriteRuleTokenStream(adaptor, "token Ident");
		RewriteRuleTokenStream stream_54 = new RewriteRuleTokenStream(adaptor, "token 54");
		RewriteRuleTokenStream stream_55 = new RewriteRuleTokenStream(adaptor, "token 55");
		RewriteRuleTokenStream stream_CallFunction = new RewriteRuleTokenStream(adaptor, "token CallFunction");
		RewriteRuleSubtreeStream stream_parameter = new RewriteRuleSubtreeStream(adaptor, "rule parameter");
		try 
		{
		int alt14 = 2;
		int LA14_0 = input.LA(1);

		if ((LA14_0 == Ident))
		{
			alt14 = 1;
		}
		else if ((LA14_0 == CallFunction))
		{
			alt14 = 2;
		}
		else
		{
			NoViableAltException nvae = new NoViableAltException("", 14, 0, input, 1);
			throw nvae;
		}
		switch (alt14) 
		{
		case 1:
			// Ident '(' ( parameter )? ')'
			{
			Ident52=(CommonToken)Match(input,Ident,Follow._Ident_in_functionCall747);  
			stream_Ident.Add(Ident52);

			char_literal53=(CommonToken)Match(input,54,Follow._54_in_functionCall749);  
			stream_54.Add(char_literal53);

			// ( parameter )?
			int alt13 = 2;
			int LA13_0 = input.LA(1);

			if ((LA13_0 == Back || LA13_0 == CallFunction || (LA13_0 >= Front && LA13_0 <= Here) || (LA13_0 >= Ident && LA13_0 <= Integer) || (LA13_0 >= Left && LA13_0 <= MINUS_) || LA13_0 == PLUS_ || LA13_0 == Right))
			{
				alt13 = 1;
			}
			switch (alt13) 
			{
			case 1:
				// parameter
				{
				PushFollow(Follow._parameter_in_functionCall751);
				parameter54=parameter();
				PopFollow();

				stream_parameter.Add(parameter54.Tree);

				}
				break;

			}

			char_literal55=(CommonToken)Match(input,55,Follow._55_in_functionCall754);  
			stream_55.Add(char_literal55);

			{
			// AST REWRITE
			retval.Tree = root_0;
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

			root_0 = (CommonTree)adaptor.Nil();
			// -> ^( FUNC_CALL Ident ( parameter )? )
			{
				CommonTree root_1 = (CommonTree)adaptor.Nil();
				root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(FUNC_CALL, "FUNC_CALL"), root_1);

				adaptor.AddChild(root_1, stream_Ident.NextNode());
				if (stream_parameter.HasNext)
				{
					adaptor.AddChild(root_1, stream_parameter.NextTree());
				}
				stream_parameter.Reset();

				adaptor.AddChild(root_0, root_1);
			}

			retval.Tree = root_0;
			}

			}
			break;
		case 2:
			// CallFunction Ident
			{
			CallFunction56=(CommonToken)Match(input,CallFunction,Follow._CallFunction_in_functionCall773);  
			stream_CallFunction.Add(CallFunction56);

			Ident57=(CommonToken)Match(input,Ident,Follow._Ident_in_functionCall775);  
			stream_Ident.Add(Ident57);

			{
			// AST REWRITE
			retval.Tree = root_0;
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

			root_0 = (CommonTree)adaptor.Nil();
			// -> ^( CALL_DEF_FUN Ident )
			{
				CommonTree root_1 = (CommonTree)adaptor.Nil();
				root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(CALL_DEF_FUN, "CALL_DEF_FUN"), root_1);

				adaptor.AddChild(root_1, stream_Ident.NextNode());

				adaptor.AddChild(root_0, root_1);
			}

			retval.Tree = root_0;
			}

			}
			break;

		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "parameter"
	// parameter : ( expression -> ^( EXPRESSION expression ) | functionCall | direction -> ^( DIRECTION direction ) );
	[GrammarRule("parameter")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> parameter()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		AstParserRuleReturnScope<CommonTree, CommonToken> expression58 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> functionCall59 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> direction60 = null;

		RewriteRuleSubtreeStream stream_expression = new RewriteRuleSubtreeStream(adaptor, "rule expression");
		RewriteRuleSubtreeStream stream_direction = new RewriteRuleSubtreeStream(adaptor, "rule direction");
		try 
		{
		int alt15 = 3;
		switch (input.LA(1)) 
		{
		case Ident:
			{
			int LA15_1 = input.LA(2);

			if ((LA15_1 == 54))
			{
				alt15 = 2;
			}
			else if ((LA15_1 == AND || LA15_1 == DIVIDE_ || (LA15_1 >= MINUS_ && LA15_1 <= MULTIPLICATION_) || LA15_1 == OR || LA15_1 == PLUS_ || LA15_1 == 53 || (LA15_1 >= 55 && LA15_1 <= 57) || (LA15_1 >= 59 && LA15_1 <= 61)))
			{
				alt15 = 1;
			}
			else
			{
				NoViableAltException nvae = new NoViableAltException("", 15, 1, input, 2);
				throw nvae;
			}
			}
			break;
		case Infinity:
		case Integer:
		case MINUS_:
		case PLUS_:
			{
			alt15 = 1;
			}
			break;
		case CallFunction:
			{
			alt15 = 2;
			}
			break;
		case Back:
		case Front:
		case Here:
		case Left:
		case Right:
			{
			alt15 = 3;
			}
			break;
		default:
			{
				NoViableAltException nvae = new NoViableAltException("", 15, 0, input, 1);
				throw nvae;
			}
		}

		switch (alt15) 
		{
		case 1:
			// expression
			{
			PushFollow(Follow._expression_in_parameter804);
			expression58=expression();
			PopFollow();

			stream_expression.Add(expression58.Tree);

			{
			// AST REWRITE
			retval.Tree = root_0;
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

			root_0 = (CommonTree)adaptor.Nil();
			// -> ^( EXPRESSION expression )
			{
				CommonTree root_1 = (CommonTree)adaptor.Nil();
				root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(EXPRESSION, "EXPRESSION"), root_1);

				adaptor.AddChild(root_1, stream_expression.NextTree());

				adaptor.AddChild(root_0, root_1);
			}

			retval.Tree = root_0;
			}

			}
			break;
		case 2:
			// functionCall
			{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._functionCall_in_parameter820);
			functionCall59=functionCall();
			PopFollow();

			adaptor.AddChild(root_0, functionCall59.Tree);

			}
			break;
		case 3:
			// direction
			{
			PushFollow(Follow._direction_in_parameter828);
			direction60=direction();
			PopFollow();

			stream_direction.Add(direction60.Tree);

			{
			// AST REWRITE
			retval.Tree = root_0;
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

			root_0 = (CommonTree)adaptor.Nil();
			// -> ^( DIRECTION direction )
			{
				CommonTree root_1 = (CommonTree)adaptor.Nil();
				root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(DIRECTION, "DIRECTION"), root_1);

				adaptor.AddChild(root_1, stream_direction.NextTree());

				adaptor.AddChild(root_0, root_1);
			}

			retval.Tree = root_0;
			}

			}
			break;

		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "term"
	// term : ( Ident | Integer | MINUS_ Ident -> ^( NEGATIVE Ident ) | PLUS_ Ident -> ^( PLUS Ident ) | MINUS_ term -> ^( NEGATIVE term ) | PLUS_ term -> ^( PLUS term ) );
	[GrammarRule("term")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> term()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken Ident61 = null;
		CommonToken Integer62 = null;
		CommonToken MINUS_63 = null;
		CommonToken Ident64 = null;
		CommonToken PLUS_65 = null;
		CommonToken Ident66 = null;
		CommonToken MINUS_67 = null;
		CommonToken PLUS_69 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> term68 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> term70 = null;

		CommonTree Ident61_tree = null;
		CommonTree Integer62_tree = null;
		RewriteRuleTokenStream stream_MINUS_ = new RewriteRuleTokenStream(adaptor, "token MINUS_");
		RewriteRuleTokenStream stream_Ident = new RewriteRuleTokenStream(adaptor, "token Ident");
		RewriteRuleTokenStream stream_PLUS_ = new RewriteRuleTokenStream(adaptor, "token PLUS_");
		RewriteRuleSubtreeStream stream_term = new RewriteRuleSubtreeStream(adaptor, "rule term");
		try 
		{
		int alt16 = 6;
		switch (input.LA(1)) 
		{
		case Ident:
			{
			alt16 = 1;
			}
			break;
		case Integer:
			{
			alt16 = 2;
			}
			break;
		case MINUS_:
			{
			int LA16_3 = input.LA(2);

			if ((LA16_3 == Ident))
			{
				alt16 = 3;
			}
			else if ((LA16_3 == Integer || LA16_3 == MINUS_ || LA16_3 == PLUS_))
			{
				alt16 = 5;
			}
			else
			{
				NoViableAltException nvae = new NoViableAltException("", 16, 3, input, 2);
				throw nvae;
			}
			}
			break;
		case PLUS_:
			{
			int LA16_4 = input.LA(2);

			if ((LA16_4 == Ident))
			{
				alt16 = 4;
			}
			else if ((LA16_4 == Integer || LA16_4 == MINUS_ || LA16_4 == PLUS_))
			{
				alt16 = 6;
			}
			else
			{
				NoViableAltException nvae = new NoViableAltException("", 16, 4, input, 2);
				throw nvae;
			}
			}
			break;
		default:
			{
				NoViableAltException nvae = new NoViableAltException("", 16, 0, input, 1);
				throw nvae;
			}
		}

		switch (alt16) 
		{
		case 1:
			// Ident
			{
			root_0 = (CommonTree)adaptor.Nil();

			Ident61=(CommonToken)Match(input,Ident,Follow._Ident_in_term853);  
			Ident61_tree = (CommonTree)adaptor.Create(Ident61);
			adaptor.AddChild(root_0, Ident61_tree);

			}
			break;
		case 2:
			// Integer
			{
			root_0 = (CommonTree)adaptor.Nil();

			Integer62=(CommonToken)Match(input,Integer,Follow._Integer_in_term861);  
			Integer62_tree = (CommonTree)adaptor.Create(Integer62);
			adaptor.AddChild(root_0, Integer62_tree);

			}
			break;
		case 3:
			// MINUS_ Ident
			{
			MINUS_63=(CommonToken)Match(input,MINUS_,Follow._MINUS__in_term869);  
			stream_MINUS_.Add(MINUS_63);

			Ident64=(CommonToken)Match(input,Ident,Follow._Ident_in_term871);  
			stream_Ident.Add(Ident64);

			{
			// AST REWRITE
			retval.Tree = root_0;
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

			root_0 = (CommonTree)adaptor.Nil();
			// -> ^( NEGATIVE Ident )
			{
				CommonTree root_1 = (CommonTree)adaptor.Nil();
				root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(NEGATIVE, "NEGATIVE"), root_1);

				adaptor.AddChild(root_1, stream_Ident.NextNode());

				adaptor.AddChild(root_0, root_1);
			}

			retval.Tree = root_0;
			}

			}
			break;
		case 4:
			// PLUS_ Ident
			{
			PLUS_65=(CommonToken)Match(input,PLUS_,Follow._PLUS__in_term888);  
			stream_PLUS_.Add(PLUS_65);

			Ident66=(CommonToken)Match(input,Ident,Follow._Ident_in_term890);  
			stream_Ident.Add(Ident66);

			{
			// AST REWRITE
			retval.Tree = root_0;
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

			root_0 = (CommonTree)adaptor.Nil();
			// -> ^( PLUS Ident )
			{
				CommonTree root_1 = (CommonTree)adaptor.Nil();
				root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(PLUS, "PLUS"), root_1);

				adaptor.AddChild(root_1, stream_Ident.NextNode());

				adaptor.AddChild(root_0, root_1);
			}

			retval.Tree = root_0;
			}

			}
			break;
		case 5:
			// MINUS_ term
			{
			MINUS_67=(CommonToken)Match(input,MINUS_,Follow._MINUS__in_term906);  
			stream_MINUS_.Add(MINUS_67);

			PushFollow(Follow._term_in_term908);
			term68=term();
			PopFollow();

			stream_term.Add(term68.Tree);

			{
			// AST REWRITE
			retval.Tree = root_0;
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

			root_0 = (CommonTree)adaptor.Nil();
			// -> ^( NEGATIVE term )
			{
				CommonTree root_1 = (CommonTree)adaptor.Nil();
				root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(NEGATIVE, "NEGATIVE"), root_1);

				adaptor.AddChild(root_1, stream_term.NextTree());

				adaptor.AddChild(root_0, root_1);
			}

			retval.Tree = root_0;
			}

			}
			break;
		case 6:
			// PLUS_ term
			{
			PLUS_69=(CommonToken)Match(input,PLUS_,Follow._PLUS__in_term924);  
			stream_PLUS_.Add(PLUS_69);

			PushFollow(Follow._term_in_term926);
			term70=term();
			PopFollow();

			stream_term.Add(term70.Tree);

			{
			// AST REWRITE
			retval.Tree = root_0;
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

			root_0 = (CommonTree)adaptor.Nil();
			// -> ^( PLUS term )
			{
				CommonTree root_1 = (CommonTree)adaptor.Nil();
				root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(PLUS, "PLUS"), root_1);

				adaptor.AddChild(root_1, stream_term.NextTree());

				adaptor.AddChild(root_0, root_1);
			}

			retval.Tree = root_0;
			}

			}
			break;

		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "mult"
	// mult : term ( ( '*' | '/' )^ term )* ;
	[GrammarRule("mult")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> mult()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken char_literal72 = null;
		CommonToken char_literal73 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> term71 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> term74 = null;

		CommonTree char_literal72_tree = null;
		CommonTree char_literal73_tree = null;

		try 
		{
		root_0 = (CommonTree)adaptor.Nil();

		PushFollow(Follow._term_in_mult951);
		term71=term();
		PopFollow();

		adaptor.AddChild(root_0, term71.Tree);
		// ( ( '*' | '/' )^ term )*
		while (true)
		{
			int alt18 = 2;
			int LA18_0 = input.LA(1);

			if ((LA18_0 == DIVIDE_ || LA18_0 == MULTIPLICATION_))
			{
				alt18 = 1;
			}

			if (alt18 != 1)
				break;

			// ( '*' | '/' )
			int alt17 = 2;
			int LA17_0 = input.LA(1);

			if ((LA17_0 == MULTIPLICATION_))
			{
				alt17 = 1;
			}
			else if ((LA17_0 == DIVIDE_))
			{
				alt17 = 2;
			}
			else
			{
				NoViableAltException nvae = new NoViableAltException("", 17, 0, input, 1);
				throw nvae;
			}
			switch (alt17) 
			{
			case 1:
				// '*'
				{
				char_literal72=(CommonToken)Match(input,MULTIPLICATION_,Follow._MULTIPLICATION__in_mult955); 
				char_literal72_tree = (CommonTree)adaptor.Create(char_literal72);
				root_0 = (CommonTree)adaptor.BecomeRoot(char_literal72_tree, root_0);

				}
				break;
			case 2:
				// '/'
				{
				char_literal73=(CommonToken)Match(input,DIVIDE_,Follow._DIVIDE__in_mult960); 
				char_literal73_tree = (CommonTree)adaptor.Create(char_literal73);
				root_0 = (CommonTree)adaptor.BecomeRoot(char_literal73_tree, root_0);

				}
				break;

			}

			PushFollow(Follow._term_in_mult966);
			term74=term();
			PopFollow();

			adaptor.AddChild(root_0, term74.Tree);
		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "add"
	// add : mult ( ( '+' | '-' )^ mult )* ;
	[GrammarRule("add")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> add()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken char_literal76 = null;
		CommonToken char_literal77 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> mult75 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> mult78 = null;

		CommonTree char_literal76_tree = null;
		CommonTree char_literal77_tree = null;

		try 
		{
		root_0 = (CommonTree)adaptor.Nil();

		PushFollow(Follow._mult_in_add985);
		mult75=mult();
		PopFollow();

		adaptor.AddChild(root_0, mult75.Tree);
		// ( ( '+' | '-' )^ mult )*
		while (true)
		{
			int alt20 = 2;
			int LA20_0 = input.LA(1);

			if ((LA20_0 == MINUS_ || LA20_0 == PLUS_))
			{
				alt20 = 1;
			}

			if (alt20 != 1)
				break;

			// ( '+' | '-' )
			int alt19 = 2;
			int LA19_0 = input.LA(1);

			if ((LA19_0 == PLUS_))
			{
				alt19 = 1;
			}
			else if ((LA19_0 == MINUS_))
			{
				alt19 = 2;
			}
			else
			{
				NoViableAltException nvae = new NoViableAltException("", 19, 0, input, 1);
				throw nvae;
			}
			switch (alt19) 
			{
			case 1:
				// '+'
				{
				char_literal76=(CommonToken)Match(input,PLUS_,Follow._PLUS__in_add989); 
				char_literal76_tree = (CommonTree)adaptor.Create(char_literal76);
				root_0 = (CommonTree)adaptor.BecomeRoot(char_literal76_tree, root_0);

				}
				break;
			case 2:
				// '-'
				{
				char_literal77=(CommonToken)Match(input,MINUS_,Follow._MINUS__in_add994); 
				char_literal77_tree = (CommonTree)adaptor.Create(char_literal77);
				root_0 = (CommonTree)adaptor.BecomeRoot(char_literal77_tree, root_0);

				}
				break;

			}

			PushFollow(Follow._mult_in_add998);
			mult78=mult();
			PopFollow();

			adaptor.AddChild(root_0, mult78.Tree);
		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "relation"
	// relation : add ( ( '==' | '!=' | '<' | '<=' | '>' | '>=' )^ add )* ;
	[GrammarRule("relation")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> relation()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken char_literal80 = null;
		CommonToken string_literal81 = null;
		CommonToken char_literal82 = null;
		CommonToken string_literal83 = null;
		CommonToken char_literal84 = null;
		CommonToken string_literal85 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> add79 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> add86 = null;

		CommonTree char_literal80_tree = null;
		CommonTree string_literal81_tree = null;
		CommonTree char_literal82_tree = null;
		CommonTree string_literal83_tree = null;
		CommonTree char_literal84_tree = null;
		CommonTree string_literal85_tree = null;

		try 
		{
		root_0 = (CommonTree)adaptor.Nil();

		PushFollow(Follow._add_in_relation1021);
		add79=add();
		PopFollow();

		adaptor.AddChild(root_0, add79.Tree);
		// ( ( '==' | '!=' | '<' | '<=' | '>' | '>=' )^ add )*
		while (true)
		{
			int alt22 = 2;
			int LA22_0 = input.LA(1);

			if ((LA22_0 == 53 || (LA22_0 >= 56 && LA22_0 <= 57) || (LA22_0 >= 59 && LA22_0 <= 61)))
			{
				alt22 = 1;
			}

			if (alt22 != 1)
				break;

			// ( '==' | '!=' | '<' | '<=' | '>' | '>=' )
			int alt21 = 6;
			switch (input.LA(1)) 
			{
			case 59:
				{
				alt21 = 1;
				}
				break;
			case 53:
				{
				alt21 = 2;
				}
				break;
			case 56:
				{
				alt21 = 3;
				}
				break;
			case 57:
				{
				alt21 = 4;
				}
				break;
			case 60:
				{
				alt21 = 5;
				}
				break;
			case 61:
				{
				alt21 = 6;
				}
				break;
			default:
				{
					NoViableAltException nvae = new NoViableAltException("", 21, 0, input, 1);
					throw nvae;
				}
			}
			switch (alt21) 
			{
			case 1:
				// '=='
				{
				char_literal80=(CommonToken)Match(input,59,Follow._59_in_relation1025); 
				char_literal80_tree = (CommonTree)adaptor.Create(char_literal80);
				root_0 = (CommonTree)adaptor.BecomeRoot(char_literal80_tree, root_0);

				}
				break;
			case 2:
				// '!='
				{
				string_literal81=(CommonToken)Match(input,53,Follow._53_in_relation1030); 
				string_literal81_tree = (CommonTree)adaptor.Create(string_literal81);
				root_0 = (CommonTree)adaptor.BecomeRoot(string_literal81_tree, root_0);

				}
				break;
			case 3:
				// '<'
				{
				char_literal82=(CommonToken)Match(input,56,Follow._56_in_relation1035); 
				char_literal82_tree = (CommonTree)adaptor.Create(char_literal82);
				root_0 = (CommonTree)adaptor.BecomeRoot(char_literal82_tree, root_0);

				}
				break;
			case 4:
				// '<='
				{
				string_literal83=(CommonToken)Match(input,57,Follow._57_in_relation1040); 
				string_literal83_tree = (CommonTree)adaptor.Create(string_literal83);
				root_0 = (CommonTree)adaptor.BecomeRoot(string_literal83_tree, root_0);

				}
				break;
			case 5:
				// '>'
				{
				char_literal84=(CommonToken)Match(input,60,Follow._60_in_relation1045); 
				char_literal84_tree = (CommonTree)adaptor.Create(char_literal84);
				root_0 = (CommonTree)adaptor.BecomeRoot(char_literal84_tree, root_0);

				}
				break;
			case 6:
				// '>='
				{
				string_literal85=(CommonToken)Match(input,61,Follow._61_in_relation1050); 
				string_literal85_tree = (CommonTree)adaptor.Create(string_literal85);
				root_0 = (CommonTree)adaptor.BecomeRoot(string_literal85_tree, root_0);

				}
				break;

			}

			PushFollow(Follow._add_in_relation1054);
			add86=add();
			PopFollow();

			adaptor.AddChild(root_0, add86.Tree);
		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "expression"
	// expression : ( relation ( ( AND | OR )^ relation )* | Infinity );
	[GrammarRule("expression")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> expression()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken char_literal88 = null;
		CommonToken string_literal89 = null;
		CommonToken string_literal91 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> relation87 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> relation90 = null;

		CommonTree char_literal88_tree = null;
		CommonTree string_literal89_tree = null;
		CommonTree string_literal91_tree = null;

		try 
		{
		int alt25 = 2;
		int LA25_0 = input.LA(1);

		if ((LA25_0 == Ident || LA25_0 == Integer || LA25_0 == MINUS_ || LA25_0 == PLUS_))
		{
			alt25 = 1;
		}
		else if ((LA25_0 == Infinity))
		{
			alt25 = 2;
		}
		else
		{
			NoViableAltException nvae = new NoViableAltException("", 25, 0, input, 1);
			throw nvae;
		}
		switch (alt25) 
		{
		case 1:
			// relation ( ( AND | OR )^ relation )*
			{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._relation_in_expression1077);
			relation87=relation();
			PopFollow();

			adaptor.AddChild(root_0, relation87.Tree);
			// ( ( AND | OR )^ relation )*
			while (true)
			{
				int alt24 = 2;
				int LA24_0 = input.LA(1);

				if ((LA24_0 == AND || LA24_0 == OR))
				{
					alt24 = 1;
				}

				if (alt24 != 1)
					break;

				// ( AND | OR )
				int alt23 = 2;
				int LA23_0 = input.LA(1);

				if ((LA23_0 == AND))
				{
					alt23 = 1;
				}
				else if ((LA23_0 == OR))
				{
					alt23 = 2;
				}
				else
				{
					NoViableAltException nvae = new NoViableAltException("", 23, 0, input, 1);
					throw nvae;
				}
				switch (alt23) 
				{
				case 1:
					// AND
					{
					char_literal88=(CommonToken)Match(input,AND,Follow._AND_in_expression1081); 
					char_literal88_tree = (CommonTree)adaptor.Create(char_literal88);
					root_0 = (CommonTree)adaptor.BecomeRoot(char_literal88_tree, root_0);

					}
					break;
				case 2:
					// OR
					{
					string_literal89=(CommonToken)Match(input,OR,Follow._OR_in_expression1086); 
					string_literal89_tree = (CommonTree)adaptor.Create(string_literal89);
					root_0 = (CommonTree)adaptor.BecomeRoot(string_literal89_tree, root_0);

					}
					break;

				}

				PushFollow(Follow._relation_in_expression1090);
				relation90=relation();
				PopFollow();

				adaptor.AddChild(root_0, relation90.Tree);
			}

			}
			break;
		case 2:
			// Infinity
			{
			root_0 = (CommonTree)adaptor.Nil();

			string_literal91=(CommonToken)Match(input,Infinity,Follow._Infinity_in_expression1100);  
			string_literal91_tree = (CommonTree)adaptor.Create(string_literal91);
			adaptor.AddChild(root_0, string_literal91_tree);

			}
			break;

		}
		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "object"
	// object : ( EnvelopeA | EnvelopeB | Hill | IsActionable | IsEmpty | IsObstacle | IsPickable );
	[GrammarRule("object")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> @object()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken set92 = null;

		try 
		{
		root_0 = (CommonTree)adaptor.Nil();

		set92=(CommonToken)input.LT(1);
		if ((input.LA(1) >= EnvelopeA && input.LA(1) <= EnvelopeB) || input.LA(1) == Hill || (input.LA(1) >= IsActionable && input.LA(1) <= IsPickable))
		{
			input.Consume();
			adaptor.AddChild(root_0, (CommonTree)adaptor.Create(set92));
			state.errorRecovery = false;
		}
		else
		{
			MismatchedSetException mse = new MismatchedSetException(null,input);
			throw mse;
		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	// $ANTLR start "direction"
	// direction : ( Back | Front | Here | Left | Right );
	[GrammarRule("direction")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> direction()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken set93 = null;

		try 
		{
		root_0 = (CommonTree)adaptor.Nil();

		set93=(CommonToken)input.LT(1);
		if (input.LA(1) == Back || (input.LA(1) >= Front && input.LA(1) <= Here) || input.LA(1) == Left || input.LA(1) == Right)
		{
			input.Consume();
			adaptor.AddChild(root_0, (CommonTree)adaptor.Create(set93));
			state.errorRecovery = false;
		}
		else
		{
			MismatchedSetException mse = new MismatchedSetException(null,input);
			throw mse;
		}

		retval.Stop = (CommonToken)input.LT(-1);

		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;

	}


	#region Follow sets
	private static class Follow
	{
		public static readonly BitSet _defineFunc_in_program233 = new BitSet(new ulong[]{0x0002000000800000UL});
		public static readonly BitSet _Start_in_program236 = new BitSet(new ulong[]{0x0004400040001200UL,0x000000000000003CUL});
		public static readonly BitSet _statement_in_program238 = new BitSet(new ulong[]{0x0004400040001200UL,0x000000000000003CUL});
		public static readonly BitSet _Stop_in_program241 = new BitSet(new ulong[]{0x0000000000000000UL});
		public static readonly BitSet _EOF_in_program243 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _FUNCTION_in_defineFunc261 = new BitSet(new ulong[]{0x0000000040000000UL});
		public static readonly BitSet _Ident_in_defineFunc263 = new BitSet(new ulong[]{0x0000400040081200UL,0x000000000000003CUL});
		public static readonly BitSet _statement_in_defineFunc265 = new BitSet(new ulong[]{0x0000400040081200UL,0x000000000000003CUL});
		public static readonly BitSet _END_FUNCTION_in_defineFunc268 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _assigment_in_statement302 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _functionCall_in_statement318 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _ifStatemnt_in_statement334 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _repeatStatement_in_statement342 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _whileStatement_in_statement350 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _Break_in_statement358 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _Return_in_statement374 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _68_in_assigment399 = new BitSet(new ulong[]{0x0000000040000000UL});
		public static readonly BitSet _Ident_in_assigment401 = new BitSet(new ulong[]{0x0400000000000000UL});
		public static readonly BitSet _58_in_assigment403 = new BitSet(new ulong[]{0x00000841C0000000UL});
		public static readonly BitSet _expression_in_assigment405 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _Ident_in_assigment427 = new BitSet(new ulong[]{0x0400000000000000UL});
		public static readonly BitSet _58_in_assigment429 = new BitSet(new ulong[]{0x00000841C0000000UL});
		public static readonly BitSet _expression_in_assigment431 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _66_in_ifStatemnt462 = new BitSet(new ulong[]{0x0000802006000100UL});
		public static readonly BitSet _condition_in_ifStatemnt464 = new BitSet(new ulong[]{0x4000000000000000UL});
		public static readonly BitSet _62_in_ifStatemnt466 = new BitSet(new ulong[]{0x0000400040001200UL,0x000000000000003CUL});
		public static readonly BitSet _ifPart_in_ifStatemnt468 = new BitSet(new ulong[]{0x8000000000000000UL,0x0000000000000003UL});
		public static readonly BitSet _elsif_in_ifStatemnt470 = new BitSet(new ulong[]{0x8000000000000000UL,0x0000000000000003UL});
		public static readonly BitSet _elsePart_in_ifStatemnt473 = new BitSet(new ulong[]{0x0000000000000000UL,0x0000000000000002UL});
		public static readonly BitSet _65_in_ifStatemnt476 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _statement_in_ifPart513 = new BitSet(new ulong[]{0x0000400040001202UL,0x000000000000003CUL});
		public static readonly BitSet _64_in_elsif544 = new BitSet(new ulong[]{0x0000802006000100UL});
		public static readonly BitSet _condition_in_elsif546 = new BitSet(new ulong[]{0x4000000000000000UL});
		public static readonly BitSet _62_in_elsif548 = new BitSet(new ulong[]{0x0000400040001200UL,0x000000000000003CUL});
		public static readonly BitSet _statement_in_elsif550 = new BitSet(new ulong[]{0x0000400040001202UL,0x000000000000003CUL});
		public static readonly BitSet _63_in_elsePart588 = new BitSet(new ulong[]{0x0000400040001200UL,0x000000000000003CUL});
		public static readonly BitSet _statement_in_elsePart590 = new BitSet(new ulong[]{0x0000400040001202UL,0x000000000000003CUL});
		public static readonly BitSet _67_in_repeatStatement621 = new BitSet(new ulong[]{0x00000841C0000000UL});
		public static readonly BitSet _expression_in_repeatStatement623 = new BitSet(new ulong[]{0x4000000000000000UL});
		public static readonly BitSet _62_in_repeatStatement625 = new BitSet(new ulong[]{0x0000400040001200UL,0x000000000000003EUL});
		public static readonly BitSet _statement_in_repeatStatement632 = new BitSet(new ulong[]{0x0000400040001200UL,0x000000000000003EUL});
		public static readonly BitSet _65_in_repeatStatement639 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _69_in_whileStatement675 = new BitSet(new ulong[]{0x0000802006000100UL});
		public static readonly BitSet _condition_in_whileStatement677 = new BitSet(new ulong[]{0x4000000000000000UL});
		public static readonly BitSet _62_in_whileStatement679 = new BitSet(new ulong[]{0x0000400040001200UL,0x000000000000003EUL});
		public static readonly BitSet _statement_in_whileStatement685 = new BitSet(new ulong[]{0x0000400040001200UL,0x000000000000003EUL});
		public static readonly BitSet _65_in_whileStatement692 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _direction_in_condition728 = new BitSet(new ulong[]{0x0000001E08600000UL});
		public static readonly BitSet _object_in_condition730 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _Ident_in_functionCall747 = new BitSet(new ulong[]{0x0040000000000000UL});
		public static readonly BitSet _54_in_functionCall749 = new BitSet(new ulong[]{0x00808861C6001100UL});
		public static readonly BitSet _parameter_in_functionCall751 = new BitSet(new ulong[]{0x0080000000000000UL});
		public static readonly BitSet _55_in_functionCall754 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _CallFunction_in_functionCall773 = new BitSet(new ulong[]{0x0000000040000000UL});
		public static readonly BitSet _Ident_in_functionCall775 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _expression_in_parameter804 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _functionCall_in_parameter820 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _direction_in_parameter828 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _Ident_in_term853 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _Integer_in_term861 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _MINUS__in_term869 = new BitSet(new ulong[]{0x0000000040000000UL});
		public static readonly BitSet _Ident_in_term871 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _PLUS__in_term888 = new BitSet(new ulong[]{0x0000000040000000UL});
		public static readonly BitSet _Ident_in_term890 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _MINUS__in_term906 = new BitSet(new ulong[]{0x0000084140000000UL});
		public static readonly BitSet _term_in_term908 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _PLUS__in_term924 = new BitSet(new ulong[]{0x0000084140000000UL});
		public static readonly BitSet _term_in_term926 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _term_in_mult951 = new BitSet(new ulong[]{0x0000008000008002UL});
		public static readonly BitSet _MULTIPLICATION__in_mult955 = new BitSet(new ulong[]{0x0000084140000000UL});
		public static readonly BitSet _DIVIDE__in_mult960 = new BitSet(new ulong[]{0x0000084140000000UL});
		public static readonly BitSet _term_in_mult966 = new BitSet(new ulong[]{0x0000008000008002UL});
		public static readonly BitSet _mult_in_add985 = new BitSet(new ulong[]{0x0000084000000002UL});
		public static readonly BitSet _PLUS__in_add989 = new BitSet(new ulong[]{0x0000084140000000UL});
		public static readonly BitSet _MINUS__in_add994 = new BitSet(new ulong[]{0x0000084140000000UL});
		public static readonly BitSet _mult_in_add998 = new BitSet(new ulong[]{0x0000084000000002UL});
		public static readonly BitSet _add_in_relation1021 = new BitSet(new ulong[]{0x3B20000000000002UL});
		public static readonly BitSet _59_in_relation1025 = new BitSet(new ulong[]{0x0000084140000000UL});
		public static readonly BitSet _53_in_relation1030 = new BitSet(new ulong[]{0x0000084140000000UL});
		public static readonly BitSet _56_in_relation1035 = new BitSet(new ulong[]{0x0000084140000000UL});
		public static readonly BitSet _57_in_relation1040 = new BitSet(new ulong[]{0x0000084140000000UL});
		public static readonly BitSet _60_in_relation1045 = new BitSet(new ulong[]{0x0000084140000000UL});
		public static readonly BitSet _61_in_relation1050 = new BitSet(new ulong[]{0x0000084140000000UL});
		public static readonly BitSet _add_in_relation1054 = new BitSet(new ulong[]{0x3B20000000000002UL});
		public static readonly BitSet _relation_in_expression1077 = new BitSet(new ulong[]{0x0000020000000012UL});
		public static readonly BitSet _AND_in_expression1081 = new BitSet(new ulong[]{0x0000084140000000UL});
		public static readonly BitSet _OR_in_expression1086 = new BitSet(new ulong[]{0x0000084140000000UL});
		public static readonly BitSet _relation_in_expression1090 = new BitSet(new ulong[]{0x0000020000000012UL});
		public static readonly BitSet _Infinity_in_expression1100 = new BitSet(new ulong[]{0x0000000000000002UL});
	}
	#endregion Follow sets
}
}
