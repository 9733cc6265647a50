/*
 * Gives code named access to localization terms. Every property is an expression-bodied getter
 * that passes one fixed key string to LocalizationManager.GetTranslation and returns what comes
 * back. Nothing is stored in these classes, so each read does a fresh lookup and returns text for
 * whichever language LocalizationManager holds at that moment. A caller that saves the string in a
 * field keeps the old language's text after a switch. Nested static classes group the keys: the
 * underscores in a class name stand for the slashes of the key's path, and the property name
 * stands for the last segment.
 */
namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        /// <summary>
        /// Members declared directly on ScriptLocalization use keys with no category path, so the
        /// key is the bare property name: FontAsset reads the term "FontAsset". A misspelt property
        /// name fails to compile, but a misspelt key literal still compiles, so a key change must
        /// match the term name held in the translation data.
        /// </summary>
        public static string FontAsset => LocalizationManager.GetTranslation("FontAsset");
        public static string FontBlocks => LocalizationManager.GetTranslation("FontBlocks");
        public static string FontGUIButton => LocalizationManager.GetTranslation("FontGUIButton");
        public static string FontHeader => LocalizationManager.GetTranslation("FontHeader");
        public static string FontNormal => LocalizationManager.GetTranslation("FontNormal");
        /// <summary>
        /// NoButton and YesButton read root-level terms. Dojo_MessageBox declares members with the
        /// same two names that read "Dojo/MessageBox/NoButton" and "Dojo/MessageBox/YesButton", so
        /// the two pairs are separate terms and may hold different text.
        /// </summary>
        public static string NoButton => LocalizationManager.GetTranslation("NoButton");
        /// <summary>
        /// TeacherAccountName follows the same rule as its neighbours: one lookup per read, and no
        /// value is kept between reads.
        /// </summary>
        public static string TeacherAccountName => LocalizationManager.GetTranslation("TeacherAccountName");
        public static string YesButton => LocalizationManager.GetTranslation("YesButton");
        
        /// <summary>
        /// Every key in this group is "Activation/" plus the property name, so ActivateNow reads
        /// "Activation/ActivateNow". Renaming a property leaves the lookup unchanged because only
        /// the string literal reaches GetTranslation. Editing the literal changes which term is
        /// fetched even if the name stays the same.
        /// </summary>
        public static class Activation
        {
            public static string ActivateGame => LocalizationManager.GetTranslation("Activation/ActivateGame");
            public static string ActivateLater => LocalizationManager.GetTranslation("Activation/ActivateLater");
            public static string ActivateNow => LocalizationManager.GetTranslation("Activation/ActivateNow");
            public static string ActivationCantConnectServer => LocalizationManager.GetTranslation("Activation/ActivationCantConnectServer");
            /// <summary>
            /// ActivationDaysRemainingInfo returns the term's text as stored. Nothing here inserts
            /// a day count or other value, so any substitution is left to the caller.
            /// </summary>
            public static string ActivationDaysRemainingInfo => LocalizationManager.GetTranslation("Activation/ActivationDaysRemainingInfo");
            public static string ActivationDelayInfoMessage => LocalizationManager.GetTranslation("Activation/ActivationDelayInfoMessage");
            /// <summary>
            /// The trailing 2 in ActivationDelayInfoMessage2 is part of the key
            /// "Activation/ActivationDelayInfoMessage2". It is not an index or parameter, and this
            /// property reads a term of its own, unrelated to ActivationDelayInfoMessage as far as
            /// this code goes.
            /// </summary>
            public static string ActivationDelayInfoMessage2 => LocalizationManager.GetTranslation("Activation/ActivationDelayInfoMessage2");
            public static string ActivationDeviceRegistered => LocalizationManager.GetTranslation("Activation/ActivationDeviceRegistered");
            public static string ActivationInsertFullLicenceCode => LocalizationManager.GetTranslation("Activation/ActivationInsertFullLicenceCode");
            /// <summary>
            /// ActivationInsertedKeyIsEqual and ActivationInsertedKeyIsLesser only return text. No
            /// comparison happens in these getters, so the caller decides which of the two to show.
            /// </summary>
            public static string ActivationInsertedKeyIsEqual => LocalizationManager.GetTranslation("Activation/ActivationInsertedKeyIsEqual");
            public static string ActivationInsertedKeyIsLesser => LocalizationManager.GetTranslation("Activation/ActivationInsertedKeyIsLesser");
            public static string ActivationLicenceCodeError => LocalizationManager.GetTranslation("Activation/ActivationLicenceCodeError");
            public static string ActivationPopupAdditionalInfoText => LocalizationManager.GetTranslation("Activation/ActivationPopupAdditionalInfoText");
            /// <summary>
            /// The Basic and Starter suffixes name separate terms, and the same holds for the
            /// InfoText variants below. No code here chooses a variant, so the caller picks the
            /// property that fits its case.
            /// </summary>
            public static string ActivationPopupAdditionalInfoTextBasic => LocalizationManager.GetTranslation("Activation/ActivationPopupAdditionalInfoTextBasic");
            public static string ActivationPopupAdditionalInfoTextStarter => LocalizationManager.GetTranslation("Activation/ActivationPopupAdditionalInfoTextStarter");
            public static string ActivationPopupInfoText => LocalizationManager.GetTranslation("Activation/ActivationPopupInfoText");
            public static string ActivationPopupInfoTextBasic => LocalizationManager.GetTranslation("Activation/ActivationPopupInfoTextBasic");
            public static string ActivationPopupInfoTextStarter => LocalizationManager.GetTranslation("Activation/ActivationPopupInfoTextStarter");
            public static string ActivationPopupInsertLicenceText => LocalizationManager.GetTranslation("Activation/ActivationPopupInsertLicenceText");
            public static string ActivationServerIsNotResponding => LocalizationManager.GetTranslation("Activation/ActivationServerIsNotResponding");
            /// <summary>
            /// SydaVikEdu, SydaVikHome and SydaVikStarter read three distinct keys, each made from
            /// "Activation/" and the property name as it stands.
            /// </summary>
            public static string SydaVikEdu => LocalizationManager.GetTranslation("Activation/SydaVikEdu");
            public static string SydaVikHome => LocalizationManager.GetTranslation("Activation/SydaVikHome");
            public static string SydaVikStarter => LocalizationManager.GetTranslation("Activation/SydaVikStarter");
            public static string UpgradeLicence => LocalizationManager.GetTranslation("Activation/UpgradeLicence");
        }
        
        /// <summary>
        /// Blocks holds only the two keys that sit directly under "Blocks/". Deeper paths such as
        /// "Blocks/Description/..." live in the sibling classes Blocks_Description, Blocks_Icon,
        /// Blocks_Image and Blocks_Title, which are declared beside Blocks and not inside it.
        /// </summary>
        public static class Blocks
        {
            /// <summary>
            /// Function reads "Blocks/Function" and Loop reads "Blocks/Loop". Members of the same
            /// names in the other Blocks_ classes would carry a longer prefix and be different
            /// terms.
            /// </summary>
            public static string Function => LocalizationManager.GetTranslation("Blocks/Function");
            public static string Loop => LocalizationManager.GetTranslation("Blocks/Loop");
        }
        
        /// <summary>
        /// The class name Blocks_Description maps to the prefix "Blocks/Description/": the
        /// underscore becomes a slash, so Jump reads "Blocks/Description/Jump". Many member names
        /// repeat in Blocks_Image and Blocks_Title, but each class builds its own prefix into the
        /// literal, so the same name fetches a different term in each class.
        /// </summary>
        public static class Blocks_Description
        {
            public static string Activate => LocalizationManager.GetTranslation("Blocks/Description/Activate");
            public static string AllDigits => LocalizationManager.GetTranslation("Blocks/Description/AllDigits");
            public static string Beaver => LocalizationManager.GetTranslation("Blocks/Description/Beaver");
            public static string Break => LocalizationManager.GetTranslation("Blocks/Description/Break");
            public static string BreakFunction => LocalizationManager.GetTranslation("Blocks/Description/BreakFunction");
            public static string CallFunction => LocalizationManager.GetTranslation("Blocks/Description/CallFunction");
            public static string ControlBlueBeaver => LocalizationManager.GetTranslation("Blocks/Description/ControlBlueBeaver");
            public static string ControlRedBeaver => LocalizationManager.GetTranslation("Blocks/Description/ControlRedBeaver");
            public static string ControlScottie => LocalizationManager.GetTranslation("Blocks/Description/ControlScottie");
            public static string ControlYellowBeaver => LocalizationManager.GetTranslation("Blocks/Description/ControlYellowBeaver");
            public static string DefineFunction => LocalizationManager.GetTranslation("Blocks/Description/DefineFunction");
            public static string Draw => LocalizationManager.GetTranslation("Blocks/Description/Draw");
            /// <summary>
            /// The number words Zero through Nine are ordinary text terms, not numeric values. Each
            /// returns whatever the table holds for that key, and no parsing or formatting is
            /// applied here.
            /// </summary>
            public static string Eight => LocalizationManager.GetTranslation("Blocks/Description/Eight");
            public static string Else => LocalizationManager.GetTranslation("Blocks/Description/Else");
            public static string ElseIf => LocalizationManager.GetTranslation("Blocks/Description/ElseIf");
            public static string End => LocalizationManager.GetTranslation("Blocks/Description/End");
            public static string EndFunction => LocalizationManager.GetTranslation("Blocks/Description/EndFunction");
            public static string EndLoop => LocalizationManager.GetTranslation("Blocks/Description/EndLoop");
            /// <summary>
            /// Equals is a static string property like its neighbours.
            /// ScriptLocalization.Blocks_Description.Equals returns the translation of
            /// "Blocks/Description/Equals", not the result of a comparison.
            /// </summary>
            public static string Equals => LocalizationManager.GetTranslation("Blocks/Description/Equals");
            public static string Five => LocalizationManager.GetTranslation("Blocks/Description/Five");
            public static string Four => LocalizationManager.GetTranslation("Blocks/Description/Four");
            /// <summary>
            /// FunctionName reads one term. The Blocks_Icon and Blocks_Image classes hold the
            /// lettered A/B/C forms as separate keys.
            /// </summary>
            public static string FunctionName => LocalizationManager.GetTranslation("Blocks/Description/FunctionName");
            public static string If => LocalizationManager.GetTranslation("Blocks/Description/If");
            public static string Infinity => LocalizationManager.GetTranslation("Blocks/Description/Infinity");
            public static string Jump => LocalizationManager.GetTranslation("Blocks/Description/Jump");
            public static string Minus => LocalizationManager.GetTranslation("Blocks/Description/Minus");
            public static string Nine => LocalizationManager.GetTranslation("Blocks/Description/Nine");
            public static string Objects => LocalizationManager.GetTranslation("Blocks/Description/Objects");
            public static string One => LocalizationManager.GetTranslation("Blocks/Description/One");
            public static string PickUp => LocalizationManager.GetTranslation("Blocks/Description/PickUp");
            public static string Place => LocalizationManager.GetTranslation("Blocks/Description/Place");
            public static string Position => LocalizationManager.GetTranslation("Blocks/Description/Position");
            /// <summary>
            /// Repeat and RepeatUntil are two independent keys. The shared prefix in their names
            /// gives no shared lookup or fallback.
            /// </summary>
            public static string Repeat => LocalizationManager.GetTranslation("Blocks/Description/Repeat");
            public static string RepeatUntil => LocalizationManager.GetTranslation("Blocks/Description/RepeatUntil");
            public static string Seven => LocalizationManager.GetTranslation("Blocks/Description/Seven");
            public static string Six => LocalizationManager.GetTranslation("Blocks/Description/Six");
            public static string Start => LocalizationManager.GetTranslation("Blocks/Description/Start");
            public static string Step => LocalizationManager.GetTranslation("Blocks/Description/Step");
            public static string SwitchCharacter => LocalizationManager.GetTranslation("Blocks/Description/SwitchCharacter");
            public static string Three => LocalizationManager.GetTranslation("Blocks/Description/Three");
            public static string TurnLeft => LocalizationManager.GetTranslation("Blocks/Description/TurnLeft");
            public static string TurnRight => LocalizationManager.GetTranslation("Blocks/Description/TurnRight");
            public static string Two => LocalizationManager.GetTranslation("Blocks/Description/Two");
            /// <summary>
            /// VairableName and Variable are separate keys. Each literal matches its property name
            /// character for character, so renaming either side alone would break that match with
            /// the term stored in the translation data.
            /// </summary>
            public static string VairableName => LocalizationManager.GetTranslation("Blocks/Description/VairableName");
            public static string Variable => LocalizationManager.GetTranslation("Blocks/Description/Variable");
            public static string Zero => LocalizationManager.GetTranslation("Blocks/Description/Zero");
        }
        
        /// <summary>
        /// These are keys under "Blocks/Icon/". The letters in FunctionA through FunctionC and in
        /// VariableX and VariableY are baked into five separate keys, so supporting another letter
        /// needs both a new property and a matching term.
        /// </summary>
        public static class Blocks_Icon
        {
            public static string FunctionA => LocalizationManager.GetTranslation("Blocks/Icon/FunctionA");
            public static string FunctionB => LocalizationManager.GetTranslation("Blocks/Icon/FunctionB");
            public static string FunctionC => LocalizationManager.GetTranslation("Blocks/Icon/FunctionC");
            public static string VariableX => LocalizationManager.GetTranslation("Blocks/Icon/VariableX");
            public static string VariableY => LocalizationManager.GetTranslation("Blocks/Icon/VariableY");
        }
        
        /// <summary>
        /// Each property reads "Blocks/Image/" plus its name, for example ActionSquare reads
        /// "Blocks/Image/ActionSquare". The value is returned exactly as the table holds it, and
        /// any meaning it has for image handling is given by the caller.
        /// </summary>
        public static class Blocks_Image
        {
            public static string ActionSquare => LocalizationManager.GetTranslation("Blocks/Image/ActionSquare");
            public static string Activate => LocalizationManager.GetTranslation("Blocks/Image/Activate");
            public static string Behind => LocalizationManager.GetTranslation("Blocks/Image/Behind");
            public static string Break => LocalizationManager.GetTranslation("Blocks/Image/Break");
            public static string BreakFunction => LocalizationManager.GetTranslation("Blocks/Image/BreakFunction");
            public static string CallFunction => LocalizationManager.GetTranslation("Blocks/Image/CallFunction");
            public static string CollectableObject => LocalizationManager.GetTranslation("Blocks/Image/CollectableObject");
            public static string Cross => LocalizationManager.GetTranslation("Blocks/Image/Cross");
            public static string CustomAction => LocalizationManager.GetTranslation("Blocks/Image/CustomAction");
            public static string DefineFunction => LocalizationManager.GetTranslation("Blocks/Image/DefineFunction");
            public static string Draw => LocalizationManager.GetTranslation("Blocks/Image/Draw");
            /// <summary>
            /// Eight through Zero here are separate from the Blocks_Description number words. A
            /// change to one set's text does not affect the other, because the keys differ in the
            /// middle segment.
            /// </summary>
            public static string Eight => LocalizationManager.GetTranslation("Blocks/Image/Eight");
            public static string Else => LocalizationManager.GetTranslation("Blocks/Image/Else");
            public static string ElseIf => LocalizationManager.GetTranslation("Blocks/Image/ElseIf");
            public static string Empty => LocalizationManager.GetTranslation("Blocks/Image/Empty");
            public static string EndFunction => LocalizationManager.GetTranslation("Blocks/Image/EndFunction");
            public static string EndLoop => LocalizationManager.GetTranslation("Blocks/Image/EndLoop");
            public static string Equals => LocalizationManager.GetTranslation("Blocks/Image/Equals");
            public static string Five => LocalizationManager.GetTranslation("Blocks/Image/Five");
            public static string Four => LocalizationManager.GetTranslation("Blocks/Image/Four");
            public static string Front => LocalizationManager.GetTranslation("Blocks/Image/Front");
            public static string FunctionNameA => LocalizationManager.GetTranslation("Blocks/Image/FunctionNameA");
            public static string FunctionNameB => LocalizationManager.GetTranslation("Blocks/Image/FunctionNameB");
            public static string FunctionNameC => LocalizationManager.GetTranslation("Blocks/Image/FunctionNameC");
            public static string Here => LocalizationManager.GetTranslation("Blocks/Image/Here");
            /// <summary>
            /// Hil reads "Blocks/Image/Hil". Blocks_Title has ObjectsHill under its own prefix.
            /// Nothing in these classes links an image term to a title term, so any pairing happens
            /// in the caller.
            /// </summary>
            public static string Hil => LocalizationManager.GetTranslation("Blocks/Image/Hil");
            public static string If => LocalizationManager.GetTranslation("Blocks/Image/If");
            public static string Infinity => LocalizationManager.GetTranslation("Blocks/Image/Infinity");
            public static string Jump => LocalizationManager.GetTranslation("Blocks/Image/Jump");
            public static string Left => LocalizationManager.GetTranslation("Blocks/Image/Left");
            public static string Minus => LocalizationManager.GetTranslation("Blocks/Image/Minus");
            public static string Nine => LocalizationManager.GetTranslation("Blocks/Image/Nine");
            public static string Obstacle => LocalizationManager.GetTranslation("Blocks/Image/Obstacle");
            public static string One => LocalizationManager.GetTranslation("Blocks/Image/One");
            public static string PickUp => LocalizationManager.GetTranslation("Blocks/Image/PickUp");
            public static string Place => LocalizationManager.GetTranslation("Blocks/Image/Place");
            public static string Plus => LocalizationManager.GetTranslation("Blocks/Image/Plus");
            public static string Repeat => LocalizationManager.GetTranslation("Blocks/Image/Repeat");
            public static string RepeatUntil => LocalizationManager.GetTranslation("Blocks/Image/RepeatUntil");
            public static string Right => LocalizationManager.GetTranslation("Blocks/Image/Right");
            public static string Seven => LocalizationManager.GetTranslation("Blocks/Image/Seven");
            public static string Six => LocalizationManager.GetTranslation("Blocks/Image/Six");
            public static string Square => LocalizationManager.GetTranslation("Blocks/Image/Square");
            public static string Start => LocalizationManager.GetTranslation("Blocks/Image/Start");
            public static string Step => LocalizationManager.GetTranslation("Blocks/Image/Step");
            public static string Stop => LocalizationManager.GetTranslation("Blocks/Image/Stop");
            /// <summary>
            /// The four SwitchTo properties read four distinct keys. Each literal repeats the
            /// property name exactly, so the name shown is also the term name that must exist in
            /// the data.
            /// </summary>
            public static string SwitchToBlueBleaver => LocalizationManager.GetTranslation("Blocks/Image/SwitchToBlueBleaver");
            public static string SwitchToRedBeaver => LocalizationManager.GetTranslation("Blocks/Image/SwitchToRedBeaver");
            public static string SwitchToScottie => LocalizationManager.GetTranslation("Blocks/Image/SwitchToScottie");
            public static string SwitchToYellowBleaver => LocalizationManager.GetTranslation("Blocks/Image/SwitchToYellowBleaver");
            public static string Three => LocalizationManager.GetTranslation("Blocks/Image/Three");
            public static string TurnLeft => LocalizationManager.GetTranslation("Blocks/Image/TurnLeft");
            public static string TurnRight => LocalizationManager.GetTranslation("Blocks/Image/TurnRight");
            public static string Two => LocalizationManager.GetTranslation("Blocks/Image/Two");
            public static string Variable => LocalizationManager.GetTranslation("Blocks/Image/Variable");
            /// <summary>
            /// VariableNameX and VariableNameY repeat the lettered pattern of Blocks_Icon, but they
            /// read under "Blocks/Image/", so their text is kept apart from the icon terms.
            /// </summary>
            public static string VariableNameX => LocalizationManager.GetTranslation("Blocks/Image/VariableNameX");
            public static string VariableNameY => LocalizationManager.GetTranslation("Blocks/Image/VariableNameY");
            public static string Zero => LocalizationManager.GetTranslation("Blocks/Image/Zero");
        }
        
        /// <summary>
        /// Keys under "Blocks/Title/". The members that start with Objects keep that word inside
        /// the last segment, so ObjectsCross reads "Blocks/Title/ObjectsCross" and not a deeper
        /// "Objects/" path with its own class.
        /// </summary>
        public static class Blocks_Title
        {
            public static string Activate => LocalizationManager.GetTranslation("Blocks/Title/Activate");
            /// <summary>
            /// BeaverBlue, BeaverRed and BeaverYellow are three fixed terms. No colour is passed
            /// in, so a caller that chooses by colour must map each colour to one of these
            /// properties.
            /// </summary>
            public static string BeaverBlue => LocalizationManager.GetTranslation("Blocks/Title/BeaverBlue");
            public static string BeaverRed => LocalizationManager.GetTranslation("Blocks/Title/BeaverRed");
            public static string BeaverYellow => LocalizationManager.GetTranslation("Blocks/Title/BeaverYellow");
            public static string Behind => LocalizationManager.GetTranslation("Blocks/Title/Behind");
            public static string Break => LocalizationManager.GetTranslation("Blocks/Title/Break");
            public static string BreakFunction => LocalizationManager.GetTranslation("Blocks/Title/BreakFunction");
            public static string CallFunction => LocalizationManager.GetTranslation("Blocks/Title/CallFunction");
            public static string ControlCharacter => LocalizationManager.GetTranslation("Blocks/Title/ControlCharacter");
            public static string DefineFunction => LocalizationManager.GetTranslation("Blocks/Title/DefineFunction");
            public static string Draw => LocalizationManager.GetTranslation("Blocks/Title/Draw");
            public static string Else => LocalizationManager.GetTranslation("Blocks/Title/Else");
            public static string ElseIf => LocalizationManager.GetTranslation("Blocks/Title/ElseIf");
            public static string End => LocalizationManager.GetTranslation("Blocks/Title/End");
            public static string EndFunction => LocalizationManager.GetTranslation("Blocks/Title/EndFunction");
            public static string EndLoop => LocalizationManager.GetTranslation("Blocks/Title/EndLoop");
            public static string Equals => LocalizationManager.GetTranslation("Blocks/Title/Equals");
            public static string Front => LocalizationManager.GetTranslation("Blocks/Title/Front");
            /// <summary>
            /// FunctionNameA to FunctionNameC match the lettered terms in Blocks_Image by name
            /// only. Each reads its own "Blocks/Title/" key.
            /// </summary>
            public static string FunctionNameA => LocalizationManager.GetTranslation("Blocks/Title/FunctionNameA");
            public static string FunctionNameB => LocalizationManager.GetTranslation("Blocks/Title/FunctionNameB");
            public static string FunctionNameC => LocalizationManager.GetTranslation("Blocks/Title/FunctionNameC");
            public static string Here => LocalizationManager.GetTranslation("Blocks/Title/Here");
            public static string If => LocalizationManager.GetTranslation("Blocks/Title/If");
            public static string Infinity => LocalizationManager.GetTranslation("Blocks/Title/Infinity");
            public static string Jump => LocalizationManager.GetTranslation("Blocks/Title/Jump");
            public static string Left => LocalizationManager.GetTranslation("Blocks/Title/Left");
            public static string Minus => LocalizationManager.GetTranslation("Blocks/Title/Minus");
            /// <summary>
            /// The seven Objects members, ObjectsActionSquare through ObjectsSquare, are read one
            /// at a time. There is no collection to enumerate, so code listing them all must name
            /// each property.
            /// </summary>
            public static string ObjectsActionSquare => LocalizationManager.GetTranslation("Blocks/Title/ObjectsActionSquare");
            public static string ObjectsCollectableObject => LocalizationManager.GetTranslation("Blocks/Title/ObjectsCollectableObject");
            public static string ObjectsCross => LocalizationManager.GetTranslation("Blocks/Title/ObjectsCross");
            public static string ObjectsEmpty => LocalizationManager.GetTranslation("Blocks/Title/ObjectsEmpty");
            public static string ObjectsHill => LocalizationManager.GetTranslation("Blocks/Title/ObjectsHill");
            public static string ObjectsObstacle => LocalizationManager.GetTranslation("Blocks/Title/ObjectsObstacle");
            public static string ObjectsSquare => LocalizationManager.GetTranslation("Blocks/Title/ObjectsSquare");
            public static string PickUp => LocalizationManager.GetTranslation("Blocks/Title/PickUp");
            public static string Place => LocalizationManager.GetTranslation("Blocks/Title/Place");
            public static string Plus => LocalizationManager.GetTranslation("Blocks/Title/Plus");
            public static string Repeat => LocalizationManager.GetTranslation("Blocks/Title/Repeat");
            public static string RepeatUntil => LocalizationManager.GetTranslation("Blocks/Title/RepeatUntil");
            public static string Right => LocalizationManager.GetTranslation("Blocks/Title/Right");
            public static string Scottie => LocalizationManager.GetTranslation("Blocks/Title/Scottie");
            public static string Start => LocalizationManager.GetTranslation("Blocks/Title/Start");
            public static string Step => LocalizationManager.GetTranslation("Blocks/Title/Step");
            public static string TurnLeft => LocalizationManager.GetTranslation("Blocks/Title/TurnLeft");
            public static string TurnRight => LocalizationManager.GetTranslation("Blocks/Title/TurnRight");
            public static string Variable => LocalizationManager.GetTranslation("Blocks/Title/Variable");
            public static string VariableNameX => LocalizationManager.GetTranslation("Blocks/Title/VariableNameX");
            public static string VariableNameY => LocalizationManager.GetTranslation("Blocks/Title/VariableNameY");
        }
        
        /// <summary>
        /// Terms under "CommandList/". Each getter returns the raw translated text. If a term
        /// carries placeholders, filling them in is the caller's job, because nothing here formats
        /// or substitutes values.
        /// </summary>
        public static class CommandList
        {
            public static string BreakError => LocalizationManager.GetTranslation("CommandList/BreakError");
            public static string CannotFindBlock => LocalizationManager.GetTranslation("CommandList/CannotFindBlock");
            public static string CannotHasParameter => LocalizationManager.GetTranslation("CommandList/CannotHasParameter");
            /// <summary>
            /// ErrorInLine and ErrorInLine2 are two separate keys. The 2 belongs to the key name
            /// and does not select a variant of the first term.
            /// </summary>
            public static string ErrorInLine => LocalizationManager.GetTranslation("CommandList/ErrorInLine");
            public static string ErrorInLine2 => LocalizationManager.GetTranslation("CommandList/ErrorInLine2");
            public static string FunReturnError => LocalizationManager.GetTranslation("CommandList/FunReturnError");
            public static string InappriopriateBlockInLine => LocalizationManager.GetTranslation("CommandList/InappriopriateBlockInLine");
            public static string IncorrectFuncionName => LocalizationManager.GetTranslation("CommandList/IncorrectFuncionName");
            public static string IncorrectVariableName => LocalizationManager.GetTranslation("CommandList/IncorrectVariableName");
            /// <summary>
            /// LoopWithMinusError, like every entry in this group, only supplies message text. The
            /// condition that triggers the message is checked elsewhere.
            /// </summary>
            public static string LoopWithMinusError => LocalizationManager.GetTranslation("CommandList/LoopWithMinusError");
            public static string MissingBlockInFun => LocalizationManager.GetTranslation("CommandList/MissingBlockInFun");
            public static string RecursionError => LocalizationManager.GetTranslation("CommandList/RecursionError");
            public static string UndefinedFunction => LocalizationManager.GetTranslation("CommandList/UndefinedFunction");
            public static string VariableAlreadyDefined => LocalizationManager.GetTranslation("CommandList/VariableAlreadyDefined");
            public static string VariableIsNotDefined => LocalizationManager.GetTranslation("CommandList/VariableIsNotDefined");
            /// <summary>
            /// VariableXName and VariableYName read "CommandList/VariableXName" and
            /// "CommandList/VariableYName". They are unrelated to the Blocks_Title VariableName
            /// terms, which use another prefix.
            /// </summary>
            public static string VariableXName => LocalizationManager.GetTranslation("CommandList/VariableXName");
            public static string VariableYName => LocalizationManager.GetTranslation("CommandList/VariableYName");
        }
        
        /// <summary>
        /// Twelve keys under "Compendium/Buttons/". They are declared in string order, which puts
        /// Tutorial10 to Tutorial12 before Tutorial2. Declaration order has no effect on lookup, so
        /// a new entry can go anywhere in the class.
        /// </summary>
        public static class Compendium_Buttons
        {
            public static string Tutorial1 => LocalizationManager.GetTranslation("Compendium/Buttons/Tutorial1");
            public static string Tutorial10 => LocalizationManager.GetTranslation("Compendium/Buttons/Tutorial10");
            public static string Tutorial11 => LocalizationManager.GetTranslation("Compendium/Buttons/Tutorial11");
            public static string Tutorial12 => LocalizationManager.GetTranslation("Compendium/Buttons/Tutorial12");
            public static string Tutorial2 => LocalizationManager.GetTranslation("Compendium/Buttons/Tutorial2");
            public static string Tutorial3 => LocalizationManager.GetTranslation("Compendium/Buttons/Tutorial3");
            public static string Tutorial4 => LocalizationManager.GetTranslation("Compendium/Buttons/Tutorial4");
            public static string Tutorial5 => LocalizationManager.GetTranslation("Compendium/Buttons/Tutorial5");
            public static string Tutorial6 => LocalizationManager.GetTranslation("Compendium/Buttons/Tutorial6");
            public static string Tutorial7 => LocalizationManager.GetTranslation("Compendium/Buttons/Tutorial7");
            public static string Tutorial8 => LocalizationManager.GetTranslation("Compendium/Buttons/Tutorial8");
            public static string Tutorial9 => LocalizationManager.GetTranslation("Compendium/Buttons/Tutorial9");
        }
        
        /// <summary>
        /// The member names here match those in Tutorial_Titles one for one, but these read
        /// "Compendium/Descriptions/" while Tutorial_Titles reads "Tutorial/Titles/". Editing the
        /// text of one term leaves the other untouched.
        /// </summary>
        public static class Compendium_Descriptions
        {
            public static string ActivateTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/ActivateTutorial");
            public static string BeaverMoveTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/BeaverMoveTutorial");
            public static string BeaverPushTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/BeaverPushTutorial");
            public static string BeaverStepAndMoveTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/BeaverStepAndMoveTutorial");
            public static string BeaverTurnTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/BeaverTurnTutorial");
            public static string BeaverTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/BeaverTutorial");
            public static string DrawTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/DrawTutorial");
            public static string ElseIfTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/ElseIfTutorial");
            public static string ElseTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/ElseTutorial");
            public static string FunctionsTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/FunctionsTutorial");
            public static string IfTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/IfTutorial");
            public static string JumpTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/JumpTutorial");
            public static string MakePhotoTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/MakePhotoTutorial");
            public static string MathTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/MathTutorial");
            public static string MoveBackTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/MoveBackTutorial");
            public static string NestedLoopsTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/NestedLoopsTutorial");
            public static string NumbersTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/NumbersTutorial");
            public static string PickTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/PickTutorial");
            public static string RepeatNotAllTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/RepeatNotAllTutorial");
            public static string RepeatTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/RepeatTutorial");
            public static string RepeatUntilDifferentConditionTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/RepeatUntilDifferentConditionTutorial");
            public static string RepeatUntilTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/RepeatUntilTutorial");
            public static string TurnTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/TurnTutorial");
            public static string VariablesTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/VariablesTutorial");
            /// <summary>
            /// VideoTutorial reads "Compendium/Descriptions/VideoTutorial". It shares only its name
            /// with Tutorial_Titles.VideoTutorial.
            /// </summary>
            public static string VideoTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/VideoTutorial");
            public static string WoodenLogTutorial => LocalizationManager.GetTranslation("Compendium/Descriptions/WoodenLogTutorial");
        }
        
        /// <summary>
        /// Dojo_Editor maps to "Dojo/Editor/". The groups Dojo_Editor_Errors,
        /// Dojo_Editor_Requirements and Dojo_Editor_Tutorial each add one more path segment and are
        /// declared as siblings, not nested classes.
        /// </summary>
        public static class Dojo_Editor
        {
            /// <summary>
            /// ExitConfirmation and ExitConfirmationExplanation are separate terms. A caller that
            /// shows both reads the two properties on its own.
            /// </summary>
            public static string ExitConfirmation => LocalizationManager.GetTranslation("Dojo/Editor/ExitConfirmation");
            public static string ExitConfirmationExplanation => LocalizationManager.GetTranslation("Dojo/Editor/ExitConfirmationExplanation");
        }
        
        /// <summary>
        /// Only one key sits under "Dojo/Editor/Errors/".
        /// </summary>
        public static class Dojo_Editor_Errors
        {
            /// <summary>
            /// The key's last segment "QuestModel.QuestMapDropZone" contains a dot, which a C#
            /// identifier cannot hold, so the property name uses an underscore there. The literal
            /// keeps the dot, and the literal is what the lookup uses.
            /// </summary>
            public static string QuestModel_QuestMapDropZone => LocalizationManager.GetTranslation("Dojo/Editor/Errors/QuestModel.QuestMapDropZone");
        }
        
        /// <summary>
        /// Three keys under "Dojo/Editor/Requirements/". The getters supply labels only; no
        /// requirement is computed or checked here.
        /// </summary>
        public static class Dojo_Editor_Requirements
        {
            public static string LinesOfCodeRequired => LocalizationManager.GetTranslation("Dojo/Editor/Requirements/LinesOfCodeRequired");
            public static string StarRequirements => LocalizationManager.GetTranslation("Dojo/Editor/Requirements/StarRequirements");
            public static string TileRequirements => LocalizationManager.GetTranslation("Dojo/Editor/Requirements/TileRequirements");
        }
        
        /// <summary>
        /// Holds "Dojo/Editor/Tutorial/" keys. There is a Description, Icons and Title triple for
        /// each of sections 1 to 18, plus TutorialIntroduction and TutorialWindowTitle, 56
        /// properties in all. Section numbers are fixed in the names, so code that steps through
        /// sections cannot index into this class and must name each property.
        /// </summary>
        public static class Dojo_Editor_Tutorial
        {
            public static string TutorialIntroduction => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialIntroduction");
            public static string TutorialSection10Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection10Description");
            /// <summary>
            /// Icons terms are fetched like all the others. Whatever their text encodes, it is
            /// returned unchanged, and reading or splitting it is done by the caller.
            /// </summary>
            public static string TutorialSection10Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection10Icons");
            public static string TutorialSection10Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection10Title");
            public static string TutorialSection11Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection11Description");
            public static string TutorialSection11Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection11Icons");
            public static string TutorialSection11Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection11Title");
            public static string TutorialSection12Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection12Description");
            public static string TutorialSection12Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection12Icons");
            public static string TutorialSection12Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection12Title");
            public static string TutorialSection13Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection13Description");
            public static string TutorialSection13Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection13Icons");
            public static string TutorialSection13Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection13Title");
            public static string TutorialSection14Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection14Description");
            public static string TutorialSection14Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection14Icons");
            public static string TutorialSection14Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection14Title");
            public static string TutorialSection15Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection15Description");
            public static string TutorialSection15Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection15Icons");
            public static string TutorialSection15Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection15Title");
            public static string TutorialSection16Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection16Description");
            public static string TutorialSection16Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection16Icons");
            public static string TutorialSection16Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection16Title");
            public static string TutorialSection17Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection17Description");
            public static string TutorialSection17Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection17Icons");
            public static string TutorialSection17Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection17Title");
            public static string TutorialSection18Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection18Description");
            public static string TutorialSection18Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection18Icons");
            public static string TutorialSection18Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection18Title");
            /// <summary>
            /// Section 1 follows section 18 because members are sorted as strings. A new section,
            /// for example 19, would read "Dojo/Editor/Tutorial/TutorialSection19Title" and needs
            /// its own three properties and terms.
            /// </summary>
            public static string TutorialSection1Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection1Description");
            public static string TutorialSection1Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection1Icons");
            public static string TutorialSection1Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection1Title");
            public static string TutorialSection2Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection2Description");
            public static string TutorialSection2Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection2Icons");
            public static string TutorialSection2Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection2Title");
            public static string TutorialSection3Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection3Description");
            public static string TutorialSection3Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection3Icons");
            public static string TutorialSection3Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection3Title");
            public static string TutorialSection4Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection4Description");
            public static string TutorialSection4Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection4Icons");
            public static string TutorialSection4Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection4Title");
            public static string TutorialSection5Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection5Description");
            public static string TutorialSection5Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection5Icons");
            public static string TutorialSection5Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection5Title");
            public static string TutorialSection6Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection6Description");
            public static string TutorialSection6Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection6Icons");
            public static string TutorialSection6Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection6Title");
            public static string TutorialSection7Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection7Description");
            public static string TutorialSection7Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection7Icons");
            public static string TutorialSection7Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection7Title");
            public static string TutorialSection8Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection8Description");
            public static string TutorialSection8Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection8Icons");
            public static string TutorialSection8Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection8Title");
            public static string TutorialSection9Description => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection9Description");
            public static string TutorialSection9Icons => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection9Icons");
            public static string TutorialSection9Title => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialSection9Title");
            /// <summary>
            /// TutorialWindowTitle is a single key shared by no section. It comes last in string
            /// order because 'W' sorts after "TutorialSection".
            /// </summary>
            public static string TutorialWindowTitle => LocalizationManager.GetTranslation("Dojo/Editor/Tutorial/TutorialWindowTitle");
        }
        
        /// <summary>
        /// And and Or return translated words. They are string properties and perform no boolean
        /// logic.
        /// </summary>
        public static class Dojo_General
        {
            public static string And => LocalizationManager.GetTranslation("Dojo/General/And");
            public static string Or => LocalizationManager.GetTranslation("Dojo/General/Or");
        }
        
        /// <summary>
        /// A single key, "Dojo/MainMenuScene/AboutScreen/Content".
        /// </summary>
        public static class Dojo_MainMenuScene_AboutScreen
        {
            /// <summary>
            /// Content returns the whole term text in one read. Any splitting into paragraphs or
            /// markup handling would be up to the caller.
            /// </summary>
            public static string Content => LocalizationManager.GetTranslation("Dojo/MainMenuScene/AboutScreen/Content");
        }
        
        /// <summary>
        /// The class name folds three path segments into one, so the prefix is
        /// "Dojo/MainMenuScene/LoginScreen/". UsernamePlaceholder, for example, reads
        /// "Dojo/MainMenuScene/LoginScreen/UsernamePlaceholder".
        /// </summary>
        public static class Dojo_MainMenuScene_LoginScreen
        {
            public static string EnterLoginData => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/EnterLoginData");
            public static string InstitutionIdPlaceholder => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/InstitutionIdPlaceholder");
            public static string InstitutionIdToolTip => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/InstitutionIdToolTip");
            /// <summary>
            /// InvalidQRHint and InvalidQRInfo have namesakes in Dojo_MainMenuScene_ScanQRScreen.
            /// The middle path segment differs, so the login and scan screens can show different
            /// text.
            /// </summary>
            public static string InvalidQRHint => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/InvalidQRHint");
            public static string InvalidQRInfo => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/InvalidQRInfo");
            public static string LogIn => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/LogIn");
            public static string LoginDataHeader => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/LoginDataHeader");
            public static string PasswordPlaceholder => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/PasswordPlaceholder");
            public static string PrivacyPolicy => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/PrivacyPolicy");
            /// <summary>
            /// The URL properties return whatever text their term holds for the current language,
            /// so each language can carry its own address. Nothing here checks or opens it.
            /// </summary>
            public static string PrivacyPolicyURL => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/PrivacyPolicyURL");
            public static string RegisterOnline => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/RegisterOnline");
            public static string RegisterOnlineURL => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/RegisterOnlineURL");
            public static string ScanQR => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/ScanQR");
            public static string ScanQRToolTip => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/ScanQRToolTip");
            public static string TermsAndConditions => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/TermsAndConditions");
            public static string TermsAndConditionsURL => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/TermsAndConditionsURL");
            public static string UsernamePlaceholder => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/UsernamePlaceholder");
        }
        
        /// <summary>
        /// Desc and Title come in pairs, one pair for each of five cases, ten properties in all.
        /// Each half is read separately, so a caller that shows a box reads both.
        /// </summary>
        public static class Dojo_MainMenuScene_LoginScreen_MsgBox
        {
            public static string AccountBlockedDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/MsgBox/AccountBlockedDesc");
            public static string AccountBlockedTitle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/MsgBox/AccountBlockedTitle");
            public static string InvalidCredentialsDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/MsgBox/InvalidCredentialsDesc");
            public static string InvalidCredentialsTitle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/MsgBox/InvalidCredentialsTitle");
            public static string LoggedInOnAnotherDeviceDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/MsgBox/LoggedInOnAnotherDeviceDesc");
            public static string LoggedInOnAnotherDeviceTitle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/MsgBox/LoggedInOnAnotherDeviceTitle");
            public static string NoInternetConnectionDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/MsgBox/NoInternetConnectionDesc");
            public static string NoInternetConnectionTitle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/MsgBox/NoInternetConnectionTitle");
            public static string UnknownErrorDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/MsgBox/UnknownErrorDesc");
            public static string UnknownErrorTitle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LoginScreen/MsgBox/UnknownErrorTitle");
        }
        
        /// <summary>
        /// Two Desc/Title pairs under "Dojo/MainMenuScene/LogoutScreen/MsgBox/". They are separate
        /// from Level.Logout and Dojo_MainMenuScene_SettingsScreen.Logout, which use other
        /// prefixes.
        /// </summary>
        public static class Dojo_MainMenuScene_LogoutScreen_MsgBox
        {
            public static string LogoutConfirmationDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LogoutScreen/MsgBox/LogoutConfirmationDesc");
            public static string LogoutConfirmationTitle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LogoutScreen/MsgBox/LogoutConfirmationTitle");
            public static string OfflineLogoutWarningDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LogoutScreen/MsgBox/OfflineLogoutWarningDesc");
            public static string OfflineLogoutWarningTitle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/LogoutScreen/MsgBox/OfflineLogoutWarningTitle");
        }
        
        /// <summary>
        /// Menu labels under "Dojo/MainMenuScene/MainMenuScreen/". They supply text only; what each
        /// entry does is decided by the caller.
        /// </summary>
        public static class Dojo_MainMenuScene_MainMenuScreen
        {
            public static string About => LocalizationManager.GetTranslation("Dojo/MainMenuScene/MainMenuScreen/About");
            public static string Exit => LocalizationManager.GetTranslation("Dojo/MainMenuScene/MainMenuScreen/Exit");
            public static string LoadQuest => LocalizationManager.GetTranslation("Dojo/MainMenuScene/MainMenuScreen/LoadQuest");
            public static string QuestWizard => LocalizationManager.GetTranslation("Dojo/MainMenuScene/MainMenuScreen/QuestWizard");
            public static string ScanBasic => LocalizationManager.GetTranslation("Dojo/MainMenuScene/MainMenuScreen/ScanBasic");
            /// <summary>
            /// ScanQR here reads "Dojo/MainMenuScene/MainMenuScreen/ScanQR".
            /// Dojo_MainMenuScene_LoginScreen.ScanQR reads a different key.
            /// </summary>
            public static string ScanQR => LocalizationManager.GetTranslation("Dojo/MainMenuScene/MainMenuScreen/ScanQR");
            public static string Settings => LocalizationManager.GetTranslation("Dojo/MainMenuScene/MainMenuScreen/Settings");
        }
        
        /// <summary>
        /// Keys under "Dojo/MainMenuScene/QuestLoadScreen/". The SortBy members are labels only,
        /// and no sorting happens here.
        /// </summary>
        public static class Dojo_MainMenuScene_QuestLoadScreen
        {
            public static string DeleteConfirmHint => LocalizationManager.GetTranslation("Dojo/MainMenuScene/QuestLoadScreen/DeleteConfirmHint");
            public static string DeleteConfirmInfo => LocalizationManager.GetTranslation("Dojo/MainMenuScene/QuestLoadScreen/DeleteConfirmInfo");
            /// <summary>
            /// NoQuestExistsInfo and NoQuestsWithFilters are two separate messages. Telling the
            /// empty list from a filtered-out list is the caller's task.
            /// </summary>
            public static string NoQuestExistsInfo => LocalizationManager.GetTranslation("Dojo/MainMenuScene/QuestLoadScreen/NoQuestExistsInfo");
            public static string NoQuestsWithFilters => LocalizationManager.GetTranslation("Dojo/MainMenuScene/QuestLoadScreen/NoQuestsWithFilters");
            public static string SortByByDate => LocalizationManager.GetTranslation("Dojo/MainMenuScene/QuestLoadScreen/SortByByDate");
            public static string SortByByDateAsc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/QuestLoadScreen/SortByByDateAsc");
            public static string SortByByDateDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/QuestLoadScreen/SortByByDateDesc");
            public static string SortByName => LocalizationManager.GetTranslation("Dojo/MainMenuScene/QuestLoadScreen/SortByName");
            public static string SortByNameAsc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/QuestLoadScreen/SortByNameAsc");
            public static string SortByNameDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/QuestLoadScreen/SortByNameDesc");
            public static string Title => LocalizationManager.GetTranslation("Dojo/MainMenuScene/QuestLoadScreen/Title");
        }
        
        /// <summary>
        /// Two keys under "Dojo/MainMenuScene/QuestQRPreviewWindow/". Title here is a different
        /// term from the Title members of the other window classes.
        /// </summary>
        public static class Dojo_MainMenuScene_QuestQRPreviewWindow
        {
            public static string SavedToGallery => LocalizationManager.GetTranslation("Dojo/MainMenuScene/QuestQRPreviewWindow/SavedToGallery");
            public static string Title => LocalizationManager.GetTranslation("Dojo/MainMenuScene/QuestQRPreviewWindow/Title");
        }
        
        /// <summary>
        /// Three keys under "Dojo/MainMenuScene/QuestWizardScreen/". MapSize and MapStyle supply
        /// labels and hold no size or style values.
        /// </summary>
        public static class Dojo_MainMenuScene_QuestWizardScreen
        {
            public static string MapSize => LocalizationManager.GetTranslation("Dojo/MainMenuScene/QuestWizardScreen/MapSize");
            public static string MapStyle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/QuestWizardScreen/MapStyle");
            public static string Title => LocalizationManager.GetTranslation("Dojo/MainMenuScene/QuestWizardScreen/Title");
        }
        
        /// <summary>
        /// Keys under "Dojo/MainMenuScene/SaveQuestWindow/". The getters supply message text; the
        /// length check, duplicate-name check and quest-count limit the messages describe are not
        /// done here.
        /// </summary>
        public static class Dojo_MainMenuScene_SaveQuestWindow
        {
            public static string QuestNameAlreadyExistsWarning => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SaveQuestWindow/QuestNameAlreadyExistsWarning");
            public static string QuestNamePlaceholder => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SaveQuestWindow/QuestNamePlaceholder");
            public static string QuestNameTooShortError => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SaveQuestWindow/QuestNameTooShortError");
            public static string QuestSavedConfirmation => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SaveQuestWindow/QuestSavedConfirmation");
            public static string ReplaceConfirmHint => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SaveQuestWindow/ReplaceConfirmHint");
            public static string ReplaceConfirmInfo => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SaveQuestWindow/ReplaceConfirmInfo");
            public static string Title => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SaveQuestWindow/Title");
            /// <summary>
            /// TooManyQuestsError and UnknownError are plain text. No count or error detail is
            /// inserted by this code.
            /// </summary>
            public static string TooManyQuestsError => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SaveQuestWindow/TooManyQuestsError");
            public static string UnknownError => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SaveQuestWindow/UnknownError");
        }
        
        /// <summary>
        /// Three keys under "Dojo/MainMenuScene/ScanQRScreen/", separate from the login screen's QR
        /// terms of the same names.
        /// </summary>
        public static class Dojo_MainMenuScene_ScanQRScreen
        {
            public static string InvalidQRHint => LocalizationManager.GetTranslation("Dojo/MainMenuScene/ScanQRScreen/InvalidQRHint");
            public static string InvalidQRInfo => LocalizationManager.GetTranslation("Dojo/MainMenuScene/ScanQRScreen/InvalidQRInfo");
            public static string QuestQRDetected => LocalizationManager.GetTranslation("Dojo/MainMenuScene/ScanQRScreen/QuestQRDetected");
        }
        
        /// <summary>
        /// Three keys under "Dojo/MainMenuScene/SettingsScreen/". AccountInfo returns fixed term
        /// text with no account data added here.
        /// </summary>
        public static class Dojo_MainMenuScene_SettingsScreen
        {
            public static string AccountInfo => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SettingsScreen/AccountInfo");
            public static string AccountSettings => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SettingsScreen/AccountSettings");
            public static string Logout => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SettingsScreen/Logout");
        }
        
        /// <summary>
        /// Desc/Title pairs under "Dojo/MainMenuScene/SyncScreen/MsgBox/". NoInternetConnection and
        /// UnknownError repeat names from the login group, but the path segment SyncScreen makes
        /// them separate terms.
        /// </summary>
        public static class Dojo_MainMenuScene_SyncScreen_MsgBox
        {
            public static string NoInternetConnectionDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SyncScreen/MsgBox/NoInternetConnectionDesc");
            public static string NoInternetConnectionTitle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SyncScreen/MsgBox/NoInternetConnectionTitle");
            public static string SyncAbortedDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SyncScreen/MsgBox/SyncAbortedDesc");
            public static string SyncAbortedTitle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SyncScreen/MsgBox/SyncAbortedTitle");
            /// <summary>
            /// SyncStatusDesc returns the stored text only. Any progress or status values the text
            /// refers to must be filled in by the caller.
            /// </summary>
            public static string SyncStatusDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SyncScreen/MsgBox/SyncStatusDesc");
            public static string SyncStatusTitle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SyncScreen/MsgBox/SyncStatusTitle");
            public static string UnknownErrorDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SyncScreen/MsgBox/UnknownErrorDesc");
            public static string UnknownErrorTitle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/SyncScreen/MsgBox/UnknownErrorTitle");
        }
        
        /// <summary>
        /// Five Desc/Title pairs under "Dojo/MainMenuScene/TokenValidationScreen/MsgBox/". Three of
        /// the pair names also appear in Dojo_MainMenuScene_LoginScreen_MsgBox, and the shared
        /// names do not make them shared terms.
        /// </summary>
        public static class Dojo_MainMenuScene_TokenValidationScreen_MsgBox
        {
            public static string AccountBlockedDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/AccountBlockedDesc");
            public static string AccountBlockedTitle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/AccountBlockedTitle");
            public static string AccountRemoveDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/AccountRemoveDesc");
            public static string AccountRemoveTitle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/AccountRemoveTitle");
            public static string LoggedInOnAnotherDeviceDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/LoggedInOnAnotherDeviceDesc");
            public static string LoggedInOnAnotherDeviceTitle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/LoggedInOnAnotherDeviceTitle");
            public static string OnlineValidationRequiredDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/OnlineValidationRequiredDesc");
            public static string OnlineValidationRequiredTitle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/OnlineValidationRequiredTitle");
            public static string UnknownErrorDesc => LocalizationManager.GetTranslation("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/UnknownErrorDesc");
            public static string UnknownErrorTitle => LocalizationManager.GetTranslation("Dojo/MainMenuScene/TokenValidationScreen/MsgBox/UnknownErrorTitle");
        }
        
        /// <summary>
        /// Button captions under "Dojo/MessageBox/". These differ from the root-level NoButton and
        /// YesButton by their prefix, so the two sets can be translated differently.
        /// </summary>
        public static class Dojo_MessageBox
        {
            public static string AbortButton => LocalizationManager.GetTranslation("Dojo/MessageBox/AbortButton");
            public static string CancelButton => LocalizationManager.GetTranslation("Dojo/MessageBox/CancelButton");
            public static string NoButton => LocalizationManager.GetTranslation("Dojo/MessageBox/NoButton");
            public static string OkButton => LocalizationManager.GetTranslation("Dojo/MessageBox/OkButton");
            public static string RetryButton => LocalizationManager.GetTranslation("Dojo/MessageBox/RetryButton");
            public static string YesButton => LocalizationManager.GetTranslation("Dojo/MessageBox/YesButton");
        }
        
        /// <summary>
        /// Keys under "Dojo/RequirementsWindow/". Several are short words, such as Use, Visit and
        /// on, which a caller may join into longer phrases. This class does no joining.
        /// </summary>
        public static class Dojo_RequirementsWindow
        {
            public static string Activate => LocalizationManager.GetTranslation("Dojo/RequirementsWindow/Activate");
            public static string Build => LocalizationManager.GetTranslation("Dojo/RequirementsWindow/Build");
            public static string DrawPath => LocalizationManager.GetTranslation("Dojo/RequirementsWindow/DrawPath");
            public static string EndProgramAt => LocalizationManager.GetTranslation("Dojo/RequirementsWindow/EndProgramAt");
            public static string PassPrevious => LocalizationManager.GetTranslation("Dojo/RequirementsWindow/PassPrevious");
            public static string PickUp => LocalizationManager.GetTranslation("Dojo/RequirementsWindow/PickUp");
            public static string Place => LocalizationManager.GetTranslation("Dojo/RequirementsWindow/Place");
            public static string SolutionLength => LocalizationManager.GetTranslation("Dojo/RequirementsWindow/SolutionLength");
            public static string StarsGroupHeader => LocalizationManager.GetTranslation("Dojo/RequirementsWindow/StarsGroupHeader");
            public static string Title => LocalizationManager.GetTranslation("Dojo/RequirementsWindow/Title");
            public static string Use => LocalizationManager.GetTranslation("Dojo/RequirementsWindow/Use");
            public static string Visit => LocalizationManager.GetTranslation("Dojo/RequirementsWindow/Visit");
            /// <summary>
            /// The lowercase name on matches the key segment "on" exactly. The property name keeps
            /// the key's casing rather than changing it to PascalCase.
            /// </summary>
            public static string on => LocalizationManager.GetTranslation("Dojo/RequirementsWindow/on");
        }
        
        /// <summary>
        /// Keys under "Dojo/SolutionBlock/". Each returns a label for a kind of solution structure.
        /// No program is inspected here.
        /// </summary>
        public static class Dojo_SolutionBlock
        {
            public static string AnyLoops => LocalizationManager.GetTranslation("Dojo/SolutionBlock/AnyLoops");
            public static string DifferentFunctions => LocalizationManager.GetTranslation("Dojo/SolutionBlock/DifferentFunctions");
            public static string DifferentVariables => LocalizationManager.GetTranslation("Dojo/SolutionBlock/DifferentVariables");
            public static string ElseCondition => LocalizationManager.GetTranslation("Dojo/SolutionBlock/ElseCondition");
            public static string ElseIfCondition => LocalizationManager.GetTranslation("Dojo/SolutionBlock/ElseIfCondition");
            public static string IfCondition => LocalizationManager.GetTranslation("Dojo/SolutionBlock/IfCondition");
            public static string RepeatLoop => LocalizationManager.GetTranslation("Dojo/SolutionBlock/RepeatLoop");
            public static string RepeatWhileLoop => LocalizationManager.GetTranslation("Dojo/SolutionBlock/RepeatWhileLoop");
        }
        
        /// <summary>
        /// A single key, "Dojo/SummaryWindow/Title".
        /// </summary>
        public static class Dojo_SummaryWindow
        {
            public static string Title => LocalizationManager.GetTranslation("Dojo/SummaryWindow/Title");
        }
        
        /// <summary>
        /// Keys under "Level/". The M1 to M10 _Character members are fixed per number, so selecting
        /// by module number requires the caller to map the number to a property.
        /// </summary>
        public static class Level
        {
            public static string LeaveLevel => LocalizationManager.GetTranslation("Level/LeaveLevel");
            public static string LeaveLevelConfirmation => LocalizationManager.GetTranslation("Level/LeaveLevelConfirmation");
            public static string LeaveLevelConfirmationInfo => LocalizationManager.GetTranslation("Level/LeaveLevelConfirmationInfo");
            public static string Logout => LocalizationManager.GetTranslation("Level/Logout");
            public static string LogoutConfirmation => LocalizationManager.GetTranslation("Level/LogoutConfirmation");
            public static string LogoutConfirmationInfo => LocalizationManager.GetTranslation("Level/LogoutConfirmationInfo");
            /// <summary>
            /// M10_Character comes before M1_Character because of string ordering. Its key
            /// "Level/M10_Character" keeps the underscore literally, so not every underscore in a
            /// member name stands for a slash.
            /// </summary>
            public static string M10_Character => LocalizationManager.GetTranslation("Level/M10_Character");
            public static string M1_Character => LocalizationManager.GetTranslation("Level/M1_Character");
            public static string M2_Character => LocalizationManager.GetTranslation("Level/M2_Character");
            public static string M3_Character => LocalizationManager.GetTranslation("Level/M3_Character");
            public static string M4_Character => LocalizationManager.GetTranslation("Level/M4_Character");
            public static string M5_Character => LocalizationManager.GetTranslation("Level/M5_Character");
            public static string M6_Character => LocalizationManager.GetTranslation("Level/M6_Character");
            public static string M7_Character => LocalizationManager.GetTranslation("Level/M7_Character");
            public static string M8_Character => LocalizationManager.GetTranslation("Level/M8_Character");
            public static string M9_Character => LocalizationManager.GetTranslation("Level/M9_Character");
            /// <summary>
            /// RemoveFunctionConfirmation returns the stored text. Nothing here names the function
            /// or asks for confirmation.
            /// </summary>
            public static string RemoveFunctionConfirmation => LocalizationManager.GetTranslation("Level/RemoveFunctionConfirmation");
        }
        
        /// <summary>
        /// Two keys under "Level/Popup/".
        /// </summary>
        public static class Level_Popup
        {
            /// <summary>
            /// The key "Level/Popup/Title_lose" itself contains an underscore. The class-name
            /// underscores map to slashes, but the one inside the member name stays an underscore,
            /// so the string literal, not the name, is what decides the key.
            /// </summary>
            public static string Title_lose => LocalizationManager.GetTranslation("Level/Popup/Title_lose");
            public static string Title_win => LocalizationManager.GetTranslation("Level/Popup/Title_win");
        }
        
        /// <summary>
        /// Four keys under "LoadingScreen/". ARWarning1 and ARWarning1Edu are distinct terms, and
        /// the caller decides which applies.
        /// </summary>
        public static class LoadingScreen
        {
            public static string ARWarning1 => LocalizationManager.GetTranslation("LoadingScreen/ARWarning1");
            public static string ARWarning1Edu => LocalizationManager.GetTranslation("LoadingScreen/ARWarning1Edu");
            public static string ARWarning2 => LocalizationManager.GetTranslation("LoadingScreen/ARWarning2");
            public static string Loading => LocalizationManager.GetTranslation("LoadingScreen/Loading");
        }
        
        /// <summary>
        /// Keys under "MainMenu/". The deeper groups MainMenu_AboutGame, MainMenu_Language and the
        /// others are sibling classes with one more path segment.
        /// </summary>
        public static class MainMenu
        {
            public static string Authors => LocalizationManager.GetTranslation("MainMenu/Authors");
            public static string CalibrateCamera => LocalizationManager.GetTranslation("MainMenu/CalibrateCamera");
            public static string CalibrateCameraAutoMode => LocalizationManager.GetTranslation("MainMenu/CalibrateCameraAutoMode");
            public static string CalibrateCameraDone => LocalizationManager.GetTranslation("MainMenu/CalibrateCameraDone");
            public static string CalibrateCameraFailed => LocalizationManager.GetTranslation("MainMenu/CalibrateCameraFailed");
            public static string CalibrateCameraInstructions => LocalizationManager.GetTranslation("MainMenu/CalibrateCameraInstructions");
            public static string CalibrateCameraManualMode => LocalizationManager.GetTranslation("MainMenu/CalibrateCameraManualMode");
            public static string CalibrateCameraManualModeInstructions => LocalizationManager.GetTranslation("MainMenu/CalibrateCameraManualModeInstructions");
            /// <summary>
            /// CalibrateCameraMode1 and CalibrateCameraMode2 are two separate labels. The digit is
            /// part of each key.
            /// </summary>
            public static string CalibrateCameraMode1 => LocalizationManager.GetTranslation("MainMenu/CalibrateCameraMode1");
            public static string CalibrateCameraMode2 => LocalizationManager.GetTranslation("MainMenu/CalibrateCameraMode2");
            public static string CalibrateCameraReset => LocalizationManager.GetTranslation("MainMenu/CalibrateCameraReset");
            public static string CalibrateCameraRunning => LocalizationManager.GetTranslation("MainMenu/CalibrateCameraRunning");
            public static string Camera => LocalizationManager.GetTranslation("MainMenu/Camera");
            public static string ChooseCamera => LocalizationManager.GetTranslation("MainMenu/ChooseCamera");
            public static string ChooseCameraLongText => LocalizationManager.GetTranslation("MainMenu/ChooseCameraLongText");
            public static string ChoosePlayer => LocalizationManager.GetTranslation("MainMenu/ChoosePlayer");
            public static string ExitGame => LocalizationManager.GetTranslation("MainMenu/ExitGame");
            public static string ExitGameMessage => LocalizationManager.GetTranslation("MainMenu/ExitGameMessage");
            public static string ExitGamePopUp => LocalizationManager.GetTranslation("MainMenu/ExitGamePopUp");
            public static string ExitGamePopupAdditionalMessage => LocalizationManager.GetTranslation("MainMenu/ExitGamePopupAdditionalMessage");
            public static string LawButton => LocalizationManager.GetTranslation("MainMenu/LawButton");
            public static string Licenses => LocalizationManager.GetTranslation("MainMenu/Licenses");
            public static string LogoutMessage => LocalizationManager.GetTranslation("MainMenu/LogoutMessage");
            public static string NewPlayer => LocalizationManager.GetTranslation("MainMenu/NewPlayer");
            /// <summary>
            /// The NewPlayerName messages only supply text for validation results. The checks on
            /// banned characters, reserved names, length and duplicates are not done in these
            /// getters.
            /// </summary>
            public static string NewPlayerNameContainsBannedCharacters => LocalizationManager.GetTranslation("MainMenu/NewPlayerNameContainsBannedCharacters");
            public static string NewPlayerNameInfoPopup => LocalizationManager.GetTranslation("MainMenu/NewPlayerNameInfoPopup");
            public static string NewPlayerNameIsReserved => LocalizationManager.GetTranslation("MainMenu/NewPlayerNameIsReserved");
            public static string NewPlayerNameIsTooLong => LocalizationManager.GetTranslation("MainMenu/NewPlayerNameIsTooLong");
            public static string NewPlayerNameStartsWithBannedSymbols => LocalizationManager.GetTranslation("MainMenu/NewPlayerNameStartsWithBannedSymbols");
            public static string NewPlayerNameTaken => LocalizationManager.GetTranslation("MainMenu/NewPlayerNameTaken");
            public static string NewPlayerStartingModule => LocalizationManager.GetTranslation("MainMenu/NewPlayerStartingModule");
            /// <summary>
            /// NoWebCamFound reads "MainMenu/NoWebCamFound". It returns text and does not probe for
            /// a camera.
            /// </summary>
            public static string NoWebCamFound => LocalizationManager.GetTranslation("MainMenu/NoWebCamFound");
            public static string Progress => LocalizationManager.GetTranslation("MainMenu/Progress");
            public static string Settings => LocalizationManager.GetTranslation("MainMenu/Settings");
            public static string StartFrom => LocalizationManager.GetTranslation("MainMenu/StartFrom");
            public static string Stats => LocalizationManager.GetTranslation("MainMenu/Stats");
        }
        
        /// <summary>
        /// Two keys under "MainMenu/AboutGame/", separate from
        /// Dojo_MainMenuScene_AboutScreen.Content.
        /// </summary>
        public static class MainMenu_AboutGame
        {
            public static string Message => LocalizationManager.GetTranslation("MainMenu/AboutGame/Message");
            public static string Title => LocalizationManager.GetTranslation("MainMenu/AboutGame/Title");
        }
        
        /// <summary>
        /// Language display names under "MainMenu/Language/". Each property returns the name as
        /// translated into the current language, so the same property can show different text after
        /// the language changes.
        /// </summary>
        public static class MainMenu_Language
        {
            /// <summary>
            /// The key segment "Arabic (U.A.E.)" holds a space, parentheses and dots. Each such
            /// character becomes an underscore in the name: "Arabic" + " " + "(" gives Arabic__,
            /// then U + "." gives U_, A + "." gives A_, E + "." + ")" gives E__, which makes
            /// Arabic__U_A_E__.
            /// </summary>
            public static string Arabic__U_A_E__ => LocalizationManager.GetTranslation("MainMenu/Language/Arabic (U.A.E.)");
            public static string Catalan => LocalizationManager.GetTranslation("MainMenu/Language/Catalan");
            public static string Czech => LocalizationManager.GetTranslation("MainMenu/Language/Czech");
            public static string Danish => LocalizationManager.GetTranslation("MainMenu/Language/Danish");
            public static string English => LocalizationManager.GetTranslation("MainMenu/Language/English");
            public static string French => LocalizationManager.GetTranslation("MainMenu/Language/French");
            public static string German => LocalizationManager.GetTranslation("MainMenu/Language/German");
            public static string Hungarian => LocalizationManager.GetTranslation("MainMenu/Language/Hungarian");
            public static string Italian => LocalizationManager.GetTranslation("MainMenu/Language/Italian");
            public static string Japanese => LocalizationManager.GetTranslation("MainMenu/Language/Japanese");
            public static string Korean => LocalizationManager.GetTranslation("MainMenu/Language/Korean");
            public static string Latvian => LocalizationManager.GetTranslation("MainMenu/Language/Latvian");
            public static string Lithuanian => LocalizationManager.GetTranslation("MainMenu/Language/Lithuanian");
            public static string Polish => LocalizationManager.GetTranslation("MainMenu/Language/Polish");
            public static string Russian => LocalizationManager.GetTranslation("MainMenu/Language/Russian");
            public static string Slovak => LocalizationManager.GetTranslation("MainMenu/Language/Slovak");
            public static string Spanish => LocalizationManager.GetTranslation("MainMenu/Language/Spanish");
            public static string Swedish => LocalizationManager.GetTranslation("MainMenu/Language/Swedish");
            public static string Ukrainian => LocalizationManager.GetTranslation("MainMenu/Language/Ukrainian");
        }
        
        /// <summary>
        /// The class maps to "MainMenu/Language/Arabic/", a path that goes one level below the leaf
        /// key "MainMenu/Language/Arabic (U.A.E.)" in MainMenu_Language. The two are unrelated
        /// terms.
        /// </summary>
        public static class MainMenu_Language_Arabic
        {
            /// <summary>
            /// The space in "Saudi Arabia" becomes the underscore in Saudi_Arabia. The literal
            /// keeps the space.
            /// </summary>
            public static string Saudi_Arabia => LocalizationManager.GetTranslation("MainMenu/Language/Arabic/Saudi Arabia");
        }
        
        /// <summary>
        /// A single key, "MainMenu/NewPlayerWindow/Name".
        /// </summary>
        public static class MainMenu_NewPlayerWindow
        {
            public static string Name => LocalizationManager.GetTranslation("MainMenu/NewPlayerWindow/Name");
        }
        
        /// <summary>
        /// Two keys under "MainMenu/RemoveAccount/". MainMessage and AdditionalMessage are read
        /// separately.
        /// </summary>
        public static class MainMenu_RemoveAccount
        {
            public static string AdditionalMessage => LocalizationManager.GetTranslation("MainMenu/RemoveAccount/AdditionalMessage");
            public static string MainMessage => LocalizationManager.GetTranslation("MainMenu/RemoveAccount/MainMessage");
        }
        
        /// <summary>
        /// Keys under "MainMenu/Update/". They are labels and messages only. No download, install
        /// or reminder timing is handled here.
        /// </summary>
        public static class MainMenu_Update
        {
            public static string BackgroundDownloadMessage => LocalizationManager.GetTranslation("MainMenu/Update/BackgroundDownloadMessage");
            public static string DoItMyself => LocalizationManager.GetTranslation("MainMenu/Update/DoItMyself");
            public static string DownloadNow => LocalizationManager.GetTranslation("MainMenu/Update/DownloadNow");
            public static string InstallByHand => LocalizationManager.GetTranslation("MainMenu/Update/InstallByHand");
            public static string InstallLater => LocalizationManager.GetTranslation("MainMenu/Update/InstallLater");
            public static string InstallMessage => LocalizationManager.GetTranslation("MainMenu/Update/InstallMessage");
            public static string InstallNowButton => LocalizationManager.GetTranslation("MainMenu/Update/InstallNowButton");
            public static string NewVersionGameWindow => LocalizationManager.GetTranslation("MainMenu/Update/NewVersionGameWindow");
            public static string Ok => LocalizationManager.GetTranslation("MainMenu/Update/Ok");
            public static string RemindMeInWeek => LocalizationManager.GetTranslation("MainMenu/Update/RemindMeInWeek");
        }
        
        /// <summary>
        /// Keys under "Map/". ModuleNumber2 and TaskNumber2 are keys of their own, and the caller
        /// inserts any actual numbers.
        /// </summary>
        public static class Map
        {
            public static string ButtonsPosition => LocalizationManager.GetTranslation("Map/ButtonsPosition");
            public static string ModuleNumber => LocalizationManager.GetTranslation("Map/ModuleNumber");
            public static string ModuleNumber2 => LocalizationManager.GetTranslation("Map/ModuleNumber2");
            public static string TaskNumber => LocalizationManager.GetTranslation("Map/TaskNumber");
            public static string TaskNumber2 => LocalizationManager.GetTranslation("Map/TaskNumber2");
        }
        
        /// <summary>
        /// Two button keys under "Map/Image/". They are separate from Dojo_MessageBox.CancelButton.
        /// </summary>
        public static class Map_Image
        {
            public static string CancelButton => LocalizationManager.GetTranslation("Map/Image/CancelButton");
            public static string ConfirmButton => LocalizationManager.GetTranslation("Map/Image/ConfirmButton");
        }
        
        /// <summary>
        /// Three keys under "Popup/". EduVer and HomeVer are separate terms, and the choice between
        /// them is the caller's.
        /// </summary>
        public static class Popup
        {
            public static string EduVer => LocalizationManager.GetTranslation("Popup/EduVer");
            public static string HomeVer => LocalizationManager.GetTranslation("Popup/HomeVer");
            public static string WrongBlocks => LocalizationManager.GetTranslation("Popup/WrongBlocks");
        }
        
        /// <summary>
        /// Keys under "Popup/Lose/". CannotExecuteOrder and CannotExecuteOrder2 are separate keys.
        /// The Orders words sit in the sibling class Popup_Lose_Orders, and any joining of the two
        /// is done by the caller.
        /// </summary>
        public static class Popup_Lose
        {
            public static string CannotControlBeaver => LocalizationManager.GetTranslation("Popup/Lose/CannotControlBeaver");
            public static string CannotDraw => LocalizationManager.GetTranslation("Popup/Lose/CannotDraw");
            public static string CannotExecuteOrder => LocalizationManager.GetTranslation("Popup/Lose/CannotExecuteOrder");
            public static string CannotExecuteOrder2 => LocalizationManager.GetTranslation("Popup/Lose/CannotExecuteOrder2");
            public static string CannotFindMarkers => LocalizationManager.GetTranslation("Popup/Lose/CannotFindMarkers");
            public static string CannotOpenCamera => LocalizationManager.GetTranslation("Popup/Lose/CannotOpenCamera");
        }
        
        /// <summary>
        /// Five words under "Popup/Lose/Orders/". Each is a separate term, and none is built from
        /// the others.
        /// </summary>
        public static class Popup_Lose_Orders
        {
            public static string Jump => LocalizationManager.GetTranslation("Popup/Lose/Orders/Jump");
            public static string Leave => LocalizationManager.GetTranslation("Popup/Lose/Orders/Leave");
            public static string Move => LocalizationManager.GetTranslation("Popup/Lose/Orders/Move");
            public static string Pick => LocalizationManager.GetTranslation("Popup/Lose/Orders/Pick");
            public static string Use => LocalizationManager.GetTranslation("Popup/Lose/Orders/Use");
        }
        
        /// <summary>
        /// Keys under "Popup/Lose/WinConditions/". NeedGoToTheEndOfTheRoadHOME keeps HOME as part
        /// of its key.
        /// </summary>
        public static class Popup_Lose_WinConditions
        {
            public static string NeedCollectObjects => LocalizationManager.GetTranslation("Popup/Lose/WinConditions/NeedCollectObjects");
            public static string NeedGoToDestinationTiles => LocalizationManager.GetTranslation("Popup/Lose/WinConditions/NeedGoToDestinationTiles");
            public static string NeedGoToTheEndOfTheRoadHOME => LocalizationManager.GetTranslation("Popup/Lose/WinConditions/NeedGoToTheEndOfTheRoadHOME");
            public static string NeedToBuildRoad => LocalizationManager.GetTranslation("Popup/Lose/WinConditions/NeedToBuildRoad");
            public static string NeedToDrawAllPaths => LocalizationManager.GetTranslation("Popup/Lose/WinConditions/NeedToDrawAllPaths");
            public static string NeedToGoThroughX => LocalizationManager.GetTranslation("Popup/Lose/WinConditions/NeedToGoThroughX");
            public static string NeedToPlantPlants => LocalizationManager.GetTranslation("Popup/Lose/WinConditions/NeedToPlantPlants");
            public static string NeedTurnOnLighthouses => LocalizationManager.GetTranslation("Popup/Lose/WinConditions/NeedTurnOnLighthouses");
        }
        
        /// <summary>
        /// Keys under "Popup/Win/". NeedUseRequiredMarkers2 has two further terms,
        /// NeedUseRequiredMarkers2BlocksPart and NeedUseRequiredMarkers2MainPart. All three are
        /// fetched independently, so a caller that combines them must read each one.
        /// </summary>
        public static class Popup_Win
        {
            public static string CanBeDoneWithLessMarkers => LocalizationManager.GetTranslation("Popup/Win/CanBeDoneWithLessMarkers");
            public static string CanBeDoneWithLessMarkers2 => LocalizationManager.GetTranslation("Popup/Win/CanBeDoneWithLessMarkers2");
            public static string CanBeDoneWithLessMarkersSolveWithLinesOrLess => LocalizationManager.GetTranslation("Popup/Win/CanBeDoneWithLessMarkersSolveWithLinesOrLess");
            public static string Gratulations => LocalizationManager.GetTranslation("Popup/Win/Gratulations");
            public static string NeedUseRequiredMarkers => LocalizationManager.GetTranslation("Popup/Win/NeedUseRequiredMarkers");
            public static string NeedUseRequiredMarkers2 => LocalizationManager.GetTranslation("Popup/Win/NeedUseRequiredMarkers2");
            public static string NeedUseRequiredMarkers2BlocksPart => LocalizationManager.GetTranslation("Popup/Win/NeedUseRequiredMarkers2BlocksPart");
            public static string NeedUseRequiredMarkers2MainPart => LocalizationManager.GetTranslation("Popup/Win/NeedUseRequiredMarkers2MainPart");
        }
        
        /// <summary>
        /// Two keys under "Tutorial/". The deeper Tutorial_Content, Tutorial_Mini and
        /// Tutorial_Titles groups are siblings with longer prefixes.
        /// </summary>
        public static class Tutorial
        {
            public static string DontShowAgain => LocalizationManager.GetTranslation("Tutorial/DontShowAgain");
            public static string TutorialTitle => LocalizationManager.GetTranslation("Tutorial/TutorialTitle");
        }
        
        /// <summary>
        /// Keys under "Tutorial/Content/". The module and scene numbers are fixed in each name, for
        /// example M9ElseTutorialScene6 reads "Tutorial/Content/M9ElseTutorialScene6". Stepping
        /// through scenes means naming each property, because this class has no indexer or list.
        /// </summary>
        public static class Tutorial_Content
        {
            public static string M10DrawTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M10DrawTutorialScene1");
            public static string M10FunctionsTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M10FunctionsTutorialScene1");
            public static string M10FunctionsTutorialScene2 => LocalizationManager.GetTranslation("Tutorial/Content/M10FunctionsTutorialScene2");
            public static string M10FunctionsTutorialScene3 => LocalizationManager.GetTranslation("Tutorial/Content/M10FunctionsTutorialScene3");
            public static string M10FunctionsTutorialScene4 => LocalizationManager.GetTranslation("Tutorial/Content/M10FunctionsTutorialScene4");
            public static string M1MakePhotoTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M1MakePhotoTutorialScene1");
            public static string M1MakePhotoTutorialScene2 => LocalizationManager.GetTranslation("Tutorial/Content/M1MakePhotoTutorialScene2");
            public static string M1MakePhotoTutorialScene3 => LocalizationManager.GetTranslation("Tutorial/Content/M1MakePhotoTutorialScene3");
            public static string M1MakePhotoTutorialScene4 => LocalizationManager.GetTranslation("Tutorial/Content/M1MakePhotoTutorialScene4");
            public static string M1MakePhotoTutorialScene5 => LocalizationManager.GetTranslation("Tutorial/Content/M1MakePhotoTutorialScene5");
            public static string M1MakePhotoTutorialScene6 => LocalizationManager.GetTranslation("Tutorial/Content/M1MakePhotoTutorialScene6");
            public static string M1MakePhotoTutorialScene7 => LocalizationManager.GetTranslation("Tutorial/Content/M1MakePhotoTutorialScene7");
            public static string M1MakePhotoTutorialScene8 => LocalizationManager.GetTranslation("Tutorial/Content/M1MakePhotoTutorialScene8");
            public static string M1MoveBackTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M1MoveBackTutorialScene1");
            public static string M1NumbersTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M1NumbersTutorialScene1");
            public static string M1NumbersTutorialScene2 => LocalizationManager.GetTranslation("Tutorial/Content/M1NumbersTutorialScene2");
            public static string M1NumbersTutorialScene3 => LocalizationManager.GetTranslation("Tutorial/Content/M1NumbersTutorialScene3");
            public static string M1TurnTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M1TurnTutorialScene1");
            public static string M2JumpTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M2JumpTutorialScene1");
            public static string M2PickTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M2PickTutorialScene1");
            public static string M3NestedLoopsTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M3NestedLoopsTutorialScene1");
            public static string M3RepeatNotAllTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M3RepeatNotAllTutorialScene1");
            public static string M3RepeatTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M3RepeatTutorialScene1");
            public static string M3RepeatTutorialScene2 => LocalizationManager.GetTranslation("Tutorial/Content/M3RepeatTutorialScene2");
            public static string M3RepeatTutorialScene3 => LocalizationManager.GetTranslation("Tutorial/Content/M3RepeatTutorialScene3");
            public static string M4BeaverMoveTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M4BeaverMoveTutorialScene1");
            public static string M4BeaverStepAndMoveTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M4BeaverStepAndMoveTutorialScene1");
            public static string M4BeaverTurnTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M4BeaverTurnTutorialScene1");
            public static string M4BeaverTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M4BeaverTutorialScene1");
            public static string M5ActivateTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M5ActivateTutorialScene1");
            public static string M5BeaverPushTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M5BeaverPushTutorialScene1");
            public static string M5WoodenLogTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M5WoodenLogTutorialScene1");
            public static string M6RepeatUntilDifferentConditionTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M6RepeatUntilDifferentConditionTutorialScene1");
            public static string M6RepeatUntilTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M6RepeatUntilTutorialScene1");
            public static string M6RepeatUntilTutorialScene2 => LocalizationManager.GetTranslation("Tutorial/Content/M6RepeatUntilTutorialScene2");
            public static string M6RepeatUntilTutorialScene3 => LocalizationManager.GetTranslation("Tutorial/Content/M6RepeatUntilTutorialScene3");
            public static string M6RepeatUntilTutorialScene4 => LocalizationManager.GetTranslation("Tutorial/Content/M6RepeatUntilTutorialScene4");
            public static string M7MathTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M7MathTutorialScene1");
            public static string M7VariablesTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M7VariablesTutorialScene1");
            public static string M7VariablesTutorialScene2 => LocalizationManager.GetTranslation("Tutorial/Content/M7VariablesTutorialScene2");
            public static string M7VariablesTutorialScene3 => LocalizationManager.GetTranslation("Tutorial/Content/M7VariablesTutorialScene3");
            public static string M7VariablesTutorialScene4 => LocalizationManager.GetTranslation("Tutorial/Content/M7VariablesTutorialScene4");
            public static string M7VariablesTutorialScene5 => LocalizationManager.GetTranslation("Tutorial/Content/M7VariablesTutorialScene5");
            public static string M7VariablesTutorialScene6 => LocalizationManager.GetTranslation("Tutorial/Content/M7VariablesTutorialScene6");
            public static string M8IfTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M8IfTutorialScene1");
            public static string M8IfTutorialScene2 => LocalizationManager.GetTranslation("Tutorial/Content/M8IfTutorialScene2");
            public static string M8IfTutorialScene3 => LocalizationManager.GetTranslation("Tutorial/Content/M8IfTutorialScene3");
            public static string M8IfTutorialScene4 => LocalizationManager.GetTranslation("Tutorial/Content/M8IfTutorialScene4");
            public static string M8IfTutorialScene5 => LocalizationManager.GetTranslation("Tutorial/Content/M8IfTutorialScene5");
            public static string M9ElseIfTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M9ElseIfTutorialScene1");
            public static string M9ElseIfTutorialScene2 => LocalizationManager.GetTranslation("Tutorial/Content/M9ElseIfTutorialScene2");
            public static string M9ElseIfTutorialScene3 => LocalizationManager.GetTranslation("Tutorial/Content/M9ElseIfTutorialScene3");
            public static string M9ElseIfTutorialScene4 => LocalizationManager.GetTranslation("Tutorial/Content/M9ElseIfTutorialScene4");
            public static string M9ElseIfTutorialScene5 => LocalizationManager.GetTranslation("Tutorial/Content/M9ElseIfTutorialScene5");
            public static string M9ElseIfTutorialScene6 => LocalizationManager.GetTranslation("Tutorial/Content/M9ElseIfTutorialScene6");
            public static string M9ElseTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/M9ElseTutorialScene1");
            public static string M9ElseTutorialScene2 => LocalizationManager.GetTranslation("Tutorial/Content/M9ElseTutorialScene2");
            public static string M9ElseTutorialScene3 => LocalizationManager.GetTranslation("Tutorial/Content/M9ElseTutorialScene3");
            public static string M9ElseTutorialScene4 => LocalizationManager.GetTranslation("Tutorial/Content/M9ElseTutorialScene4");
            public static string M9ElseTutorialScene5 => LocalizationManager.GetTranslation("Tutorial/Content/M9ElseTutorialScene5");
            public static string M9ElseTutorialScene6 => LocalizationManager.GetTranslation("Tutorial/Content/M9ElseTutorialScene6");
            /// <summary>
            /// The VideoTutorialScene keys have no module prefix, unlike the M-prefixed entries
            /// above. The difference lies only in the key names; they are read the same way.
            /// </summary>
            public static string VideoTutorialScene1 => LocalizationManager.GetTranslation("Tutorial/Content/VideoTutorialScene1");
            public static string VideoTutorialScene2 => LocalizationManager.GetTranslation("Tutorial/Content/VideoTutorialScene2");
            public static string VideoTutorialScene3 => LocalizationManager.GetTranslation("Tutorial/Content/VideoTutorialScene3");
            public static string VideoTutorialScene4 => LocalizationManager.GetTranslation("Tutorial/Content/VideoTutorialScene4");
        }
        
        /// <summary>
        /// Keys under "Tutorial/Mini/", using names as they stand, such as M10Z1. The HOME suffix
        /// forms another key, so M7Z1 and M7Z1HOME are looked up independently.
        /// </summary>
        public static class Tutorial_Mini
        {
            public static string M10Z1 => LocalizationManager.GetTranslation("Tutorial/Mini/M10Z1");
            public static string M10Z2 => LocalizationManager.GetTranslation("Tutorial/Mini/M10Z2");
            public static string M10Z4 => LocalizationManager.GetTranslation("Tutorial/Mini/M10Z4");
            public static string M10Z5 => LocalizationManager.GetTranslation("Tutorial/Mini/M10Z5");
            public static string M10Z6 => LocalizationManager.GetTranslation("Tutorial/Mini/M10Z6");
            public static string M1Z2 => LocalizationManager.GetTranslation("Tutorial/Mini/M1Z2");
            public static string M1Z6 => LocalizationManager.GetTranslation("Tutorial/Mini/M1Z6");
            public static string M2Z1 => LocalizationManager.GetTranslation("Tutorial/Mini/M2Z1");
            public static string M3Z1 => LocalizationManager.GetTranslation("Tutorial/Mini/M3Z1");
            public static string M4Z6 => LocalizationManager.GetTranslation("Tutorial/Mini/M4Z6");
            public static string M4Z7 => LocalizationManager.GetTranslation("Tutorial/Mini/M4Z7");
            public static string M5Z5 => LocalizationManager.GetTranslation("Tutorial/Mini/M5Z5");
            public static string M5Z7 => LocalizationManager.GetTranslation("Tutorial/Mini/M5Z7");
            public static string M6Z1 => LocalizationManager.GetTranslation("Tutorial/Mini/M6Z1");
            public static string M6Z2 => LocalizationManager.GetTranslation("Tutorial/Mini/M6Z2");
            public static string M6Z3 => LocalizationManager.GetTranslation("Tutorial/Mini/M6Z3");
            public static string M6Z4 => LocalizationManager.GetTranslation("Tutorial/Mini/M6Z4");
            public static string M6Z5 => LocalizationManager.GetTranslation("Tutorial/Mini/M6Z5");
            public static string M6Z6 => LocalizationManager.GetTranslation("Tutorial/Mini/M6Z6");
            public static string M6Z7 => LocalizationManager.GetTranslation("Tutorial/Mini/M6Z7");
            public static string M6Z8 => LocalizationManager.GetTranslation("Tutorial/Mini/M6Z8");
            public static string M7Z1 => LocalizationManager.GetTranslation("Tutorial/Mini/M7Z1");
            public static string M7Z1HOME => LocalizationManager.GetTranslation("Tutorial/Mini/M7Z1HOME");
            public static string M7Z2HOME => LocalizationManager.GetTranslation("Tutorial/Mini/M7Z2HOME");
            public static string M7Z3 => LocalizationManager.GetTranslation("Tutorial/Mini/M7Z3");
            public static string M7Z4 => LocalizationManager.GetTranslation("Tutorial/Mini/M7Z4");
            public static string M7Z5HOME => LocalizationManager.GetTranslation("Tutorial/Mini/M7Z5HOME");
            public static string M7Z6 => LocalizationManager.GetTranslation("Tutorial/Mini/M7Z6");
            public static string M7Z7 => LocalizationManager.GetTranslation("Tutorial/Mini/M7Z7");
            public static string M7Z7HOME => LocalizationManager.GetTranslation("Tutorial/Mini/M7Z7HOME");
            public static string M7Z9 => LocalizationManager.GetTranslation("Tutorial/Mini/M7Z9");
            public static string M8Z5 => LocalizationManager.GetTranslation("Tutorial/Mini/M8Z5");
            public static string M8Z6 => LocalizationManager.GetTranslation("Tutorial/Mini/M8Z6");
            public static string M8Z7 => LocalizationManager.GetTranslation("Tutorial/Mini/M8Z7");
            public static string M9Z5 => LocalizationManager.GetTranslation("Tutorial/Mini/M9Z5");
            public static string M9Z7 => LocalizationManager.GetTranslation("Tutorial/Mini/M9Z7");
        }
        
        /// <summary>
        /// Keys under "Tutorial/Titles/". The member names match Compendium_Descriptions one for
        /// one, but each class reads under its own prefix.
        /// </summary>
        public static class Tutorial_Titles
        {
            public static string ActivateTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/ActivateTutorial");
            public static string BeaverMoveTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/BeaverMoveTutorial");
            public static string BeaverPushTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/BeaverPushTutorial");
            public static string BeaverStepAndMoveTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/BeaverStepAndMoveTutorial");
            public static string BeaverTurnTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/BeaverTurnTutorial");
            public static string BeaverTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/BeaverTutorial");
            public static string DrawTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/DrawTutorial");
            public static string ElseIfTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/ElseIfTutorial");
            public static string ElseTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/ElseTutorial");
            public static string FunctionsTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/FunctionsTutorial");
            public static string IfTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/IfTutorial");
            public static string JumpTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/JumpTutorial");
            public static string MakePhotoTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/MakePhotoTutorial");
            public static string MathTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/MathTutorial");
            public static string MoveBackTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/MoveBackTutorial");
            public static string NestedLoopsTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/NestedLoopsTutorial");
            public static string NumbersTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/NumbersTutorial");
            public static string PickTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/PickTutorial");
            public static string RepeatNotAllTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/RepeatNotAllTutorial");
            public static string RepeatTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/RepeatTutorial");
            public static string RepeatUntilDifferentConditionTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/RepeatUntilDifferentConditionTutorial");
            public static string RepeatUntilTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/RepeatUntilTutorial");
            public static string TurnTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/TurnTutorial");
            public static string VariablesTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/VariablesTutorial");
            public static string VideoTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/VideoTutorial");
            public static string WoodenLogTutorial => LocalizationManager.GetTranslation("Tutorial/Titles/WoodenLogTutorial");
        }
        
        /// <summary>
        /// Two keys under "WorldMap/".
        /// </summary>
        public static class WorldMap
        {
            public static string IntroButton => LocalizationManager.GetTranslation("WorldMap/IntroButton");
            public static string OutroButton => LocalizationManager.GetTranslation("WorldMap/OutroButton");
        }
        
        /// <summary>
        /// Keys under "WorldMap/PopUps/". For each module M1 to M10 there are _Character, _Country,
        /// _Message and _ModuleInfo terms. HOME variants exist only for M1, M3 and M7 Country and
        /// for M7 ModuleInfo, so code choosing a HOME variant for any other module has no property
        /// to read.
        /// </summary>
        public static class WorldMap_PopUps
        {
            /// <summary>
            /// BlocksWindowTitle is the one member here without a module prefix.
            /// </summary>
            public static string BlocksWindowTitle => LocalizationManager.GetTranslation("WorldMap/PopUps/BlocksWindowTitle");
            /// <summary>
            /// WorldMap_PopUps.M10_Character and Level.M10_Character read different keys,
            /// "WorldMap/PopUps/M10_Character" and "Level/M10_Character". Their text can differ.
            /// </summary>
            public static string M10_Character => LocalizationManager.GetTranslation("WorldMap/PopUps/M10_Character");
            public static string M10_Country => LocalizationManager.GetTranslation("WorldMap/PopUps/M10_Country");
            public static string M10_Message => LocalizationManager.GetTranslation("WorldMap/PopUps/M10_Message");
            public static string M10_ModuleInfo => LocalizationManager.GetTranslation("WorldMap/PopUps/M10_ModuleInfo");
            public static string M1HOME_Country => LocalizationManager.GetTranslation("WorldMap/PopUps/M1HOME_Country");
            public static string M1_Character => LocalizationManager.GetTranslation("WorldMap/PopUps/M1_Character");
            public static string M1_Country => LocalizationManager.GetTranslation("WorldMap/PopUps/M1_Country");
            public static string M1_Message => LocalizationManager.GetTranslation("WorldMap/PopUps/M1_Message");
            public static string M1_ModuleInfo => LocalizationManager.GetTranslation("WorldMap/PopUps/M1_ModuleInfo");
            public static string M2_Character => LocalizationManager.GetTranslation("WorldMap/PopUps/M2_Character");
            public static string M2_Country => LocalizationManager.GetTranslation("WorldMap/PopUps/M2_Country");
            public static string M2_Message => LocalizationManager.GetTranslation("WorldMap/PopUps/M2_Message");
            public static string M2_ModuleInfo => LocalizationManager.GetTranslation("WorldMap/PopUps/M2_ModuleInfo");
            public static string M3HOME_Country => LocalizationManager.GetTranslation("WorldMap/PopUps/M3HOME_Country");
            public static string M3_Character => LocalizationManager.GetTranslation("WorldMap/PopUps/M3_Character");
            public static string M3_Country => LocalizationManager.GetTranslation("WorldMap/PopUps/M3_Country");
            public static string M3_Message => LocalizationManager.GetTranslation("WorldMap/PopUps/M3_Message");
            public static string M3_ModuleInfo => LocalizationManager.GetTranslation("WorldMap/PopUps/M3_ModuleInfo");
            public static string M4_Character => LocalizationManager.GetTranslation("WorldMap/PopUps/M4_Character");
            public static string M4_Country => LocalizationManager.GetTranslation("WorldMap/PopUps/M4_Country");
            public static string M4_Message => LocalizationManager.GetTranslation("WorldMap/PopUps/M4_Message");
            public static string M4_ModuleInfo => LocalizationManager.GetTranslation("WorldMap/PopUps/M4_ModuleInfo");
            public static string M5_Character => LocalizationManager.GetTranslation("WorldMap/PopUps/M5_Character");
            public static string M5_Country => LocalizationManager.GetTranslation("WorldMap/PopUps/M5_Country");
            public static string M5_Message => LocalizationManager.GetTranslation("WorldMap/PopUps/M5_Message");
            public static string M5_ModuleInfo => LocalizationManager.GetTranslation("WorldMap/PopUps/M5_ModuleInfo");
            public static string M6_Character => LocalizationManager.GetTranslation("WorldMap/PopUps/M6_Character");
            public static string M6_Country => LocalizationManager.GetTranslation("WorldMap/PopUps/M6_Country");
            public static string M6_Message => LocalizationManager.GetTranslation("WorldMap/PopUps/M6_Message");
            public static string M6_ModuleInfo => LocalizationManager.GetTranslation("WorldMap/PopUps/M6_ModuleInfo");
            public static string M7HOME_Country => LocalizationManager.GetTranslation("WorldMap/PopUps/M7HOME_Country");
            public static string M7HOME_ModuleInfo => LocalizationManager.GetTranslation("WorldMap/PopUps/M7HOME_ModuleInfo");
            public static string M7_Character => LocalizationManager.GetTranslation("WorldMap/PopUps/M7_Character");
            public static string M7_Country => LocalizationManager.GetTranslation("WorldMap/PopUps/M7_Country");
            public static string M7_Message => LocalizationManager.GetTranslation("WorldMap/PopUps/M7_Message");
            public static string M7_ModuleInfo => LocalizationManager.GetTranslation("WorldMap/PopUps/M7_ModuleInfo");
            public static string M8_Character => LocalizationManager.GetTranslation("WorldMap/PopUps/M8_Character");
            public static string M8_Country => LocalizationManager.GetTranslation("WorldMap/PopUps/M8_Country");
            public static string M8_Message => LocalizationManager.GetTranslation("WorldMap/PopUps/M8_Message");
            public static string M8_ModuleInfo => LocalizationManager.GetTranslation("WorldMap/PopUps/M8_ModuleInfo");
            public static string M9_Character => LocalizationManager.GetTranslation("WorldMap/PopUps/M9_Character");
            public static string M9_Country => LocalizationManager.GetTranslation("WorldMap/PopUps/M9_Country");
            public static string M9_Message => LocalizationManager.GetTranslation("WorldMap/PopUps/M9_Message");
            public static string M9_ModuleInfo => LocalizationManager.GetTranslation("WorldMap/PopUps/M9_ModuleInfo");
        }
    }
}
