/*
 * Holds string keys as compile-time constants, grouped into nested static classes under one outer
 * static class. Each value is a slash-separated path: the nested class name with its underscores
 * read as slashes, then a slash, then the constant's own name. The few exceptions are names whose
 * path holds a space, dot or parenthesis, which an identifier cannot hold, so the name shows an
 * underscore where the value keeps the real character. Nothing runs here and no state changes. The
 * only contract is that callers get exactly these strings.
 */
namespace I2.Loc
{
    /// <summary>
    /// Holds only `const string` fields and nested static classes, so it has no instances, no
    /// constructor and no order of initialisation to respect. C# copies a const value into every
    /// compiled caller at build time. If you change a value here, code in another assembly keeps
    /// the old string until it is rebuilt. The nesting is one level deep: a path such as
    /// `Blocks/Description` becomes the flat class `Blocks_Description`, not a class nested inside
    /// `Blocks`. Each entry is a parenthesised literal, which is still a constant expression, so
    /// the entries can serve as `switch` case labels and attribute arguments.
    /// </summary>
    public static class ScriptTerms
    {
        /// <summary>
        /// The eight entries directly in the outer class have no category prefix, so each value is
        /// just the constant's name: `FontAsset` holds "FontAsset". They run in ordinal order, as
        /// the members of most classes below do.
        /// </summary>
        public const string FontAsset = ("FontAsset");
        public const string FontBlocks = ("FontBlocks");
        public const string FontGUIButton = ("FontGUIButton");
        public const string FontHeader = ("FontHeader");
        public const string FontNormal = ("FontNormal");
        /// <summary>
        /// This is the bare key "NoButton". `Dojo_MessageBox.NoButton` holds the different string
        /// "Dojo/MessageBox/NoButton", so the two are not interchangeable even though both names
        /// read `NoButton`. The same holds for `YesButton`.
        /// </summary>
        public const string NoButton = ("NoButton");
        public const string TeacherAccountName = ("TeacherAccountName");
        public const string YesButton = ("YesButton");
        /// <summary>
        /// Keys under the "Activation/" prefix. Here the constant names repeat "Activation" inside
        /// the value: `ActivateGame` is "Activation/ActivateGame" but `ActivationCantConnectServer`
        /// is "Activation/ActivationCantConnectServer". When you add an entry, copy the name into
        /// the value exactly as written rather than stripping the repeated word.
        /// </summary>
        public static class Activation
        {
            public const string ActivateGame = ("Activation/ActivateGame");
            public const string ActivateLater = ("Activation/ActivateLater");
            public const string ActivateNow = ("Activation/ActivateNow");
            public const string ActivationCantConnectServer = ("Activation/ActivationCantConnectServer");
            public const string ActivationDaysRemainingInfo = ("Activation/ActivationDaysRemainingInfo");
            public const string ActivationDelayInfoMessage = ("Activation/ActivationDelayInfoMessage");
            /// <summary>
            /// The trailing digit belongs to the key. This entry holds
            /// "Activation/ActivationDelayInfoMessage2", a separate string from
            /// `ActivationDelayInfoMessage` one line up, not a second form of it.
            /// </summary>
            public const string ActivationDelayInfoMessage2 = ("Activation/ActivationDelayInfoMessage2");
            public const string ActivationDeviceRegistered = ("Activation/ActivationDeviceRegistered");
            public const string ActivationInsertFullLicenceCode = ("Activation/ActivationInsertFullLicenceCode");
            public const string ActivationInsertedKeyIsEqual = ("Activation/ActivationInsertedKeyIsEqual");
            public const string ActivationInsertedKeyIsLesser = ("Activation/ActivationInsertedKeyIsLesser");
            public const string ActivationLicenceCodeError = ("Activation/ActivationLicenceCodeError");
            public const string ActivationPopupAdditionalInfoText = ("Activation/ActivationPopupAdditionalInfoText");
            /// <summary>
            /// The `Basic` and `Starter` suffixes on this and the neighbouring popup entries each
            /// make a distinct key. Three stems get such variants:
            /// `ActivationPopupAdditionalInfoText`, `ActivationPopupInfoText` and
            /// `ActivationPopupInfoTextStarter`'s base `ActivationPopupInfoText`, each with a plain
            /// form plus `Basic` and `Starter` forms.
            /// </summary>
            public const string ActivationPopupAdditionalInfoTextBasic = ("Activation/ActivationPopupAdditionalInfoTextBasic");
            public const string ActivationPopupAdditionalInfoTextStarter = ("Activation/ActivationPopupAdditionalInfoTextStarter");
            public const string ActivationPopupInfoText = ("Activation/ActivationPopupInfoText");
            public const string ActivationPopupInfoTextBasic = ("Activation/ActivationPopupInfoTextBasic");
            public const string ActivationPopupInfoTextStarter = ("Activation/ActivationPopupInfoTextStarter");
            public const string ActivationPopupInsertLicenceText = ("Activation/ActivationPopupInsertLicenceText");
            public const string ActivationServerIsNotResponding = ("Activation/ActivationServerIsNotResponding");
            /// <summary>
            /// Names such as this one and the next two are used as they stand. Each value is simply
            /// "Activation/" followed by the name, with no other transformation.
            /// </summary>
            public const string SydaVikEdu = ("Activation/SydaVikEdu");
            public const string SydaVikHome = ("Activation/SydaVikHome");
            public const string SydaVikStarter = ("Activation/SydaVikStarter");
            public const string UpgradeLicence = ("Activation/UpgradeLicence");
        }
        /// <summary>
        /// This class covers only the two-segment "Blocks/" keys. Deeper paths such as
        /// "Blocks/Description/..." live in the sibling classes `Blocks_Description`,
        /// `Blocks_Icon`, `Blocks_Image` and `Blocks_Title`, not in classes nested inside this one.
        /// </summary>
        public static class Blocks
        {
            public const string Function = ("Blocks/Function");
            public const string Loop = ("Blocks/Loop");
        }
        /// <summary>
        /// Keys under "Blocks/Description/". Among them are all ten digit words from `Zero` to
        /// `Nine`, which `Blocks_Image` also carries in full but `Blocks_Title` does not. A value
        /// like "Blocks/Description/Five" is built by reading `Blocks_Description` as
        /// "Blocks/Description" and then appending "/Five".
        /// </summary>
        public static class Blocks_Description
        {
            public const string Activate = ("Blocks/Description/Activate");
            public const string AllDigits = ("Blocks/Description/AllDigits");
            public const string Beaver = ("Blocks/Description/Beaver");
            public const string Break = ("Blocks/Description/Break");
            public const string BreakFunction = ("Blocks/Description/BreakFunction");
            public const string CallFunction = ("Blocks/Description/CallFunction");
            public const string ControlBlueBeaver = ("Blocks/Description/ControlBlueBeaver");
            public const string ControlRedBeaver = ("Blocks/Description/ControlRedBeaver");
            public const string ControlScottie = ("Blocks/Description/ControlScottie");
            public const string ControlYellowBeaver = ("Blocks/Description/ControlYellowBeaver");
            public const string DefineFunction = ("Blocks/Description/DefineFunction");
            public const string Draw = ("Blocks/Description/Draw");
            public const string Eight = ("Blocks/Description/Eight");
            public const string Else = ("Blocks/Description/Else");
            public const string ElseIf = ("Blocks/Description/ElseIf");
            public const string End = ("Blocks/Description/End");
            public const string EndFunction = ("Blocks/Description/EndFunction");
            public const string EndLoop = ("Blocks/Description/EndLoop");
            /// <summary>
            /// A field named `Equals` hides the inherited static `object.Equals` for lookups
            /// through this class. So `Blocks_Description.Equals` names this string, not a
            /// comparison method. To compare two objects, call `object.Equals` directly.
            /// </summary>
            public const string Equals = ("Blocks/Description/Equals");
            public const string Five = ("Blocks/Description/Five");
            public const string Four = ("Blocks/Description/Four");
            /// <summary>
            /// The value keeps the name unchanged: "Blocks/Description/FunctionName". It is a
            /// separate key from `VairableName` and from the entries in `Blocks_Title` that carry
            /// letter suffixes.
            /// </summary>
            public const string FunctionName = ("Blocks/Description/FunctionName");
            public const string If = ("Blocks/Description/If");
            public const string Infinity = ("Blocks/Description/Infinity");
            public const string Jump = ("Blocks/Description/Jump");
            public const string Minus = ("Blocks/Description/Minus");
            public const string Nine = ("Blocks/Description/Nine");
            public const string Objects = ("Blocks/Description/Objects");
            public const string One = ("Blocks/Description/One");
            public const string PickUp = ("Blocks/Description/PickUp");
            public const string Place = ("Blocks/Description/Place");
            public const string Position = ("Blocks/Description/Position");
            public const string Repeat = ("Blocks/Description/Repeat");
            public const string RepeatUntil = ("Blocks/Description/RepeatUntil");
            public const string Seven = ("Blocks/Description/Seven");
            public const string Six = ("Blocks/Description/Six");
            public const string Start = ("Blocks/Description/Start");
            public const string Step = ("Blocks/Description/Step");
            public const string SwitchCharacter = ("Blocks/Description/SwitchCharacter");
            public const string Three = ("Blocks/Description/Three");
            public const string TurnLeft = ("Blocks/Description/TurnLeft");
            public const string TurnRight = ("Blocks/Description/TurnRight");
            public const string Two = ("Blocks/Description/Two");
            /// <summary>
            /// The name and value use the same spelling, "Blocks/Description/VairableName". A
            /// caller that types a different spelling gets a different string, so any rename of the
            /// constant must leave the literal matching whatever it is compared against.
            /// </summary>
            public const string VairableName = ("Blocks/Description/VairableName");
            public const string Variable = ("Blocks/Description/Variable");
            public const string Zero = ("Blocks/Description/Zero");
        }
        /// <summary>
        /// Keys under "Blocks/Icon/". They carry letter suffixes A to C for functions and X and Y
        /// for variables, the same suffixes that `Blocks_Image` and `Blocks_Title` attach to
        /// `FunctionName` and `VariableName`.
        /// </summary>
        public static class Blocks_Icon
        {
            public const string FunctionA = ("Blocks/Icon/FunctionA");
            public const string FunctionB = ("Blocks/Icon/FunctionB");
            public const string FunctionC = ("Blocks/Icon/FunctionC");
            public const string VariableX = ("Blocks/Icon/VariableX");
            public const string VariableY = ("Blocks/Icon/VariableY");
        }
        /// <summary>
        /// Keys under "Blocks/Image/". This is the largest block group here. It shares many stems
        /// with `Blocks_Description` and `Blocks_Title` (`Activate`, `Break`, `If`, `Repeat` and
        /// others), but each holds its own prefix. For example, `Blocks_Image.If` is
        /// "Blocks/Image/If" while `Blocks_Title.If` is "Blocks/Title/If".
        /// </summary>
        public static class Blocks_Image
        {
            public const string ActionSquare = ("Blocks/Image/ActionSquare");
            public const string Activate = ("Blocks/Image/Activate");
            public const string Behind = ("Blocks/Image/Behind");
            public const string Break = ("Blocks/Image/Break");
            public const string BreakFunction = ("Blocks/Image/BreakFunction");
            public const string CallFunction = ("Blocks/Image/CallFunction");
            public const string CollectableObject = ("Blocks/Image/CollectableObject");
            public const string Cross = ("Blocks/Image/Cross");
            public const string CustomAction = ("Blocks/Image/CustomAction");
            public const string DefineFunction = ("Blocks/Image/DefineFunction");
            public const string Draw = ("Blocks/Image/Draw");
            public const string Eight = ("Blocks/Image/Eight");
            public const string Else = ("Blocks/Image/Else");
            public const string ElseIf = ("Blocks/Image/ElseIf");
            public const string Empty = ("Blocks/Image/Empty");
            public const string EndFunction = ("Blocks/Image/EndFunction");
            public const string EndLoop = ("Blocks/Image/EndLoop");
            /// <summary>
            /// This is a second `Equals` field, with the same hiding effect on `object.Equals`
            /// inside `Blocks_Image` as the one in `Blocks_Description`.
            /// </summary>
            public const string Equals = ("Blocks/Image/Equals");
            public const string Five = ("Blocks/Image/Five");
            public const string Four = ("Blocks/Image/Four");
            public const string Front = ("Blocks/Image/Front");
            public const string FunctionNameA = ("Blocks/Image/FunctionNameA");
            public const string FunctionNameB = ("Blocks/Image/FunctionNameB");
            public const string FunctionNameC = ("Blocks/Image/FunctionNameC");
            public const string Here = ("Blocks/Image/Here");
            /// <summary>
            /// Used as it stands. The value is "Blocks/Image/Hil", which differs from the
            /// "Blocks/Title/ObjectsHill" key in `Blocks_Title`, so the two names cannot be built
            /// from one another.
            /// </summary>
            public const string Hil = ("Blocks/Image/Hil");
            public const string If = ("Blocks/Image/If");
            public const string Infinity = ("Blocks/Image/Infinity");
            public const string Jump = ("Blocks/Image/Jump");
            public const string Left = ("Blocks/Image/Left");
            public const string Minus = ("Blocks/Image/Minus");
            public const string Nine = ("Blocks/Image/Nine");
            public const string Obstacle = ("Blocks/Image/Obstacle");
            public const string One = ("Blocks/Image/One");
            public const string PickUp = ("Blocks/Image/PickUp");
            public const string Place = ("Blocks/Image/Place");
            public const string Plus = ("Blocks/Image/Plus");
            public const string Repeat = ("Blocks/Image/Repeat");
            public const string RepeatUntil = ("Blocks/Image/RepeatUntil");
            public const string Right = ("Blocks/Image/Right");
            public const string Seven = ("Blocks/Image/Seven");
            public const string Six = ("Blocks/Image/Six");
            public const string Square = ("Blocks/Image/Square");
            public const string Start = ("Blocks/Image/Start");
            public const string Step = ("Blocks/Image/Step");
            public const string Stop = ("Blocks/Image/Stop");
            /// <summary>
            /// The spelling is kept exactly in both the name and the value. `SwitchToRedBeaver` and
            /// `SwitchToScottie` beside it follow their own spellings, so each of the four switch
            /// keys has to be copied literally, not derived from a pattern.
            /// </summary>
            public const string SwitchToBlueBleaver = ("Blocks/Image/SwitchToBlueBleaver");
            public const string SwitchToRedBeaver = ("Blocks/Image/SwitchToRedBeaver");
            public const string SwitchToScottie = ("Blocks/Image/SwitchToScottie");
            public const string SwitchToYellowBleaver = ("Blocks/Image/SwitchToYellowBleaver");
            public const string Three = ("Blocks/Image/Three");
            public const string TurnLeft = ("Blocks/Image/TurnLeft");
            public const string TurnRight = ("Blocks/Image/TurnRight");
            public const string Two = ("Blocks/Image/Two");
            public const string Variable = ("Blocks/Image/Variable");
            public const string VariableNameX = ("Blocks/Image/VariableNameX");
            public const string VariableNameY = ("Blocks/Image/VariableNameY");
            public const string Zero = ("Blocks/Image/Zero");
        }
        /// <summary>
        /// Keys under "Blocks/Title/". Unlike the image and description groups, this one has no
        /// digit entries. It names the beavers by colour (`BeaverBlue`, `BeaverRed`,
        /// `BeaverYellow`) and prefixes the tile kinds with `Objects`, so titles do not line up
        /// one-to-one with the `Blocks_Image` names.
        /// </summary>
        public static class Blocks_Title
        {
            public const string Activate = ("Blocks/Title/Activate");
            public const string BeaverBlue = ("Blocks/Title/BeaverBlue");
            public const string BeaverRed = ("Blocks/Title/BeaverRed");
            public const string BeaverYellow = ("Blocks/Title/BeaverYellow");
            public const string Behind = ("Blocks/Title/Behind");
            public const string Break = ("Blocks/Title/Break");
            public const string BreakFunction = ("Blocks/Title/BreakFunction");
            public const string CallFunction = ("Blocks/Title/CallFunction");
            public const string ControlCharacter = ("Blocks/Title/ControlCharacter");
            public const string DefineFunction = ("Blocks/Title/DefineFunction");
            public const string Draw = ("Blocks/Title/Draw");
            public const string Else = ("Blocks/Title/Else");
            public const string ElseIf = ("Blocks/Title/ElseIf");
            public const string End = ("Blocks/Title/End");
            public const string EndFunction = ("Blocks/Title/EndFunction");
            public const string EndLoop = ("Blocks/Title/EndLoop");
            public const string Equals = ("Blocks/Title/Equals");
            public const string Front = ("Blocks/Title/Front");
            public const string FunctionNameA = ("Blocks/Title/FunctionNameA");
            public const string FunctionNameB = ("Blocks/Title/FunctionNameB");
            public const string FunctionNameC = ("Blocks/Title/FunctionNameC");
            public const string Here = ("Blocks/Title/Here");
            public const string If = ("Blocks/Title/If");
            public const string Infinity = ("Blocks/Title/Infinity");
            public const string Jump = ("Blocks/Title/Jump");
            public const string Left = ("Blocks/Title/Left");
            public const string Minus = ("Blocks/Title/Minus");
            /// <summary>
            /// The seven `Objects...` entries put the word `Objects` into the key itself, giving
            /// "Blocks/Title/ObjectsActionSquare". `Blocks_Image` uses the bare
            /// "Blocks/Image/ActionSquare" for the matching stem.
            /// </summary>
            public const string ObjectsActionSquare = ("Blocks/Title/ObjectsActionSquare");
            public const string ObjectsCollectableObject = ("Blocks/Title/ObjectsCollectableObject");
            public const string ObjectsCross = ("Blocks/Title/ObjectsCross");
            public const string ObjectsEmpty = ("Blocks/Title/ObjectsEmpty");
            public const string ObjectsHill = ("Blocks/Title/ObjectsHill");
            public const string ObjectsObstacle = ("Blocks/Title/ObjectsObstacle");
            public const string ObjectsSquare = ("Blocks/Title/ObjectsSquare");
            public const string PickUp = ("Blocks/Title/PickUp");
            public const string Place = ("Blocks/Title/Place");
            public const string Plus = ("Blocks/Title/Plus");
            public const string Repeat = ("Blocks/Title/Repeat");
            public const string RepeatUntil = ("Blocks/Title/RepeatUntil");
            public const string Right = ("Blocks/Title/Right");
            public const string Scottie = ("Blocks/Title/Scottie");
            public const string Start = ("Blocks/Title/Start");
            public const string Step = ("Blocks/Title/Step");
            public const string TurnLeft = ("Blocks/Title/TurnLeft");
            public const string TurnRight = ("Blocks/Title/TurnRight");
            public const string Variable = ("Blocks/Title/Variable");
            public const string VariableNameX = ("Blocks/Title/VariableNameX");
            public const string VariableNameY = ("Blocks/Title/VariableNameY");
        }
        /// <summary>
        /// Keys under "CommandList/". The names describe error and naming messages. Two entries,
        /// `VariableXName` and `VariableYName`, are ordinary keys here and hold
        /// "CommandList/VariableXName" and "CommandList/VariableYName", not variable names
        /// themselves.
        /// </summary>
        public static class CommandList
        {
            public const string BreakError = ("CommandList/BreakError");
            public const string CannotFindBlock = ("CommandList/CannotFindBlock");
            public const string CannotHasParameter = ("CommandList/CannotHasParameter");
            /// <summary>
            /// The suffix `2` makes "CommandList/ErrorInLine2" a key of its own, separate from
            /// "CommandList/ErrorInLine".
            /// </summary>
            public const string ErrorInLine = ("CommandList/ErrorInLine");
            public const string ErrorInLine2 = ("CommandList/ErrorInLine2");
            public const string FunReturnError = ("CommandList/FunReturnError");
            public const string InappriopriateBlockInLine = ("CommandList/InappriopriateBlockInLine");
            /// <summary>
            /// The name and value share one spelling, "CommandList/IncorrectFuncionName". The entry
            /// after it spells "Variable" in the usual way. Copy each key exactly rather than by
            /// analogy.
            /// </summary>
            public const string IncorrectFuncionName = ("CommandList/IncorrectFuncionName");
            public const string IncorrectVariableName = ("CommandList/IncorrectVariableName");
            public const string LoopWithMinusError = ("CommandList/LoopWithMinusError");
            public const string MissingBlockInFun = ("CommandList/MissingBlockInFun");
            public const string RecursionError = ("CommandList/RecursionError");
            public const string UndefinedFunction = ("CommandList/UndefinedFunction");
            public const string VariableAlreadyDefined = ("CommandList/VariableAlreadyDefined");
            public const string VariableIsNotDefined = ("CommandList/VariableIsNotDefined");
            public const string VariableXName = ("CommandList/VariableXName");
            public const string VariableYName = ("CommandList/VariableYName");
        }
        /// <summary>
        /// Keys under "Compendium/Buttons/". Entries run in ordinal string order, so `Tutorial10`
        /// to `Tutorial12` come between `Tutorial1` and `Tutorial2`. That order carries no meaning
        /// for const fields, and a new entry can go anywhere, though keeping the order makes
        /// duplicates easy to spot.
        /// </summary>
        public static class Compendium_Buttons
        {
            public const string Tutorial1 = ("Compendium/Buttons/Tutorial1");
            public const string Tutorial10 = ("Compendium/Buttons/Tutorial10");
            public const string Tutorial11 = ("Compendium/Buttons/Tutorial11");
            public const string Tutorial12 = ("Compendium/Buttons/Tutorial12");
            public const string Tutorial2 = ("Compendium/Buttons/Tutorial2");
            public const string Tutorial3 = ("Compendium/Buttons/Tutorial3");
            public const string Tutorial4 = ("Compendium/Buttons/Tutorial4");
            public const string Tutorial5 = ("Compendium/Buttons/Tutorial5");
            public const string Tutorial6 = ("Compendium/Buttons/Tutorial6");
            public const string Tutorial7 = ("Compendium/Buttons/Tutorial7");
            public const string Tutorial8 = ("Compendium/Buttons/Tutorial8");
            public const string Tutorial9 = ("Compendium/Buttons/Tutorial9");
        }
        /// <summary>
        /// Keys under "Compendium/Descriptions/". This class and `Tutorial_Titles` hold the same 26
        /// constant names, and they differ only by prefix. `ActivateTutorial` is
        /// "Compendium/Descriptions/ActivateTutorial" here and "Tutorial/Titles/ActivateTutorial"
        /// there, so adding a stem to one class does not add it to the other.
        /// </summary>
        public static class Compendium_Descriptions
        {
            public const string ActivateTutorial = ("Compendium/Descriptions/ActivateTutorial");
            public const string BeaverMoveTutorial = ("Compendium/Descriptions/BeaverMoveTutorial");
            public const string BeaverPushTutorial = ("Compendium/Descriptions/BeaverPushTutorial");
            public const string BeaverStepAndMoveTutorial = ("Compendium/Descriptions/BeaverStepAndMoveTutorial");
            public const string BeaverTurnTutorial = ("Compendium/Descriptions/BeaverTurnTutorial");
            public const string BeaverTutorial = ("Compendium/Descriptions/BeaverTutorial");
            public const string DrawTutorial = ("Compendium/Descriptions/DrawTutorial");
            public const string ElseIfTutorial = ("Compendium/Descriptions/ElseIfTutorial");
            public const string ElseTutorial = ("Compendium/Descriptions/ElseTutorial");
            public const string FunctionsTutorial = ("Compendium/Descriptions/FunctionsTutorial");
            public const string IfTutorial = ("Compendium/Descriptions/IfTutorial");
            public const string JumpTutorial = ("Compendium/Descriptions/JumpTutorial");
            public const string MakePhotoTutorial = ("Compendium/Descriptions/MakePhotoTutorial");
            public const string MathTutorial = ("Compendium/Descriptions/MathTutorial");
            public const string MoveBackTutorial = ("Compendium/Descriptions/MoveBackTutorial");
            public const string NestedLoopsTutorial = ("Compendium/Descriptions/NestedLoopsTutorial");
            public const string NumbersTutorial = ("Compendium/Descriptions/NumbersTutorial");
            public const string PickTutorial = ("Compendium/Descriptions/PickTutorial");
            public const string RepeatNotAllTutorial = ("Compendium/Descriptions/RepeatNotAllTutorial");
            public const string RepeatTutorial = ("Compendium/Descriptions/RepeatTutorial");
            public const string RepeatUntilDifferentConditionTutorial = ("Compendium/Descriptions/RepeatUntilDifferentConditionTutorial");
            public const string RepeatUntilTutorial = ("Compendium/Descriptions/RepeatUntilTutorial");
            public const string TurnTutorial = ("Compendium/Descriptions/TurnTutorial");
            public const string VariablesTutorial = ("Compendium/Descriptions/VariablesTutorial");
            public const string VideoTutorial = ("Compendium/Descriptions/VideoTutorial");
            public const string WoodenLogTutorial = ("Compendium/Descriptions/WoodenLogTutorial");
        }
        /// <summary>
        /// Keys under "Dojo/Editor/". The path has three segments, so the class name joins "Dojo"
        /// and "Editor" with one underscore. The deeper "Dojo/Editor/Errors", "Requirements" and
        /// "Tutorial" paths sit in their own sibling classes.
        /// </summary>
        public static class Dojo_Editor
        {
            public const string ExitConfirmation = ("Dojo/Editor/ExitConfirmation");
            public const string ExitConfirmationExplanation = ("Dojo/Editor/ExitConfirmationExplanation");
        }
        /// <summary>
        /// Keys under "Dojo/Editor/Errors/". Its only entry holds a dot inside the final segment.
        /// </summary>
        public static class Dojo_Editor_Errors
        {
            /// <summary>
            /// The value has a dot, "QuestModel.QuestMapDropZone", and a dot cannot appear in an
            /// identifier, so the name uses an underscore in its place. Going from value to name,
            /// replace the dot with an underscore. Going from name to value, an underscore here
            /// does not mean a slash.
            /// </summary>
            public const string QuestModel_QuestMapDropZone = ("Dojo/Editor/Errors/QuestModel.QuestMapDropZone");
        }
        /// <summary>
        /// Keys under "Dojo/Editor/Requirements/". Each value is the prefix plus the name, for
        /// example "Dojo/Editor/Requirements/StarRequirements".
        /// </summary>
        public static class Dojo_Editor_Requirements
        {
            public const string LinesOfCodeRequired = ("Dojo/Editor/Requirements/LinesOfCodeRequired");
            public const string StarRequirements = ("Dojo/Editor/Requirements/StarRequirements");
            public const string TileRequirements = ("Dojo/Editor/Requirements/TileRequirements");
        }
        /// <summary>
        /// Keys under "Dojo/Editor/Tutorial/". Sections 1 to 18 each have one `Description`, one
        /// `Icons` and one `Title` entry, which makes 54, plus `TutorialIntroduction` and
        /// `TutorialWindowTitle`. A new section needs all three suffixes added by hand, because
        /// nothing here generates them.
        /// </summary>
        public static class Dojo_Editor_Tutorial
        {
            public const string TutorialIntroduction = ("Dojo/Editor/Tutorial/TutorialIntroduction");
            public const string TutorialSection10Description = ("Dojo/Editor/Tutorial/TutorialSection10Description");
            public const string TutorialSection10Icons = ("Dojo/Editor/Tutorial/TutorialSection10Icons");
            public const string TutorialSection10Title = ("Dojo/Editor/Tutorial/TutorialSection10Title");
            public const string TutorialSection11Description = ("Dojo/Editor/Tutorial/TutorialSection11Description");
            public const string TutorialSection11Icons = ("Dojo/Editor/Tutorial/TutorialSection11Icons");
            public const string TutorialSection11Title = ("Dojo/Editor/Tutorial/TutorialSection11Title");
            public const string TutorialSection12Description = ("Dojo/Editor/Tutorial/TutorialSection12Description");
            public const string TutorialSection12Icons = ("Dojo/Editor/Tutorial/TutorialSection12Icons");
            public const string TutorialSection12Title = ("Dojo/Editor/Tutorial/TutorialSection12Title");
            public const string TutorialSection13Description = ("Dojo/Editor/Tutorial/TutorialSection13Description");
            public const string TutorialSection13Icons = ("Dojo/Editor/Tutorial/TutorialSection13Icons");
            public const string TutorialSection13Title = ("Dojo/Editor/Tutorial/TutorialSection13Title");
            public const string TutorialSection14Description = ("Dojo/Editor/Tutorial/TutorialSection14Description");
            public const string TutorialSection14Icons = ("Dojo/Editor/Tutorial/TutorialSection14Icons");
            public const string TutorialSection14Title = ("Dojo/Editor/Tutorial/TutorialSection14Title");
            public const string TutorialSection15Description = ("Dojo/Editor/Tutorial/TutorialSection15Description");
            public const string TutorialSection15Icons = ("Dojo/Editor/Tutorial/TutorialSection15Icons");
            public const string TutorialSection15Title = ("Dojo/Editor/Tutorial/TutorialSection15Title");
            public const string TutorialSection16Description = ("Dojo/Editor/Tutorial/TutorialSection16Description");
            public const string TutorialSection16Icons = ("Dojo/Editor/Tutorial/TutorialSection16Icons");
            public const string TutorialSection16Title = ("Dojo/Editor/Tutorial/TutorialSection16Title");
            public const string TutorialSection17Description = ("Dojo/Editor/Tutorial/TutorialSection17Description");
            public const string TutorialSection17Icons = ("Dojo/Editor/Tutorial/TutorialSection17Icons");
            public const string TutorialSection17Title = ("Dojo/Editor/Tutorial/TutorialSection17Title");
            public const string TutorialSection18Description = ("Dojo/Editor/Tutorial/TutorialSection18Description");
            public const string TutorialSection18Icons = ("Dojo/Editor/Tutorial/TutorialSection18Icons");
            public const string TutorialSection18Title = ("Dojo/Editor/Tutorial/TutorialSection18Title");
            /// <summary>
            /// Ordinal order puts the section 1 entries after section 18 (the character "1"
            /// followed by "D" sorts after "18"), and `TutorialIntroduction` first. The order is
            /// only textual and does not follow section numbers.
            /// </summary>
            public const string TutorialSection1Description = ("Dojo/Editor/Tutorial/TutorialSection1Description");
            public const string TutorialSection1Icons = ("Dojo/Editor/Tutorial/TutorialSection1Icons");
            public const string TutorialSection1Title = ("Dojo/Editor/Tutorial/TutorialSection1Title");
            public const string TutorialSection2Description = ("Dojo/Editor/Tutorial/TutorialSection2Description");
            public const string TutorialSection2Icons = ("Dojo/Editor/Tutorial/TutorialSection2Icons");
            public const string TutorialSection2Title = ("Dojo/Editor/Tutorial/TutorialSection2Title");
            public const string TutorialSection3Description = ("Dojo/Editor/Tutorial/TutorialSection3Description");
            public const string TutorialSection3Icons = ("Dojo/Editor/Tutorial/TutorialSection3Icons");
            public const string TutorialSection3Title = ("Dojo/Editor/Tutorial/TutorialSection3Title");
            public const string TutorialSection4Description = ("Dojo/Editor/Tutorial/TutorialSection4Description");
            public const string TutorialSection4Icons = ("Dojo/Editor/Tutorial/TutorialSection4Icons");
            public const string TutorialSection4Title = ("Dojo/Editor/Tutorial/TutorialSection4Title");
            public const string TutorialSection5Description = ("Dojo/Editor/Tutorial/TutorialSection5Description");
            public const string TutorialSection5Icons = ("Dojo/Editor/Tutorial/TutorialSection5Icons");
            public const string TutorialSection5Title = ("Dojo/Editor/Tutorial/TutorialSection5Title");
            public const string TutorialSection6Description = ("Dojo/Editor/Tutorial/TutorialSection6Description");
            public const string TutorialSection6Icons = ("Dojo/Editor/Tutorial/TutorialSection6Icons");
            public const string TutorialSection6Title = ("Dojo/Editor/Tutorial/TutorialSection6Title");
            public const string TutorialSection7Description = ("Dojo/Editor/Tutorial/TutorialSection7Description");
            public const string TutorialSection7Icons = ("Dojo/Editor/Tutorial/TutorialSection7Icons");
            public const string TutorialSection7Title = ("Dojo/Editor/Tutorial/TutorialSection7Title");
            public const string TutorialSection8Description = ("Dojo/Editor/Tutorial/TutorialSection8Description");
            public const string TutorialSection8Icons = ("Dojo/Editor/Tutorial/TutorialSection8Icons");
            public const string TutorialSection8Title = ("Dojo/Editor/Tutorial/TutorialSection8Title");
            public const string TutorialSection9Description = ("Dojo/Editor/Tutorial/TutorialSection9Description");
            public const string TutorialSection9Icons = ("Dojo/Editor/Tutorial/TutorialSection9Icons");
            public const string TutorialSection9Title = ("Dojo/Editor/Tutorial/TutorialSection9Title");
            public const string TutorialWindowTitle = ("Dojo/Editor/Tutorial/TutorialWindowTitle");
        }
        /// <summary>
        /// Keys under "Dojo/General/". These two entries hold "Dojo/General/And" and
        /// "Dojo/General/Or".
        /// </summary>
        public static class Dojo_General
        {
            public const string And = ("Dojo/General/And");
            public const string Or = ("Dojo/General/Or");
        }
        /// <summary>
        /// Keys under "Dojo/MainMenuScene/AboutScreen/". The four-segment path becomes the class
        /// name with three underscores.
        /// </summary>
        public static class Dojo_MainMenuScene_AboutScreen
        {
            public const string Content = ("Dojo/MainMenuScene/AboutScreen/Content");
        }
        /// <summary>
        /// Keys under "Dojo/MainMenuScene/LoginScreen/". The login message boxes live in the
        /// separate class `Dojo_MainMenuScene_LoginScreen_MsgBox`, whose prefix adds "/MsgBox".
        /// `InvalidQRHint` and `InvalidQRInfo` here are distinct from the entries with the same
        /// names in `Dojo_MainMenuScene_ScanQRScreen`, because the prefixes differ.
        /// </summary>
        public static class Dojo_MainMenuScene_LoginScreen
        {
            public const string EnterLoginData = ("Dojo/MainMenuScene/LoginScreen/EnterLoginData");
            public const string InstitutionIdPlaceholder = ("Dojo/MainMenuScene/LoginScreen/InstitutionIdPlaceholder");
            public const string InstitutionIdToolTip = ("Dojo/MainMenuScene/LoginScreen/InstitutionIdToolTip");
            public const string InvalidQRHint = ("Dojo/MainMenuScene/LoginScreen/InvalidQRHint");
            public const string InvalidQRInfo = ("Dojo/MainMenuScene/LoginScreen/InvalidQRInfo");
            public const string LogIn = ("Dojo/MainMenuScene/LoginScreen/LogIn");
            public const string LoginDataHeader = ("Dojo/MainMenuScene/LoginScreen/LoginDataHeader");
            public const string PasswordPlaceholder = ("Dojo/MainMenuScene/LoginScreen/PasswordPlaceholder");
            public const string PrivacyPolicy = ("Dojo/MainMenuScene/LoginScreen/PrivacyPolicy");
            /// <summary>
            /// The constant holds only the key "Dojo/MainMenuScene/LoginScreen/PrivacyPolicyURL",
            /// not an address. The same is true of `RegisterOnlineURL` and `TermsAndConditionsURL`.
            /// </summary>
            public const string PrivacyPolicyURL = ("Dojo/MainMenuScene/LoginScreen/PrivacyPolicyURL");
            public const string RegisterOnline = ("Dojo/MainMenuScene/LoginScreen/RegisterOnline");
            public const string RegisterOnlineURL = ("Dojo/MainMenuScene/LoginScreen/RegisterOnlineURL");
            public const string ScanQR = ("Dojo/MainMenuScene/LoginScreen/ScanQR");
            public const string ScanQRToolTip = ("Dojo/MainMenuScene/LoginScreen/ScanQRToolTip");
            public const string TermsAndConditions = ("Dojo/MainMenuScene/LoginScreen/TermsAndConditions");
            public const string TermsAndConditionsURL = ("Dojo/MainMenuScene/LoginScreen/TermsAndConditionsURL");
            public const string UsernamePlaceholder = ("Dojo/MainMenuScene/LoginScreen/UsernamePlaceholder");
        }
        /// <summary>
        /// Keys under ".../LoginScreen/MsgBox/". The entries come in `...Desc` and `...Title` pairs
        /// that share a stem, five pairs in all. `TokenValidationScreen_MsgBox` reuses some of
        /// these stems (`AccountBlocked`, `LoggedInOnAnotherDevice`, `UnknownError`) under its own
        /// prefix, so the strings never collide.
        /// </summary>
        public static class Dojo_MainMenuScene_LoginScreen_MsgBox
        {
            public const string AccountBlockedDesc = ("Dojo/MainMenuScene/LoginScreen/MsgBox/AccountBlockedDesc");
            public const string AccountBlockedTitle = ("Dojo/MainMenuScene/LoginScreen/MsgBox/AccountBlockedTitle");
            public const string InvalidCredentialsDesc = ("Dojo/MainMenuScene/LoginScreen/MsgBox/InvalidCredentialsDesc");
            public const string InvalidCredentialsTitle = ("Dojo/MainMenuScene/LoginScreen/MsgBox/InvalidCredentialsTitle");
            public const string LoggedInOnAnotherDeviceDesc = ("Dojo/MainMenuScene/LoginScreen/MsgBox/LoggedInOnAnotherDeviceDesc");
            public const string LoggedInOnAnotherDeviceTitle = ("Dojo/MainMenuScene/LoginScreen/MsgBox/LoggedInOnAnotherDeviceTitle");
            public const string NoInternetConnectionDesc = ("Dojo/MainMenuScene/LoginScreen/MsgBox/NoInternetConnectionDesc");
            public const string NoInternetConnectionTitle = ("Dojo/MainMenuScene/LoginScreen/MsgBox/NoInternetConnectionTitle");
            public const string UnknownErrorDesc = ("Dojo/MainMenuScene/LoginScreen/MsgBox/UnknownErrorDesc");
            public const string UnknownErrorTitle = ("Dojo/MainMenuScene/LoginScreen/MsgBox/UnknownErrorTitle");
        }
        /// <summary>
        /// Keys under "Dojo/MainMenuScene/LogoutScreen/MsgBox/". They form two `Desc`/`Title`
        /// pairs, one for the confirmation and one for the offline warning.
        /// </summary>
        public static class Dojo_MainMenuScene_LogoutScreen_MsgBox
        {
            public const string LogoutConfirmationDesc = ("Dojo/MainMenuScene/LogoutScreen/MsgBox/LogoutConfirmationDesc");
            public const string LogoutConfirmationTitle = ("Dojo/MainMenuScene/LogoutScreen/MsgBox/LogoutConfirmationTitle");
            public const string OfflineLogoutWarningDesc = ("Dojo/MainMenuScene/LogoutScreen/MsgBox/OfflineLogoutWarningDesc");
            public const string OfflineLogoutWarningTitle = ("Dojo/MainMenuScene/LogoutScreen/MsgBox/OfflineLogoutWarningTitle");
        }
        /// <summary>
        /// Keys under "Dojo/MainMenuScene/MainMenuScreen/". `ScanQR` and `Settings` here hold
        /// different strings from the same-named entries in `Dojo_MainMenuScene_LoginScreen` and
        /// `MainMenu`, because each value carries its own prefix.
        /// </summary>
        public static class Dojo_MainMenuScene_MainMenuScreen
        {
            public const string About = ("Dojo/MainMenuScene/MainMenuScreen/About");
            public const string Exit = ("Dojo/MainMenuScene/MainMenuScreen/Exit");
            public const string LoadQuest = ("Dojo/MainMenuScene/MainMenuScreen/LoadQuest");
            public const string QuestWizard = ("Dojo/MainMenuScene/MainMenuScreen/QuestWizard");
            public const string ScanBasic = ("Dojo/MainMenuScene/MainMenuScreen/ScanBasic");
            public const string ScanQR = ("Dojo/MainMenuScene/MainMenuScreen/ScanQR");
            public const string Settings = ("Dojo/MainMenuScene/MainMenuScreen/Settings");
        }
        /// <summary>
        /// Keys under "Dojo/MainMenuScene/QuestLoadScreen/". The sort entries come as a base key
        /// plus `Asc` and `Desc` variants for both date and name, which gives six sort keys.
        /// </summary>
        public static class Dojo_MainMenuScene_QuestLoadScreen
        {
            public const string DeleteConfirmHint = ("Dojo/MainMenuScene/QuestLoadScreen/DeleteConfirmHint");
            public const string DeleteConfirmInfo = ("Dojo/MainMenuScene/QuestLoadScreen/DeleteConfirmInfo");
            public const string NoQuestExistsInfo = ("Dojo/MainMenuScene/QuestLoadScreen/NoQuestExistsInfo");
            public const string NoQuestsWithFilters = ("Dojo/MainMenuScene/QuestLoadScreen/NoQuestsWithFilters");
            /// <summary>
            /// Used as it stands. The value "Dojo/MainMenuScene/QuestLoadScreen/SortByByDate"
            /// repeats "By" exactly like the name, and its `Asc` and `Desc` variants keep the same
            /// stem, while the name keys use `SortByName`.
            /// </summary>
            public const string SortByByDate = ("Dojo/MainMenuScene/QuestLoadScreen/SortByByDate");
            public const string SortByByDateAsc = ("Dojo/MainMenuScene/QuestLoadScreen/SortByByDateAsc");
            public const string SortByByDateDesc = ("Dojo/MainMenuScene/QuestLoadScreen/SortByByDateDesc");
            public const string SortByName = ("Dojo/MainMenuScene/QuestLoadScreen/SortByName");
            public const string SortByNameAsc = ("Dojo/MainMenuScene/QuestLoadScreen/SortByNameAsc");
            public const string SortByNameDesc = ("Dojo/MainMenuScene/QuestLoadScreen/SortByNameDesc");
            public const string Title = ("Dojo/MainMenuScene/QuestLoadScreen/Title");
        }
        /// <summary>
        /// Keys under "Dojo/MainMenuScene/QuestQRPreviewWindow/". Its `Title` is one of several
        /// `Title` constants whose values differ only by prefix.
        /// </summary>
        public static class Dojo_MainMenuScene_QuestQRPreviewWindow
        {
            public const string SavedToGallery = ("Dojo/MainMenuScene/QuestQRPreviewWindow/SavedToGallery");
            public const string Title = ("Dojo/MainMenuScene/QuestQRPreviewWindow/Title");
        }
        /// <summary>
        /// Keys under "Dojo/MainMenuScene/QuestWizardScreen/". Each entry is the prefix plus its
        /// name.
        /// </summary>
        public static class Dojo_MainMenuScene_QuestWizardScreen
        {
            public const string MapSize = ("Dojo/MainMenuScene/QuestWizardScreen/MapSize");
            public const string MapStyle = ("Dojo/MainMenuScene/QuestWizardScreen/MapStyle");
            public const string Title = ("Dojo/MainMenuScene/QuestWizardScreen/Title");
        }
        /// <summary>
        /// Keys under "Dojo/MainMenuScene/SaveQuestWindow/". The warning, error and confirmation
        /// entries are plain keys. Nothing here sets the limits, such as a shortest name or most
        /// quests, that their names refer to.
        /// </summary>
        public static class Dojo_MainMenuScene_SaveQuestWindow
        {
            public const string QuestNameAlreadyExistsWarning = ("Dojo/MainMenuScene/SaveQuestWindow/QuestNameAlreadyExistsWarning");
            public const string QuestNamePlaceholder = ("Dojo/MainMenuScene/SaveQuestWindow/QuestNamePlaceholder");
            public const string QuestNameTooShortError = ("Dojo/MainMenuScene/SaveQuestWindow/QuestNameTooShortError");
            public const string QuestSavedConfirmation = ("Dojo/MainMenuScene/SaveQuestWindow/QuestSavedConfirmation");
            public const string ReplaceConfirmHint = ("Dojo/MainMenuScene/SaveQuestWindow/ReplaceConfirmHint");
            public const string ReplaceConfirmInfo = ("Dojo/MainMenuScene/SaveQuestWindow/ReplaceConfirmInfo");
            public const string Title = ("Dojo/MainMenuScene/SaveQuestWindow/Title");
            public const string TooManyQuestsError = ("Dojo/MainMenuScene/SaveQuestWindow/TooManyQuestsError");
            public const string UnknownError = ("Dojo/MainMenuScene/SaveQuestWindow/UnknownError");
        }
        /// <summary>
        /// Keys under "Dojo/MainMenuScene/ScanQRScreen/". `QuestQRDetected` appears only here.
        /// </summary>
        public static class Dojo_MainMenuScene_ScanQRScreen
        {
            public const string InvalidQRHint = ("Dojo/MainMenuScene/ScanQRScreen/InvalidQRHint");
            public const string InvalidQRInfo = ("Dojo/MainMenuScene/ScanQRScreen/InvalidQRInfo");
            public const string QuestQRDetected = ("Dojo/MainMenuScene/ScanQRScreen/QuestQRDetected");
        }
        /// <summary>
        /// Keys under "Dojo/MainMenuScene/SettingsScreen/". `Logout` is
        /// "Dojo/MainMenuScene/SettingsScreen/Logout", a different string from `Level.Logout`.
        /// </summary>
        public static class Dojo_MainMenuScene_SettingsScreen
        {
            public const string AccountInfo = ("Dojo/MainMenuScene/SettingsScreen/AccountInfo");
            public const string AccountSettings = ("Dojo/MainMenuScene/SettingsScreen/AccountSettings");
            public const string Logout = ("Dojo/MainMenuScene/SettingsScreen/Logout");
        }
        /// <summary>
        /// Keys under "Dojo/MainMenuScene/SyncScreen/MsgBox/". They form four `Desc`/`Title` pairs:
        /// NoInternetConnection, SyncAborted, SyncStatus and UnknownError.
        /// </summary>
        public static class Dojo_MainMenuScene_SyncScreen_MsgBox
        {
            public const string NoInternetConnectionDesc = ("Dojo/MainMenuScene/SyncScreen/MsgBox/NoInternetConnectionDesc");
            public const string NoInternetConnectionTitle = ("Dojo/MainMenuScene/SyncScreen/MsgBox/NoInternetConnectionTitle");
            public const string SyncAbortedDesc = ("Dojo/MainMenuScene/SyncScreen/MsgBox/SyncAbortedDesc");
            public const string SyncAbortedTitle = ("Dojo/MainMenuScene/SyncScreen/MsgBox/SyncAbortedTitle");
            public const string SyncStatusDesc = ("Dojo/MainMenuScene/SyncScreen/MsgBox/SyncStatusDesc");
            public const string SyncStatusTitle = ("Dojo/MainMenuScene/SyncScreen/MsgBox/SyncStatusTitle");
            public const string UnknownErrorDesc = ("Dojo/MainMenuScene/SyncScreen/MsgBox/UnknownErrorDesc");
            public const string UnknownErrorTitle = ("Dojo/MainMenuScene/SyncScreen/MsgBox/UnknownErrorTitle");
        }
        /// <summary>
        /// Keys under "Dojo/MainMenuScene/TokenValidationScreen/MsgBox/". They form five
        /// `Desc`/`Title` pairs. `AccountRemove` and `OnlineValidationRequired` appear only here,
        /// and the other three stems also appear under the login message box prefix.
        /// </summary>
        public static class Dojo_MainMenuScene_TokenValidationScreen_MsgBox
        {
            public const string AccountBlockedDesc = ("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/AccountBlockedDesc");
            public const string AccountBlockedTitle = ("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/AccountBlockedTitle");
            public const string AccountRemoveDesc = ("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/AccountRemoveDesc");
            public const string AccountRemoveTitle = ("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/AccountRemoveTitle");
            public const string LoggedInOnAnotherDeviceDesc = ("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/LoggedInOnAnotherDeviceDesc");
            public const string LoggedInOnAnotherDeviceTitle = ("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/LoggedInOnAnotherDeviceTitle");
            public const string OnlineValidationRequiredDesc = ("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/OnlineValidationRequiredDesc");
            public const string OnlineValidationRequiredTitle = ("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/OnlineValidationRequiredTitle");
            public const string UnknownErrorDesc = ("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/UnknownErrorDesc");
            public const string UnknownErrorTitle = ("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/UnknownErrorTitle");
        }
        /// <summary>
        /// Keys under "Dojo/MessageBox/". There are six button keys. `NoButton` and `YesButton`
        /// here are longer strings than the unprefixed top-level constants of the same names.
        /// </summary>
        public static class Dojo_MessageBox
        {
            public const string AbortButton = ("Dojo/MessageBox/AbortButton");
            public const string CancelButton = ("Dojo/MessageBox/CancelButton");
            public const string NoButton = ("Dojo/MessageBox/NoButton");
            public const string OkButton = ("Dojo/MessageBox/OkButton");
            public const string RetryButton = ("Dojo/MessageBox/RetryButton");
            public const string YesButton = ("Dojo/MessageBox/YesButton");
        }
        /// <summary>
        /// Keys under "Dojo/RequirementsWindow/". The entries run in ordinal, case-sensitive order,
        /// which is why the lowercase `on` comes after `Visit`.
        /// </summary>
        public static class Dojo_RequirementsWindow
        {
            public const string Activate = ("Dojo/RequirementsWindow/Activate");
            public const string Build = ("Dojo/RequirementsWindow/Build");
            public const string DrawPath = ("Dojo/RequirementsWindow/DrawPath");
            public const string EndProgramAt = ("Dojo/RequirementsWindow/EndProgramAt");
            public const string PassPrevious = ("Dojo/RequirementsWindow/PassPrevious");
            public const string PickUp = ("Dojo/RequirementsWindow/PickUp");
            public const string Place = ("Dojo/RequirementsWindow/Place");
            public const string SolutionLength = ("Dojo/RequirementsWindow/SolutionLength");
            public const string StarsGroupHeader = ("Dojo/RequirementsWindow/StarsGroupHeader");
            public const string Title = ("Dojo/RequirementsWindow/Title");
            public const string Use = ("Dojo/RequirementsWindow/Use");
            public const string Visit = ("Dojo/RequirementsWindow/Visit");
            /// <summary>
            /// This is the only lowercase name in the file. The value keeps the lowercase too, as
            /// "Dojo/RequirementsWindow/on". Because the key has to match character for character,
            /// the case must not be changed.
            /// </summary>
            public const string on = ("Dojo/RequirementsWindow/on");
        }
        /// <summary>
        /// Keys under "Dojo/SolutionBlock/". There are eight keys, covering loops, conditions,
        /// functions and variables.
        /// </summary>
        public static class Dojo_SolutionBlock
        {
            public const string AnyLoops = ("Dojo/SolutionBlock/AnyLoops");
            public const string DifferentFunctions = ("Dojo/SolutionBlock/DifferentFunctions");
            public const string DifferentVariables = ("Dojo/SolutionBlock/DifferentVariables");
            public const string ElseCondition = ("Dojo/SolutionBlock/ElseCondition");
            public const string ElseIfCondition = ("Dojo/SolutionBlock/ElseIfCondition");
            public const string IfCondition = ("Dojo/SolutionBlock/IfCondition");
            public const string RepeatLoop = ("Dojo/SolutionBlock/RepeatLoop");
            public const string RepeatWhileLoop = ("Dojo/SolutionBlock/RepeatWhileLoop");
        }
        /// <summary>
        /// Keys under "Dojo/SummaryWindow/". Its only entry is "Dojo/SummaryWindow/Title".
        /// </summary>
        public static class Dojo_SummaryWindow
        {
            public const string Title = ("Dojo/SummaryWindow/Title");
        }
        /// <summary>
        /// Keys under "Level/". The `M1_Character` to `M10_Character` entries cover all ten
        /// numbers. Their values, such as "Level/M3_Character", differ from the same-named entries
        /// in `WorldMap_PopUps`, which hold "WorldMap/PopUps/M3_Character".
        /// </summary>
        public static class Level
        {
            public const string LeaveLevel = ("Level/LeaveLevel");
            public const string LeaveLevelConfirmation = ("Level/LeaveLevelConfirmation");
            public const string LeaveLevelConfirmationInfo = ("Level/LeaveLevelConfirmationInfo");
            public const string Logout = ("Level/Logout");
            public const string LogoutConfirmation = ("Level/LogoutConfirmation");
            public const string LogoutConfirmationInfo = ("Level/LogoutConfirmationInfo");
            public const string M10_Character = ("Level/M10_Character");
            public const string M1_Character = ("Level/M1_Character");
            public const string M2_Character = ("Level/M2_Character");
            public const string M3_Character = ("Level/M3_Character");
            public const string M4_Character = ("Level/M4_Character");
            public const string M5_Character = ("Level/M5_Character");
            public const string M6_Character = ("Level/M6_Character");
            public const string M7_Character = ("Level/M7_Character");
            public const string M8_Character = ("Level/M8_Character");
            public const string M9_Character = ("Level/M9_Character");
            public const string RemoveFunctionConfirmation = ("Level/RemoveFunctionConfirmation");
        }
        /// <summary>
        /// Keys under "Level/Popup/". The class `Level_Popup` maps to the path "Level/Popup", while
        /// the constant `Title_lose` keeps its own underscore inside the last segment.
        /// </summary>
        public static class Level_Popup
        {
            /// <summary>
            /// The value is "Level/Popup/Title_lose", with a lowercase suffix and a literal
            /// underscore. Its sibling holds "Level/Popup/Title_win".
            /// </summary>
            public const string Title_lose = ("Level/Popup/Title_lose");
            public const string Title_win = ("Level/Popup/Title_win");
        }
        /// <summary>
        /// Keys under "LoadingScreen/". `ARWarning1Edu` is a separate key from `ARWarning1`, and
        /// the `Edu` suffix is part of the string.
        /// </summary>
        public static class LoadingScreen
        {
            public const string ARWarning1 = ("LoadingScreen/ARWarning1");
            public const string ARWarning1Edu = ("LoadingScreen/ARWarning1Edu");
            public const string ARWarning2 = ("LoadingScreen/ARWarning2");
            public const string Loading = ("LoadingScreen/Loading");
        }
        /// <summary>
        /// Keys under "MainMenu/". The seven `NewPlayerName...` entries and the ten
        /// `CalibrateCamera...` entries are independent strings. They are grouped only by their
        /// shared stems, so no code here links one to another.
        /// </summary>
        public static class MainMenu
        {
            public const string Authors = ("MainMenu/Authors");
            public const string CalibrateCamera = ("MainMenu/CalibrateCamera");
            public const string CalibrateCameraAutoMode = ("MainMenu/CalibrateCameraAutoMode");
            public const string CalibrateCameraDone = ("MainMenu/CalibrateCameraDone");
            public const string CalibrateCameraFailed = ("MainMenu/CalibrateCameraFailed");
            public const string CalibrateCameraInstructions = ("MainMenu/CalibrateCameraInstructions");
            public const string CalibrateCameraManualMode = ("MainMenu/CalibrateCameraManualMode");
            public const string CalibrateCameraManualModeInstructions = ("MainMenu/CalibrateCameraManualModeInstructions");
            public const string CalibrateCameraMode1 = ("MainMenu/CalibrateCameraMode1");
            public const string CalibrateCameraMode2 = ("MainMenu/CalibrateCameraMode2");
            public const string CalibrateCameraReset = ("MainMenu/CalibrateCameraReset");
            public const string CalibrateCameraRunning = ("MainMenu/CalibrateCameraRunning");
            public const string Camera = ("MainMenu/Camera");
            public const string ChooseCamera = ("MainMenu/ChooseCamera");
            public const string ChooseCameraLongText = ("MainMenu/ChooseCameraLongText");
            public const string ChoosePlayer = ("MainMenu/ChoosePlayer");
            public const string ExitGame = ("MainMenu/ExitGame");
            public const string ExitGameMessage = ("MainMenu/ExitGameMessage");
            public const string ExitGamePopUp = ("MainMenu/ExitGamePopUp");
            public const string ExitGamePopupAdditionalMessage = ("MainMenu/ExitGamePopupAdditionalMessage");
            public const string LawButton = ("MainMenu/LawButton");
            public const string Licenses = ("MainMenu/Licenses");
            public const string LogoutMessage = ("MainMenu/LogoutMessage");
            public const string NewPlayer = ("MainMenu/NewPlayer");
            public const string NewPlayerNameContainsBannedCharacters = ("MainMenu/NewPlayerNameContainsBannedCharacters");
            public const string NewPlayerNameInfoPopup = ("MainMenu/NewPlayerNameInfoPopup");
            public const string NewPlayerNameIsReserved = ("MainMenu/NewPlayerNameIsReserved");
            public const string NewPlayerNameIsTooLong = ("MainMenu/NewPlayerNameIsTooLong");
            public const string NewPlayerNameStartsWithBannedSymbols = ("MainMenu/NewPlayerNameStartsWithBannedSymbols");
            public const string NewPlayerNameTaken = ("MainMenu/NewPlayerNameTaken");
            public const string NewPlayerStartingModule = ("MainMenu/NewPlayerStartingModule");
            public const string NoWebCamFound = ("MainMenu/NoWebCamFound");
            public const string Progress = ("MainMenu/Progress");
            public const string Settings = ("MainMenu/Settings");
            public const string StartFrom = ("MainMenu/StartFrom");
            public const string Stats = ("MainMenu/Stats");
        }
        /// <summary>
        /// Keys under "MainMenu/AboutGame/". There are two entries, `Message` and `Title`.
        /// </summary>
        public static class MainMenu_AboutGame
        {
            public const string Message = ("MainMenu/AboutGame/Message");
            public const string Title = ("MainMenu/AboutGame/Title");
        }
        /// <summary>
        /// Keys under "MainMenu/Language/". Most names are plain language names that equal the last
        /// path segment. The first entry is the one whose segment holds characters that an
        /// identifier cannot contain.
        /// </summary>
        public static class MainMenu_Language
        {
            /// <summary>
            /// The value's last segment is "Arabic (U.A.E.)". Each space, parenthesis and dot in it
            /// becomes an underscore in the name: "Arabic" then space→"_", "("→"_", "U", "."→"_",
            /// "A", "."→"_", "E", "."→"_", ")"→"_", which gives `Arabic__U_A_E__`. The value keeps
            /// the original characters, and only the value reaches callers.
            /// </summary>
            public const string Arabic__U_A_E__ = ("MainMenu/Language/Arabic (U.A.E.)");
            public const string Catalan = ("MainMenu/Language/Catalan");
            public const string Czech = ("MainMenu/Language/Czech");
            public const string Danish = ("MainMenu/Language/Danish");
            public const string English = ("MainMenu/Language/English");
            public const string French = ("MainMenu/Language/French");
            public const string German = ("MainMenu/Language/German");
            public const string Hungarian = ("MainMenu/Language/Hungarian");
            public const string Italian = ("MainMenu/Language/Italian");
            public const string Japanese = ("MainMenu/Language/Japanese");
            public const string Korean = ("MainMenu/Language/Korean");
            public const string Latvian = ("MainMenu/Language/Latvian");
            public const string Lithuanian = ("MainMenu/Language/Lithuanian");
            public const string Polish = ("MainMenu/Language/Polish");
            public const string Russian = ("MainMenu/Language/Russian");
            public const string Slovak = ("MainMenu/Language/Slovak");
            public const string Spanish = ("MainMenu/Language/Spanish");
            public const string Swedish = ("MainMenu/Language/Swedish");
            public const string Ukrainian = ("MainMenu/Language/Ukrainian");
        }
        /// <summary>
        /// Keys under "MainMenu/Language/Arabic/". This class is a sibling of `MainMenu_Language`,
        /// not nested inside it. It holds its own prefix, which adds one more segment.
        /// </summary>
        public static class MainMenu_Language_Arabic
        {
            /// <summary>
            /// The value's last segment contains a space, "Saudi Arabia", so the name puts an
            /// underscore in that place.
            /// </summary>
            public const string Saudi_Arabia = ("MainMenu/Language/Arabic/Saudi Arabia");
        }
        /// <summary>
        /// Keys under "MainMenu/NewPlayerWindow/". Its only entry is
        /// "MainMenu/NewPlayerWindow/Name".
        /// </summary>
        public static class MainMenu_NewPlayerWindow
        {
            public const string Name = ("MainMenu/NewPlayerWindow/Name");
        }
        /// <summary>
        /// Keys under "MainMenu/RemoveAccount/". There are two message keys, `AdditionalMessage`
        /// and `MainMessage`.
        /// </summary>
        public static class MainMenu_RemoveAccount
        {
            public const string AdditionalMessage = ("MainMenu/RemoveAccount/AdditionalMessage");
            public const string MainMessage = ("MainMenu/RemoveAccount/MainMessage");
        }
        /// <summary>
        /// Keys under "MainMenu/Update/". These are ten keys for the update dialog. `Ok` here holds
        /// "MainMenu/Update/Ok", a different string from `Dojo_MessageBox.OkButton`.
        /// </summary>
        public static class MainMenu_Update
        {
            public const string BackgroundDownloadMessage = ("MainMenu/Update/BackgroundDownloadMessage");
            public const string DoItMyself = ("MainMenu/Update/DoItMyself");
            public const string DownloadNow = ("MainMenu/Update/DownloadNow");
            public const string InstallByHand = ("MainMenu/Update/InstallByHand");
            public const string InstallLater = ("MainMenu/Update/InstallLater");
            public const string InstallMessage = ("MainMenu/Update/InstallMessage");
            public const string InstallNowButton = ("MainMenu/Update/InstallNowButton");
            public const string NewVersionGameWindow = ("MainMenu/Update/NewVersionGameWindow");
            public const string Ok = ("MainMenu/Update/Ok");
            public const string RemindMeInWeek = ("MainMenu/Update/RemindMeInWeek");
        }
        /// <summary>
        /// Keys under "Map/". `ModuleNumber2` and `TaskNumber2` are separate keys from their
        /// unsuffixed forms, because the digit is part of the string.
        /// </summary>
        public static class Map
        {
            public const string ButtonsPosition = ("Map/ButtonsPosition");
            public const string ModuleNumber = ("Map/ModuleNumber");
            public const string ModuleNumber2 = ("Map/ModuleNumber2");
            public const string TaskNumber = ("Map/TaskNumber");
            public const string TaskNumber2 = ("Map/TaskNumber2");
        }
        /// <summary>
        /// Keys under "Map/Image/". The two button keys here differ from the `Dojo_MessageBox`
        /// button keys by prefix and by name.
        /// </summary>
        public static class Map_Image
        {
            public const string CancelButton = ("Map/Image/CancelButton");
            public const string ConfirmButton = ("Map/Image/ConfirmButton");
        }
        /// <summary>
        /// Keys under "Popup/". The deeper "Popup/Lose", "Popup/Lose/Orders",
        /// "Popup/Lose/WinConditions" and "Popup/Win" paths each have their own sibling class.
        /// </summary>
        public static class Popup
        {
            public const string EduVer = ("Popup/EduVer");
            public const string HomeVer = ("Popup/HomeVer");
            public const string WrongBlocks = ("Popup/WrongBlocks");
        }
        /// <summary>
        /// Keys under "Popup/Lose/". `CannotExecuteOrder2` is a separate key from
        /// `CannotExecuteOrder`.
        /// </summary>
        public static class Popup_Lose
        {
            public const string CannotControlBeaver = ("Popup/Lose/CannotControlBeaver");
            public const string CannotDraw = ("Popup/Lose/CannotDraw");
            public const string CannotExecuteOrder = ("Popup/Lose/CannotExecuteOrder");
            public const string CannotExecuteOrder2 = ("Popup/Lose/CannotExecuteOrder2");
            public const string CannotFindMarkers = ("Popup/Lose/CannotFindMarkers");
            public const string CannotOpenCamera = ("Popup/Lose/CannotOpenCamera");
        }
        /// <summary>
        /// Keys under "Popup/Lose/Orders/". There are five short order names, and each is the
        /// prefix plus the name, for example "Popup/Lose/Orders/Jump".
        /// </summary>
        public static class Popup_Lose_Orders
        {
            public const string Jump = ("Popup/Lose/Orders/Jump");
            public const string Leave = ("Popup/Lose/Orders/Leave");
            public const string Move = ("Popup/Lose/Orders/Move");
            public const string Pick = ("Popup/Lose/Orders/Pick");
            public const string Use = ("Popup/Lose/Orders/Use");
        }
        /// <summary>
        /// Keys under "Popup/Lose/WinConditions/". The `HOME` suffix in
        /// `NeedGoToTheEndOfTheRoadHOME` stays uppercase in the value, and the key must match it
        /// exactly.
        /// </summary>
        public static class Popup_Lose_WinConditions
        {
            public const string NeedCollectObjects = ("Popup/Lose/WinConditions/NeedCollectObjects");
            public const string NeedGoToDestinationTiles = ("Popup/Lose/WinConditions/NeedGoToDestinationTiles");
            public const string NeedGoToTheEndOfTheRoadHOME = ("Popup/Lose/WinConditions/NeedGoToTheEndOfTheRoadHOME");
            public const string NeedToBuildRoad = ("Popup/Lose/WinConditions/NeedToBuildRoad");
            public const string NeedToDrawAllPaths = ("Popup/Lose/WinConditions/NeedToDrawAllPaths");
            public const string NeedToGoThroughX = ("Popup/Lose/WinConditions/NeedToGoThroughX");
            public const string NeedToPlantPlants = ("Popup/Lose/WinConditions/NeedToPlantPlants");
            public const string NeedTurnOnLighthouses = ("Popup/Lose/WinConditions/NeedTurnOnLighthouses");
        }
        /// <summary>
        /// Keys under "Popup/Win/". The `NeedUseRequiredMarkers2` family splits into a whole key
        /// plus `BlocksPart` and `MainPart` keys. All three are separate strings, and none is built
        /// from another here.
        /// </summary>
        public static class Popup_Win
        {
            public const string CanBeDoneWithLessMarkers = ("Popup/Win/CanBeDoneWithLessMarkers");
            public const string CanBeDoneWithLessMarkers2 = ("Popup/Win/CanBeDoneWithLessMarkers2");
            public const string CanBeDoneWithLessMarkersSolveWithLinesOrLess = ("Popup/Win/CanBeDoneWithLessMarkersSolveWithLinesOrLess");
            public const string Gratulations = ("Popup/Win/Gratulations");
            public const string NeedUseRequiredMarkers = ("Popup/Win/NeedUseRequiredMarkers");
            public const string NeedUseRequiredMarkers2 = ("Popup/Win/NeedUseRequiredMarkers2");
            public const string NeedUseRequiredMarkers2BlocksPart = ("Popup/Win/NeedUseRequiredMarkers2BlocksPart");
            public const string NeedUseRequiredMarkers2MainPart = ("Popup/Win/NeedUseRequiredMarkers2MainPart");
        }
        /// <summary>
        /// Keys under "Tutorial/". The deeper "Tutorial/Content", "Tutorial/Mini" and
        /// "Tutorial/Titles" paths sit in sibling classes.
        /// </summary>
        public static class Tutorial
        {
            public const string DontShowAgain = ("Tutorial/DontShowAgain");
            public const string TutorialTitle = ("Tutorial/TutorialTitle");
        }
        /// <summary>
        /// Keys under "Tutorial/Content/". Each name is a stem with a `SceneN` suffix, and the
        /// scene numbers for a stem run from 1 up without gaps in every group listed. For example,
        /// `M9ElseTutorialScene1` through `M9ElseTutorialScene6` are six keys.
        /// </summary>
        public static class Tutorial_Content
        {
            /// <summary>
            /// Ordinal order puts the `M10` stems before the `M1` stems, because "0" sorts before
            /// letters such as "M". The order does not follow numeric value.
            /// </summary>
            public const string M10DrawTutorialScene1 = ("Tutorial/Content/M10DrawTutorialScene1");
            public const string M10FunctionsTutorialScene1 = ("Tutorial/Content/M10FunctionsTutorialScene1");
            public const string M10FunctionsTutorialScene2 = ("Tutorial/Content/M10FunctionsTutorialScene2");
            public const string M10FunctionsTutorialScene3 = ("Tutorial/Content/M10FunctionsTutorialScene3");
            public const string M10FunctionsTutorialScene4 = ("Tutorial/Content/M10FunctionsTutorialScene4");
            public const string M1MakePhotoTutorialScene1 = ("Tutorial/Content/M1MakePhotoTutorialScene1");
            public const string M1MakePhotoTutorialScene2 = ("Tutorial/Content/M1MakePhotoTutorialScene2");
            public const string M1MakePhotoTutorialScene3 = ("Tutorial/Content/M1MakePhotoTutorialScene3");
            public const string M1MakePhotoTutorialScene4 = ("Tutorial/Content/M1MakePhotoTutorialScene4");
            public const string M1MakePhotoTutorialScene5 = ("Tutorial/Content/M1MakePhotoTutorialScene5");
            public const string M1MakePhotoTutorialScene6 = ("Tutorial/Content/M1MakePhotoTutorialScene6");
            public const string M1MakePhotoTutorialScene7 = ("Tutorial/Content/M1MakePhotoTutorialScene7");
            public const string M1MakePhotoTutorialScene8 = ("Tutorial/Content/M1MakePhotoTutorialScene8");
            public const string M1MoveBackTutorialScene1 = ("Tutorial/Content/M1MoveBackTutorialScene1");
            public const string M1NumbersTutorialScene1 = ("Tutorial/Content/M1NumbersTutorialScene1");
            public const string M1NumbersTutorialScene2 = ("Tutorial/Content/M1NumbersTutorialScene2");
            public const string M1NumbersTutorialScene3 = ("Tutorial/Content/M1NumbersTutorialScene3");
            public const string M1TurnTutorialScene1 = ("Tutorial/Content/M1TurnTutorialScene1");
            public const string M2JumpTutorialScene1 = ("Tutorial/Content/M2JumpTutorialScene1");
            public const string M2PickTutorialScene1 = ("Tutorial/Content/M2PickTutorialScene1");
            public const string M3NestedLoopsTutorialScene1 = ("Tutorial/Content/M3NestedLoopsTutorialScene1");
            public const string M3RepeatNotAllTutorialScene1 = ("Tutorial/Content/M3RepeatNotAllTutorialScene1");
            public const string M3RepeatTutorialScene1 = ("Tutorial/Content/M3RepeatTutorialScene1");
            public const string M3RepeatTutorialScene2 = ("Tutorial/Content/M3RepeatTutorialScene2");
            public const string M3RepeatTutorialScene3 = ("Tutorial/Content/M3RepeatTutorialScene3");
            public const string M4BeaverMoveTutorialScene1 = ("Tutorial/Content/M4BeaverMoveTutorialScene1");
            public const string M4BeaverStepAndMoveTutorialScene1 = ("Tutorial/Content/M4BeaverStepAndMoveTutorialScene1");
            public const string M4BeaverTurnTutorialScene1 = ("Tutorial/Content/M4BeaverTurnTutorialScene1");
            public const string M4BeaverTutorialScene1 = ("Tutorial/Content/M4BeaverTutorialScene1");
            public const string M5ActivateTutorialScene1 = ("Tutorial/Content/M5ActivateTutorialScene1");
            public const string M5BeaverPushTutorialScene1 = ("Tutorial/Content/M5BeaverPushTutorialScene1");
            public const string M5WoodenLogTutorialScene1 = ("Tutorial/Content/M5WoodenLogTutorialScene1");
            public const string M6RepeatUntilDifferentConditionTutorialScene1 = ("Tutorial/Content/M6RepeatUntilDifferentConditionTutorialScene1");
            public const string M6RepeatUntilTutorialScene1 = ("Tutorial/Content/M6RepeatUntilTutorialScene1");
            public const string M6RepeatUntilTutorialScene2 = ("Tutorial/Content/M6RepeatUntilTutorialScene2");
            public const string M6RepeatUntilTutorialScene3 = ("Tutorial/Content/M6RepeatUntilTutorialScene3");
            public const string M6RepeatUntilTutorialScene4 = ("Tutorial/Content/M6RepeatUntilTutorialScene4");
            public const string M7MathTutorialScene1 = ("Tutorial/Content/M7MathTutorialScene1");
            public const string M7VariablesTutorialScene1 = ("Tutorial/Content/M7VariablesTutorialScene1");
            public const string M7VariablesTutorialScene2 = ("Tutorial/Content/M7VariablesTutorialScene2");
            public const string M7VariablesTutorialScene3 = ("Tutorial/Content/M7VariablesTutorialScene3");
            public const string M7VariablesTutorialScene4 = ("Tutorial/Content/M7VariablesTutorialScene4");
            public const string M7VariablesTutorialScene5 = ("Tutorial/Content/M7VariablesTutorialScene5");
            public const string M7VariablesTutorialScene6 = ("Tutorial/Content/M7VariablesTutorialScene6");
            public const string M8IfTutorialScene1 = ("Tutorial/Content/M8IfTutorialScene1");
            public const string M8IfTutorialScene2 = ("Tutorial/Content/M8IfTutorialScene2");
            public const string M8IfTutorialScene3 = ("Tutorial/Content/M8IfTutorialScene3");
            public const string M8IfTutorialScene4 = ("Tutorial/Content/M8IfTutorialScene4");
            public const string M8IfTutorialScene5 = ("Tutorial/Content/M8IfTutorialScene5");
            public const string M9ElseIfTutorialScene1 = ("Tutorial/Content/M9ElseIfTutorialScene1");
            public const string M9ElseIfTutorialScene2 = ("Tutorial/Content/M9ElseIfTutorialScene2");
            public const string M9ElseIfTutorialScene3 = ("Tutorial/Content/M9ElseIfTutorialScene3");
            public const string M9ElseIfTutorialScene4 = ("Tutorial/Content/M9ElseIfTutorialScene4");
            public const string M9ElseIfTutorialScene5 = ("Tutorial/Content/M9ElseIfTutorialScene5");
            public const string M9ElseIfTutorialScene6 = ("Tutorial/Content/M9ElseIfTutorialScene6");
            public const string M9ElseTutorialScene1 = ("Tutorial/Content/M9ElseTutorialScene1");
            public const string M9ElseTutorialScene2 = ("Tutorial/Content/M9ElseTutorialScene2");
            public const string M9ElseTutorialScene3 = ("Tutorial/Content/M9ElseTutorialScene3");
            public const string M9ElseTutorialScene4 = ("Tutorial/Content/M9ElseTutorialScene4");
            public const string M9ElseTutorialScene5 = ("Tutorial/Content/M9ElseTutorialScene5");
            public const string M9ElseTutorialScene6 = ("Tutorial/Content/M9ElseTutorialScene6");
            public const string VideoTutorialScene1 = ("Tutorial/Content/VideoTutorialScene1");
            public const string VideoTutorialScene2 = ("Tutorial/Content/VideoTutorialScene2");
            public const string VideoTutorialScene3 = ("Tutorial/Content/VideoTutorialScene3");
            public const string VideoTutorialScene4 = ("Tutorial/Content/VideoTutorialScene4");
        }
        /// <summary>
        /// Keys under "Tutorial/Mini/". The names are used as they stand, and each value is simply
        /// "Tutorial/Mini/" plus the name. Suffix digits are not contiguous across a stem, so do
        /// not assume a neighbour exists, for example `M10Z4` following `M10Z2`.
        /// </summary>
        public static class Tutorial_Mini
        {
            /// <summary>
            /// Ordinal sorting again places all `M10` entries ahead of `M1Z2`, because "0" comes
            /// before "Z".
            /// </summary>
            public const string M10Z1 = ("Tutorial/Mini/M10Z1");
            public const string M10Z2 = ("Tutorial/Mini/M10Z2");
            public const string M10Z4 = ("Tutorial/Mini/M10Z4");
            public const string M10Z5 = ("Tutorial/Mini/M10Z5");
            public const string M10Z6 = ("Tutorial/Mini/M10Z6");
            public const string M1Z2 = ("Tutorial/Mini/M1Z2");
            public const string M1Z6 = ("Tutorial/Mini/M1Z6");
            public const string M2Z1 = ("Tutorial/Mini/M2Z1");
            public const string M3Z1 = ("Tutorial/Mini/M3Z1");
            public const string M4Z6 = ("Tutorial/Mini/M4Z6");
            public const string M4Z7 = ("Tutorial/Mini/M4Z7");
            public const string M5Z5 = ("Tutorial/Mini/M5Z5");
            public const string M5Z7 = ("Tutorial/Mini/M5Z7");
            public const string M6Z1 = ("Tutorial/Mini/M6Z1");
            public const string M6Z2 = ("Tutorial/Mini/M6Z2");
            public const string M6Z3 = ("Tutorial/Mini/M6Z3");
            public const string M6Z4 = ("Tutorial/Mini/M6Z4");
            public const string M6Z5 = ("Tutorial/Mini/M6Z5");
            public const string M6Z6 = ("Tutorial/Mini/M6Z6");
            public const string M6Z7 = ("Tutorial/Mini/M6Z7");
            public const string M6Z8 = ("Tutorial/Mini/M6Z8");
            public const string M7Z1 = ("Tutorial/Mini/M7Z1");
            /// <summary>
            /// The uppercase `HOME` suffix is part of the key. "Tutorial/Mini/M7Z1HOME" and
            /// "Tutorial/Mini/M7Z1" are two distinct strings.
            /// </summary>
            public const string M7Z1HOME = ("Tutorial/Mini/M7Z1HOME");
            public const string M7Z2HOME = ("Tutorial/Mini/M7Z2HOME");
            public const string M7Z3 = ("Tutorial/Mini/M7Z3");
            public const string M7Z4 = ("Tutorial/Mini/M7Z4");
            public const string M7Z5HOME = ("Tutorial/Mini/M7Z5HOME");
            public const string M7Z6 = ("Tutorial/Mini/M7Z6");
            public const string M7Z7 = ("Tutorial/Mini/M7Z7");
            public const string M7Z7HOME = ("Tutorial/Mini/M7Z7HOME");
            public const string M7Z9 = ("Tutorial/Mini/M7Z9");
            public const string M8Z5 = ("Tutorial/Mini/M8Z5");
            public const string M8Z6 = ("Tutorial/Mini/M8Z6");
            public const string M8Z7 = ("Tutorial/Mini/M8Z7");
            public const string M9Z5 = ("Tutorial/Mini/M9Z5");
            public const string M9Z7 = ("Tutorial/Mini/M9Z7");
        }
        /// <summary>
        /// Keys under "Tutorial/Titles/". It holds the same 26 names as `Compendium_Descriptions`.
        /// A name shared by both classes still gives two different strings, because the prefixes
        /// differ.
        /// </summary>
        public static class Tutorial_Titles
        {
            public const string ActivateTutorial = ("Tutorial/Titles/ActivateTutorial");
            public const string BeaverMoveTutorial = ("Tutorial/Titles/BeaverMoveTutorial");
            public const string BeaverPushTutorial = ("Tutorial/Titles/BeaverPushTutorial");
            public const string BeaverStepAndMoveTutorial = ("Tutorial/Titles/BeaverStepAndMoveTutorial");
            public const string BeaverTurnTutorial = ("Tutorial/Titles/BeaverTurnTutorial");
            public const string BeaverTutorial = ("Tutorial/Titles/BeaverTutorial");
            public const string DrawTutorial = ("Tutorial/Titles/DrawTutorial");
            public const string ElseIfTutorial = ("Tutorial/Titles/ElseIfTutorial");
            public const string ElseTutorial = ("Tutorial/Titles/ElseTutorial");
            public const string FunctionsTutorial = ("Tutorial/Titles/FunctionsTutorial");
            public const string IfTutorial = ("Tutorial/Titles/IfTutorial");
            public const string JumpTutorial = ("Tutorial/Titles/JumpTutorial");
            public const string MakePhotoTutorial = ("Tutorial/Titles/MakePhotoTutorial");
            public const string MathTutorial = ("Tutorial/Titles/MathTutorial");
            public const string MoveBackTutorial = ("Tutorial/Titles/MoveBackTutorial");
            public const string NestedLoopsTutorial = ("Tutorial/Titles/NestedLoopsTutorial");
            public const string NumbersTutorial = ("Tutorial/Titles/NumbersTutorial");
            public const string PickTutorial = ("Tutorial/Titles/PickTutorial");
            public const string RepeatNotAllTutorial = ("Tutorial/Titles/RepeatNotAllTutorial");
            public const string RepeatTutorial = ("Tutorial/Titles/RepeatTutorial");
            public const string RepeatUntilDifferentConditionTutorial = ("Tutorial/Titles/RepeatUntilDifferentConditionTutorial");
            public const string RepeatUntilTutorial = ("Tutorial/Titles/RepeatUntilTutorial");
            public const string TurnTutorial = ("Tutorial/Titles/TurnTutorial");
            public const string VariablesTutorial = ("Tutorial/Titles/VariablesTutorial");
            public const string VideoTutorial = ("Tutorial/Titles/VideoTutorial");
            public const string WoodenLogTutorial = ("Tutorial/Titles/WoodenLogTutorial");
        }
        /// <summary>
        /// Keys under "WorldMap/". There are two button keys, "WorldMap/IntroButton" and
        /// "WorldMap/OutroButton".
        /// </summary>
        public static class WorldMap
        {
            public const string IntroButton = ("WorldMap/IntroButton");
            public const string OutroButton = ("WorldMap/OutroButton");
        }
        /// <summary>
        /// Keys under "WorldMap/PopUps/". Each of M1 to M10 has four entries, `_Character`,
        /// `_Country`, `_Message` and `_ModuleInfo`, which makes 40. The rest are
        /// `BlocksWindowTitle` and four `HOME` variants. The `_Character` values here begin
        /// "WorldMap/PopUps/", unlike the "Level/" entries of the same names.
        /// </summary>
        public static class WorldMap_PopUps
        {
            public const string BlocksWindowTitle = ("WorldMap/PopUps/BlocksWindowTitle");
            public const string M10_Character = ("WorldMap/PopUps/M10_Character");
            public const string M10_Country = ("WorldMap/PopUps/M10_Country");
            public const string M10_Message = ("WorldMap/PopUps/M10_Message");
            public const string M10_ModuleInfo = ("WorldMap/PopUps/M10_ModuleInfo");
            /// <summary>
            /// The `HOME` variants sit beside the plain forms as separate keys. Only M1, M3 and M7
            /// have a `HOME` country key, and only M7 also has a `HOME` module info key.
            /// </summary>
            public const string M1HOME_Country = ("WorldMap/PopUps/M1HOME_Country");
            public const string M1_Character = ("WorldMap/PopUps/M1_Character");
            public const string M1_Country = ("WorldMap/PopUps/M1_Country");
            public const string M1_Message = ("WorldMap/PopUps/M1_Message");
            public const string M1_ModuleInfo = ("WorldMap/PopUps/M1_ModuleInfo");
            public const string M2_Character = ("WorldMap/PopUps/M2_Character");
            public const string M2_Country = ("WorldMap/PopUps/M2_Country");
            public const string M2_Message = ("WorldMap/PopUps/M2_Message");
            public const string M2_ModuleInfo = ("WorldMap/PopUps/M2_ModuleInfo");
            public const string M3HOME_Country = ("WorldMap/PopUps/M3HOME_Country");
            public const string M3_Character = ("WorldMap/PopUps/M3_Character");
            public const string M3_Country = ("WorldMap/PopUps/M3_Country");
            public const string M3_Message = ("WorldMap/PopUps/M3_Message");
            public const string M3_ModuleInfo = ("WorldMap/PopUps/M3_ModuleInfo");
            public const string M4_Character = ("WorldMap/PopUps/M4_Character");
            public const string M4_Country = ("WorldMap/PopUps/M4_Country");
            public const string M4_Message = ("WorldMap/PopUps/M4_Message");
            public const string M4_ModuleInfo = ("WorldMap/PopUps/M4_ModuleInfo");
            public const string M5_Character = ("WorldMap/PopUps/M5_Character");
            public const string M5_Country = ("WorldMap/PopUps/M5_Country");
            public const string M5_Message = ("WorldMap/PopUps/M5_Message");
            public const string M5_ModuleInfo = ("WorldMap/PopUps/M5_ModuleInfo");
            public const string M6_Character = ("WorldMap/PopUps/M6_Character");
            public const string M6_Country = ("WorldMap/PopUps/M6_Country");
            public const string M6_Message = ("WorldMap/PopUps/M6_Message");
            public const string M6_ModuleInfo = ("WorldMap/PopUps/M6_ModuleInfo");
            /// <summary>
            /// Holds "WorldMap/PopUps/M7HOME_ModuleInfo". The underscore is part of the key, and
            /// this entry is separate from `M7_ModuleInfo` below it.
            /// </summary>
            public const string M7HOME_Country = ("WorldMap/PopUps/M7HOME_Country");
            public const string M7HOME_ModuleInfo = ("WorldMap/PopUps/M7HOME_ModuleInfo");
            public const string M7_Character = ("WorldMap/PopUps/M7_Character");
            public const string M7_Country = ("WorldMap/PopUps/M7_Country");
            public const string M7_Message = ("WorldMap/PopUps/M7_Message");
            public const string M7_ModuleInfo = ("WorldMap/PopUps/M7_ModuleInfo");
            public const string M8_Character = ("WorldMap/PopUps/M8_Character");
            public const string M8_Country = ("WorldMap/PopUps/M8_Country");
            public const string M8_Message = ("WorldMap/PopUps/M8_Message");
            public const string M8_ModuleInfo = ("WorldMap/PopUps/M8_ModuleInfo");
            public const string M9_Character = ("WorldMap/PopUps/M9_Character");
            public const string M9_Country = ("WorldMap/PopUps/M9_Country");
            public const string M9_Message = ("WorldMap/PopUps/M9_Message");
            public const string M9_ModuleInfo = ("WorldMap/PopUps/M9_ModuleInfo");
        }
    }
}
