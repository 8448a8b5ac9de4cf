/*
 * Turns arithmetic script text into trees of operands and operators. ParseToRawTokens or
 * ParseScript first cuts the text into string tokens. A recursive state machine then walks the
 * tokens from left to right: each '(' starts a nested call, the caller resumes at the end index
 * that call returns, and each ')' ends the current call. ParseToFirstWaveTreeNode builds
 * OperationTree and OperationTreeNode values, which Execute prints, while ParseScript feeds
 * ParseToScope, which builds Scope objects holding Variable operands. When two operands combine,
 * ObjectTypeWeight settles the result type, and a token in the wrong place throws
 * InvalidScriptFormatException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace com.callevio.joy.eip.LibScripter
{
    public class Parser
    {
        /// <summary>
        /// Kinds of value an operand can have. ObjectTypeWeight ranks them when two operands are
        /// combined; the parsers tag numbers INT16 and tokens containing letters OBJECT.
        /// </summary>
        protected enum ObjectTypeEnum
        {
            UNDEFINED,
            NULL,
            OBJECT,
            INT8,
            UINT8,
            INT16,
            UINT16,
            INT32,
            UINT32,
            FLOAT32
        }

        /// <summary>
        /// Operations a node can apply. ToOperationEnum maps each operator symbol to one of these,
        /// and OperationWeight ranks them.
        /// </summary>
        protected enum OperationEnum
        {
            UNDEFINED,
            ADD,
            SUBTRACT,
            MULTIPLY,
            DIVIDE,
            SHIFT_LEFT,
            SHIFT_RIGHT,
            OR,
            AND
        }

        /// <summary>
        /// States of the token walk. OPERAND_LEFT holds only until the first operand is read. After
        /// that the walk alternates between OPERATION (an operand was just read, so an operator may
        /// follow) and OPERAND_RIGHT (an operator was just read, so an operand or '(' must follow).
        /// </summary>
        private enum ParseStateEnum
        {
            OPERAND_LEFT,
            OPERATION,
            OPERAND_RIGHT
        }

        /// <summary>
        /// Leaf of an expression tree. It holds a type tag and the operand text as written, not a
        /// converted value.
        /// </summary>
        protected class OperationTreeNode : IOperationTree
        {
            /// <summary>
            /// Text given to a node that is built as UNDEFINED without a value.
            /// </summary>
            public static readonly String UNDEFINED = "UNDEFINED";

            /// <summary>
            /// Stores the text as given; digits are not parsed here.
            /// </summary>
            public OperationTreeNode ( ObjectTypeEnum type, String value )
            {
                _ObjectType = type;
                _ObjectValue = value;
            }

            /// <summary>
            /// Fills in a default text by type: '0.0f' for FLOAT32, '0' for the integer types and
            /// for OBJECT, null for NULL, and the UNDEFINED marker for UNDEFINED.
            /// </summary>
            public OperationTreeNode ( ObjectTypeEnum type )
            {
                _ObjectType = type;
                switch ( type )
                {
                    case ObjectTypeEnum.FLOAT32:
                        _ObjectValue = "0.0f";
                        break;

                    case ObjectTypeEnum.INT8:
                    case ObjectTypeEnum.UINT8:
                    case ObjectTypeEnum.INT16:
                    case ObjectTypeEnum.UINT16:
                    case ObjectTypeEnum.INT32:
                    case ObjectTypeEnum.UINT32:
                        _ObjectValue = "0";
                        break;

                    case ObjectTypeEnum.NULL:
                        _ObjectValue = null;
                        break;

                    case ObjectTypeEnum.UNDEFINED:
                        _ObjectValue = UNDEFINED;
                        break;

                    default:
                        _ObjectValue = "0";
                        break;
                }
            }

            /// <summary>
            /// Settable on leaves, unlike the derived text of OperationTree.
            /// </summary>
            public String ObjectValue { get => _ObjectValue; set => _ObjectValue = value; }
            /// <summary>
            /// Because this property is named GetType, reading node.GetType without parentheses
            /// yields this enum tag rather than the runtime type.
            /// </summary>
            public ObjectTypeEnum GetType { get => _ObjectType; }

            protected String _ObjectValue;
            protected ObjectTypeEnum _ObjectType;
        }

        /// <summary>
        /// Inner node that joins a left and a right subtree with one operation. Both bracketed
        /// groups and left-to-right folding produce these.
        /// </summary>
        protected class OperationTree : IOperationTree
        {
            public IOperationTree LeftHandSide { get; set; }
            public OperationEnum Operation { get; set; }
            public IOperationTree RightHandSide { get; set; }
            public string ObjectValue
            {
                // Requires both sides to be set. The text is left value, then the operation, then
                // right value, so "2+3" reads "2ADD3".
                get => LeftHandSide.ObjectValue + Operation + RightHandSide.ObjectValue;
                // The text is always built from the two sides, so assigning it throws
                // NotSupportedException.
                set => throw new NotSupportedException();
            }

            /// <summary>
            /// Picks the side with the higher ObjectTypeWeight, and ties go to the left. INT8 (2)
            /// with INT16 (3) gives INT16; INT16 with UINT16 (both 3) gives INT16; a name (OBJECT,
            /// 1) with a number gives INT16. With one side missing, that side's type is used; with
            /// neither side set, the result is NULL.
            /// </summary>
            protected ObjectTypeEnum CastedObjectType( )
            {
                ObjectTypeEnum theType = ObjectTypeEnum.NULL;
                if ( LeftHandSide != null && RightHandSide != null )
                {
                    theType = ( ObjectTypeWeight[ LeftHandSide.GetType ] >= ObjectTypeWeight[ RightHandSide.GetType ] ) ? LeftHandSide.GetType : RightHandSide.GetType;
                }
                else if ( LeftHandSide != null )
                {
                    theType = LeftHandSide.GetType;
                }
                else if ( RightHandSide != null )
                {
                    theType = RightHandSide.GetType;
                }
                return theType;
            }

            /// <summary>
            /// Computed on every read and recursing into subtrees, so the type of (2+3)*45 is found
            /// from the bottom up and follows later changes to either side.
            /// </summary>
            public ObjectTypeEnum GetType { get => CastedObjectType(); }
        }

        /// <summary>
        /// Non-generic base shared by every Variable&lt;T&gt;.
        /// </summary>
        protected abstract class Variable
        {
        }

        /// <summary>
        /// Int16 variable that parses its own text. '12' gives 12, while text that short.TryParse
        /// rejects, such as 'abc' or '70000' (beyond the Int16 range), leaves 0.
        /// </summary>
        protected class VarInt16 : Variable<short>
        {
            public VarInt16(string value)
            {
                short temp;
                short.TryParse(value, out temp);
                Value = temp;
            }            
        }

        /// <summary>
        /// Holds a typed operand value. Only Int16 gets a type tag and parsing.
        /// </summary>
        protected class Variable<T> : Variable, IOperatable<T>
        {
            public Variable() { }
            /// <summary>
            /// Parses the text only when T is Int16; for any other T the value stays default(T). A
            /// failed parse gives 0, so '99999' becomes 0.
            /// </summary>
            public Variable(string value)
            {
                switch (GetType)
                {
                    case ObjectTypeEnum.INT16:
                        short temp;                        
                        short.TryParse(value, out temp);
                        // Convert.ChangeType carries the parsed short over to the generic T,
                        // because a short cannot be cast straight to an open T.
                        _Value = (T)Convert.ChangeType(temp, typeof(T));
                        break;
                }
            }
            /// <summary>
            /// Enum property named GetType: INT16 when T is Int16, NULL for every other T.
            /// </summary>
            public ObjectTypeEnum GetType
            {
                get
                {
                    if (typeof(T) == typeof(Int16))
                    {
                        return ObjectTypeEnum.INT16;
                    }
                    return ObjectTypeEnum.NULL;
                }
            }

            public T Value { get => _Value; set => _Value = value; }

            public T ToValue()
            {
                return Value;
            }

            private T _Value;
            private struct TokenOperand
            {
                string Operand;
            }

            private struct TokenOperator
            {
                string Token;
            }
        }

        /// <summary>
        /// Subclasses supply ToValue. The type tag is INT8 whatever T is.
        /// </summary>
        protected abstract class Constant<T> : IOperatable<T>
        {
            public ObjectTypeEnum GetType => ObjectTypeEnum.INT8;

            public abstract T ToValue();
        }

        /// <summary>
        /// Operation over a left operand of type L and a right operand of type R, with a result of
        /// type D.
        /// </summary>
        protected class Expression<R, L, D> : IOperatable<D>
        {
            public IOperatable<L> LeftHandOperatable { get; set; }

            private OperationEnum _Operation = OperationEnum.UNDEFINED;

            public OperationEnum Operation { get => _Operation; set => _Operation = value; }

            private IOperatable<R> _RightHandOperatable = null;

            public IOperatable<R> RightHandOperatable
            {
                get => _RightHandOperatable;
                // IsComplete is raised only here, and only when Operation and LeftHandOperatable
                // are already set. Assign those two before the right operand, or IsComplete stays
                // false unless set directly; this setter never lowers it again.
                set
                {
                    _RightHandOperatable = value;
                    if (Operation != OperationEnum.UNDEFINED && LeftHandOperatable != null)
                    {
                        IsComplete = true;
                    }
                }
            }

            public bool IsComplete { get; set; }

            public D ToValue()
            {
                return default(D);
            }

            public ObjectTypeEnum GetType
            {
                get
                {
                    ObjectTypeEnum ObjectType = ObjectTypeEnum.NULL;
                    if ( LeftHandOperatable == null && RightHandOperatable == null)
                    {
                        ObjectType = ObjectTypeEnum.NULL;
                    }
                    return ObjectType;
                }
            }
        }

        /// <summary>
        /// ICollection&lt;string&gt; that forwards each member to a private list. Insertion order
        /// and duplicates are kept, and Remove drops only the first match.
        /// </summary>
        protected class StringTokenTier : ICollection<string>
        {
            public IEnumerator<string> GetEnumerator()
            {
                return _StringTieredTokens.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return _StringTieredTokens.GetEnumerator();
            }
            private List<String> _StringTieredTokens = new List<string>();
            private int _TierLevel;

            public void Add(string item)
            {
                _StringTieredTokens.Add(item);
            }

            public void Clear()
            {
                _StringTieredTokens.Clear();
            }

            public bool Contains(string item)
            {
                return _StringTieredTokens.Contains(item);
            }

            public void CopyTo(String[] array, int arrayIndex)
            {
                _StringTieredTokens.CopyTo(array, arrayIndex);
            }

            public int Count => _StringTieredTokens.Count;

            public bool IsReadOnly => false;

            public bool Remove(String item)
            {
                return _StringTieredTokens.Remove(item);
            }
        }

        /// <summary>
        /// Node built by ParseToScope: a left operand, an operation and a right operand. Either
        /// operand may be another Scope, for a bracketed group or an earlier fold. Its type tag is
        /// always UNDEFINED.
        /// </summary>
        protected class Scope : IOperatable
        {
            public IOperatable leftOperand = null;
            public OperationEnum Operation;
            public IOperatable rightOperand = null;
            protected List<Scope> Scopes = new List<Scope>();

            public ObjectTypeEnum GetType => ObjectTypeEnum.UNDEFINED;
        }

        private class BlockScope : Scope
        {
        }

        private class ExpressionScope : Scope
        {
        }

        private class BlockOperator
        {
        }

        private class StartScopeBlockOp : BlockOperator
        {
        }

        private class EndScopeBlockOp : BlockOperator
        {
        }

        private class StartExprBlockOp : BlockOperator
        {
        }

        private class EndExprBlockOp : BlockOperator
        {
        }

        /// <summary>
        /// Cuts the script into tokens and parses them with ParseToScope. Unlike ParseToRawTokens,
        /// it never joins '&lt;&lt;' or '&gt;&gt;'; it leaves two single '&lt;' or '&gt;' tokens,
        /// which ParseToScope recognises as a shift.
        /// </summary>
        public void ParseScript( String script )
        {
            List<String> FirstLevelTokens = new List<String>();
            // True between braces. Either brace kind toggles it, so a '}' can open a block and a
            // '{' can close one.
            bool Block = false;
            // Asks the step after the character checks to emit whatever is pending as a finished
            // token.
            bool Seperate = false;
            StringBuilder SB = new StringBuilder();
            char c;
            for ( int FirstStageChars = 0; FirstStageChars < script.Length; FirstStageChars++ )
            {
                c = script[ FirstStageChars ];
                if ( c == '{' || c == '}' )
                {
                    // Opening a block does not flush the pending text, so for 'a{b c}' the single
                    // token is 'ab c'.
                    if ( !Block )
                    {
                        Block = true;
                    }
                    else
                    {
                        // Closing the block emits the pending text, so the next character starts
                        // a new token.
                        Block = false;
                        // Braces themselves are never stored; the text gathered so far becomes one
                        // token when the block closes.
                        if ( !string.IsNullOrEmpty( SB.ToString() ) )
                            FirstLevelTokens.Add( SB.ToString() );
                        SB.Clear();
                    }
                }
                else
                {
                    // Outside a block, a space only ends the pending token and is never stored.
                    // Repeated spaces add no empty tokens, because of the emptiness checks. Inside
                    // a block, spaces and operators are appended like any other character.
                    if ( c == ' ' && !Block )
                    {
                        Seperate = true;
                    }
                    else if ( !Block )
                    {
                        // An operator ends any pending operand text. It is then appended and
                        // emitted at once by the Seperate step, so each operator character becomes
                        // its own token: '+=' gives '+' and '='.
                        if ( T_Operators.Contains( c ) )
                        {
                            if ( !string.IsNullOrEmpty( SB.ToString( ) ) )
                            {
                                FirstLevelTokens.Add( SB.ToString( ) );
                                SB.Clear( );
                            }
                            Seperate = true;
                            SB.Append( c );
                        }
                        else if ( T_Block.Contains( c ) )
                        {
                            if ( !string.IsNullOrEmpty( SB.ToString() ) )
                            {
                                FirstLevelTokens.Add( SB.ToString() );
                                SB.Clear();
                            }
                            Seperate = true;
                            SB.Append( c );
                        }
                    }

                    if ( Seperate )
                    {
                        if ( !string.IsNullOrEmpty( SB.ToString() ) )
                            FirstLevelTokens.Add( SB.ToString() );
                        SB.Clear();
                        Seperate = false;
                    }
                    else
                    {
                        // Any other character extends the current token, so newlines and tabs do
                        // not split tokens.
                        SB.Append( c );
                    }
                }
            }
            // Flushes the trailing text, such as a final '45', that no separator follows.
            if ( !String.IsNullOrEmpty( SB.ToString() ) )
                FirstLevelTokens.Add( SB.ToString() );

            int EndPoint = 0;

            // Parsing starts at token 0. An unmatched ')' ends it early, and the tokens after it
            // are not read.
            ParseToScope( FirstLevelTokens, 0, out EndPoint );
        }

        /// <summary>
        /// Cuts the script into string tokens the same way ParseScript does, except that a '&lt;'
        /// or '&gt;' followed at once by '&lt;' or '&gt;' becomes one two-character token. For
        /// example, 'a&lt;&lt;2' yields 'a', '&lt;&lt;' and '2'.
        /// </summary>
        public List<String> ParseToRawTokens(String script)
        {
            List<String> RawTokens =new List<String>();
            bool Block = false;
            bool Seperate = false;
            StringBuilder SB = new StringBuilder();
            for ( int FirstStageChars = 0; FirstStageChars < script.Length; FirstStageChars++ )
            {
                char c = script[ FirstStageChars ];
                if ( c == '{' || c == '}' )
                {
                    if ( !Block )
                    {
                        Block = true;
                    }
                    else
                    {
                        Block = false;
                        if ( !string.IsNullOrEmpty( SB.ToString() ) )
                            RawTokens.Add( SB.ToString() );
                        SB.Clear();
                    }
                }
                else
                {
                    if ( c == ' ' && !Block )
                    {
                        Seperate = true;
                    }
                    else if ( !Block )
                    {
                        if ( T_Operators.Contains( c ) )
                        {
                            if ( !string.IsNullOrEmpty( SB.ToString() ) )
                            {
                                RawTokens.Add( SB.ToString() );
                                SB.Clear();
                            }
                            // Looks one character ahead. A second '<' or '>' is appended and the
                            // loop index skips it, so '<<' and '>>' come out whole. A '<' or '>'
                            // that is the last character stays a one-character token.
                            if ( c == '<' || c == '>' )
                            {
                                if ( FirstStageChars + 1 < script.Length )
                                {
                                    char nextc = script[ FirstStageChars + 1 ];
                                    switch ( nextc )
                                    {
                                        case '<':
                                        case '>':
                                            SB.Append( nextc );
                                            FirstStageChars++;
                                            break;
                                        default:
                                            break;
                                    }
                                }

                            }
                            Seperate = true;
                            SB.Append( c );
                        }
                        else if ( T_Block.Contains( c ) )
                        {
                            if ( !string.IsNullOrEmpty( SB.ToString() ) )
                            {
                                RawTokens.Add( SB.ToString() );
                                SB.Clear();
                            }
                            Seperate = true;
                            SB.Append( c );
                        }
                    }

                    if ( Seperate )
                    {
                        if ( !string.IsNullOrEmpty( SB.ToString() ) )
                            RawTokens.Add( SB.ToString() );
                        SB.Clear();
                        Seperate = false;
                    }
                    else
                    {
                        SB.Append( c );
                    }
                }
            }
            if ( !String.IsNullOrEmpty( SB.ToString() ) )
                RawTokens.Add( SB.ToString() );

            return RawTokens;
        }

        /// <summary>
        /// Collects the operation of each '*', '/', '+', '-', '&lt;&lt;' and '&gt;&gt;' token
        /// between start and end (end not included), keyed by token position. '|' and '&amp;' are
        /// not collected.
        /// </summary>
        public void GetOrderOfPrecendence(List<String> tokens, int start, int end)
        {
            Dictionary<int, OperationEnum> operationMap = new Dictionary<int, OperationEnum>();
            for (int i = start; i < end; i++)
            {
                switch( tokens[ i ] )
                {
                    case "*":
                    case "/":
                    case "+":
                    case "-":
                    case "<<":
                    case ">>":
                        operationMap.Add( i, ToOperationEnum( tokens[ i ] ) );
                        break;
                }
            }
        }

        private char[] T_Seperator = new char[] { ' ', '\n', '\r' };
        /// <summary>
        /// Characters that are each split out as their own token. In ParseToRawTokens, '&lt;' and
        /// '&gt;' may pair up.
        /// </summary>
        private static readonly char[] T_Operators = new char[] { '-', '+', '*', '/', '<', '>', '=', '|', '&' };
        /// <summary>
        /// Bracket characters, also split off as single tokens. The parsers use them to open and
        /// close nested groups.
        /// </summary>
        private static readonly char[] T_Block = new char[] { '(', ')' };
        /// <summary>
        /// Ranks the operations: ADD and SUBTRACT 1, MULTIPLY and DIVIDE 2, shifts, OR and AND 3;
        /// UNDEFINED is 0.
        /// </summary>
        protected static readonly Dictionary<OperationEnum, int> OperationWeight = new Dictionary<OperationEnum, int>()
        {
            { OperationEnum.UNDEFINED, 0 },
            { OperationEnum.ADD, 1 },
            { OperationEnum.SUBTRACT, 1 },
            { OperationEnum.MULTIPLY, 2 },
            { OperationEnum.DIVIDE, 2 },
            { OperationEnum.SHIFT_LEFT, 3 },
            { OperationEnum.SHIFT_RIGHT, 3 },
            { OperationEnum.OR, 3 },
            { OperationEnum.AND, 3 }
        };
        /// <summary>
        /// Ranks operand types by width for CastedObjectType. The signed and unsigned types of each
        /// width share a weight, and FLOAT32 ranks highest. Every ObjectTypeEnum value has an
        /// entry, so lookups never miss.
        /// </summary>
        protected static readonly Dictionary<ObjectTypeEnum, int> ObjectTypeWeight = new Dictionary<ObjectTypeEnum, int>()
        {
            { ObjectTypeEnum.UNDEFINED, 0 },
            { ObjectTypeEnum.NULL, 1 },
            { ObjectTypeEnum.OBJECT, 1 },
            { ObjectTypeEnum.INT8, 2 },
            { ObjectTypeEnum.UINT8, 2 },
            { ObjectTypeEnum.INT16, 3 },
            { ObjectTypeEnum.UINT16, 3 },
            { ObjectTypeEnum.INT32, 4 },
            { ObjectTypeEnum.UINT32, 4 },
            { ObjectTypeEnum.FLOAT32, 5 }
        };

        /// <summary>
        /// Tokenizes with ParseToRawTokens and parses from index 0, then prints the type and value
        /// of the root: an OperationTree when an operator joined two operands, the lone operand
        /// itself, or null for an empty script.
        /// </summary>
        public void Execute(String script)
        {
            // Uses the tokenizer that joins shifts, so '<<' reaches the parser as one token.
            List<String> RawTokens = ParseToRawTokens(script);
            int EndIndex = 0;
            // The walk stops at the first unmatched ')', so any tokens after it do not reach the
            // printed tree.
            var root = ParseToFirstWaveTreeNode(RawTokens, 0, out EndIndex);

            if (root is OperationTree)
            {
                System.Console.WriteLine("Full Operation Tree");
                // For '(2+3) * 45' this prints type INT16 and value '2ADD3MULTIPLY45'.
                System.Console.WriteLine("Type: " + root.GetType + " Value: " + root.ObjectValue);
            }
            else if ( root is OperationTreeNode )
            {
                System.Console.WriteLine("Tree Node Only");
                System.Console.WriteLine("Type: " + root.GetType + " Value: " + root.ObjectValue);
            }
            else
            {
                // A null root, from an empty script, matches neither check and lands here.
                System.Console.WriteLine("Unknown");
            }
        }

        /// <summary>
        /// Runs the same token walk as ParseToFirstWaveTreeNode and recurses into it for bracketed
        /// groups. Through EndIndex it reports where it stopped: at the first unmatched ')' or at
        /// the token count.
        /// </summary>
        protected void ParseToTokenTier(List<String> RawTokens, int StartIndex, out int EndIndex)
        {
            OperationTree expr = new OperationTree();
            ParseStateEnum ParseState = ParseStateEnum.OPERAND_LEFT;

            bool Composit = false;

            IOperationTree operandLeft = null;
            IOperationTree operandRight = null;
            OperationEnum operatorVal = OperationEnum.ADD;

            int i = StartIndex;

            for ( i = StartIndex; i < RawTokens.Count; i++ )
            {
                var token = RawTokens[ i ];

                Regex varrgx = new Regex( @"[a-zA-Z]" );
                Regex numrgx = new Regex( @"[0-9]" );

                if ( varrgx.IsMatch( token ) )
                {
                    System.Console.WriteLine( "Variable name here" );
                    if ( ParseState == ParseStateEnum.OPERAND_LEFT )
                    {
                        operandLeft = new OperationTreeNode ( ObjectTypeEnum.OBJECT, token );
                        ParseState = ParseStateEnum.OPERATION;
                    }
                    else if ( ParseState == ParseStateEnum.OPERAND_RIGHT )
                    {
                        operandRight = new OperationTreeNode ( ObjectTypeEnum.OBJECT, token );
                        ParseState = ParseStateEnum.OPERATION;
                    }
                    else
                    {
                        throw new InvalidScriptFormatException( "Invalid operation sequence" );
                    }
                }
                else if ( numrgx.IsMatch( token ) )
                {
                    System.Console.WriteLine( "Numeric value" );
                    if ( ParseState == ParseStateEnum.OPERAND_LEFT )
                    {
                        Variable<short> tempvar = new Variable<short>( token );
                        System.Console.WriteLine(tempvar.Value);
                        operandLeft = new OperationTreeNode ( ObjectTypeEnum.INT16, token );
                        ParseState = ParseStateEnum.OPERATION;
                    }
                    else if ( ParseState == ParseStateEnum.OPERAND_RIGHT )
                    {
                        operandRight = new OperationTreeNode ( ObjectTypeEnum.INT16, token );
                        Variable<short> tempvar = new Variable<short>( token );
                        System.Console.WriteLine( tempvar.Value );
                        ParseState = ParseStateEnum.OPERATION;
                    }
                    else
                    {
                        throw new InvalidScriptFormatException( "Invalid operation sequence" );
                    }

                }
                else if ( token == "+" || token == "-" || token == "*" || token == "/" || token == "|" || token == "&" || token == "<<" || token == ">>" )
                {
                    // An operator is accepted only straight after an operand or a group. From the
                    // second operator on, the operands read so far are first folded into a
                    // subtree, which becomes the new left operand.
                    if ( ParseState == ParseStateEnum.OPERATION )
                    {
                        if (Composit) // If we are composing expressions
                        {
                            expr = new OperationTree();
                            expr.LeftHandSide = operandLeft;
                            expr.RightHandSide = operandRight;
                            expr.Operation = operatorVal;
                            operandLeft = expr;
                            operandRight = null;
                        }
                        ParseState = ParseStateEnum.OPERAND_RIGHT;
                        operatorVal = ToOperationEnum( token );
                        Composit = true;
                    }
                    else
                    {
                        throw new InvalidScriptFormatException( "Invalid operation sequence" );
                    }
                }
                else if ( token == "(" )
                {
                    if ( ParseState != ParseStateEnum.OPERATION )
                    {
                        int NewEndPoint = 0;
                        System.Console.WriteLine( "Start of Scope @: " + ( i + 1 ) );
                        var newscope = ParseToFirstWaveTreeNode( RawTokens, i + 1, out NewEndPoint );
                        if ( ParseState == ParseStateEnum.OPERAND_RIGHT )
                            operandRight = newscope;
                        else
                            operandLeft = newscope;
                        i = NewEndPoint;
                        ParseState = ParseStateEnum.OPERATION;
                    }
                    else
                        throw new InvalidScriptFormatException( "Invalid operation sequence" );
                }
                else if ( token == ")" )
                {
                    System.Console.WriteLine( "End of Scope @: " + i );
                    break;
                }
                System.Console.WriteLine( token );
            }
            // Index of the ')' that ended this level, or the token count when none did.
            EndIndex = i;

            expr = new OperationTree();
            expr.LeftHandSide = operandLeft;
            expr.Operation = operatorVal;
            expr.RightHandSide = operandRight;
        }

        /// <summary>
        /// Parses tokens from StartIndex into a tree and stops at the first ')' of its own level or
        /// at the end of the list. A name becomes an OBJECT leaf and a number an INT16 leaf holding
        /// the token text; each '(' recurses, so the group becomes one operand. Returns the tree,
        /// the lone operand when no operator was completed, or null when nothing was read.
        /// </summary>
        protected IOperationTree ParseToFirstWaveTreeNode( List<String> RawTokens, int StartIndex, out int EndIndex )
        {
            OperationTree expr = new OperationTree();
            ParseStateEnum ParseState = ParseStateEnum.OPERAND_LEFT;

            bool Composit = false;

            IOperationTree operandLeft = null;
            IOperationTree operandRight = null;
            // The initial ADD is only a placeholder. A right operand, and with it a tree, exists
            // only after an operator has replaced it.
            OperationEnum operatorVal = OperationEnum.ADD;

            int i = StartIndex;

            for ( i = StartIndex; i < RawTokens.Count; i++ )
            {
                var token = RawTokens[ i ];

                // A token counts as a name if it contains any letter and as a number if it
                // contains any digit. Names are tested first, so '2a' is a name.
                Regex varrgx = new Regex( @"[a-zA-Z]" );
                Regex numrgx = new Regex( @"[0-9]" );

                if ( varrgx.IsMatch( token ) )
                {
                    System.Console.WriteLine( "Variable name here" );
                    if ( ParseState == ParseStateEnum.OPERAND_LEFT )
                    {
                        operandLeft = new OperationTreeNode ( ObjectTypeEnum.OBJECT, token );
                        ParseState = ParseStateEnum.OPERATION;
                    }
                    else if ( ParseState == ParseStateEnum.OPERAND_RIGHT )
                    {
                        operandRight = new OperationTreeNode ( ObjectTypeEnum.OBJECT, token );
                        ParseState = ParseStateEnum.OPERATION;
                    }
                    else
                    {
                        // A name straight after an operand, as in 'a b', throws.
                        throw new InvalidScriptFormatException( "Invalid operation sequence" );
                    }
                }
                else if ( numrgx.IsMatch( token ) )
                {
                    System.Console.WriteLine( "Numeric value" );
                    if ( ParseState == ParseStateEnum.OPERAND_LEFT )
                    {
                        // Parses the digits as Int16 only to echo the value. The leaf keeps the
                        // raw text, so '99999' prints 0 but stays '99999' in the tree.
                        Variable<short> tempvar = new Variable<short>( token );
                        System.Console.WriteLine( tempvar.Value );
                        operandLeft = new OperationTreeNode ( ObjectTypeEnum.INT16, token );
                        ParseState = ParseStateEnum.OPERATION;
                    }
                    else if ( ParseState == ParseStateEnum.OPERAND_RIGHT )
                    {
                        operandRight = new OperationTreeNode ( ObjectTypeEnum.INT16, token );
                        Variable<short> tempvar = new Variable<short>( token );
                        System.Console.WriteLine( tempvar.Value );
                        ParseState = ParseStateEnum.OPERATION;
                    }
                    else
                    {
                        // Two numbers in a row, as in '2 3', throw.
                        throw new InvalidScriptFormatException( "Invalid operation sequence" );
                    }

                }
                else if ( token == "+" || token == "-" || token == "*" || token == "/" || token == "|" || token == "&" || token == "<<" || token == ">>" )
                {
                    // An operator must follow an operand or a group. A leading operator, as in
                    // '+2', or two in a row, as in '2++3', throws.
                    if ( ParseState == ParseStateEnum.OPERATION )
                    {
                        // The pair read so far becomes a subtree and the new left operand, so
                        // '1+2*3' becomes (1 ADD 2) MULTIPLY 3.
                        if ( Composit ) // If we are composing expressions
                        {
                            expr = new OperationTree();
                            expr.LeftHandSide = operandLeft;
                            expr.RightHandSide = operandRight;
                            expr.Operation = operatorVal;
                            operandLeft = expr;
                            operandRight = null;
                        }
                        ParseState = ParseStateEnum.OPERAND_RIGHT;
                        operatorVal = ToOperationEnum( token );
                        Composit = true;
                    }
                    else
                    {
                        throw new InvalidScriptFormatException( "Invalid operation sequence" );
                    }
                }
                else if ( token == "(" )
                {
                    // '(' is accepted only where an operand is expected; after an operand, as in
                    // '2(3)', it throws.
                    if ( ParseState != ParseStateEnum.OPERATION )
                    {
                        int NewEndPoint = 0;
                        System.Console.WriteLine( "Start of Scope @: " + ( i + 1 ) );
                        // The nested call starts just after the '('. It returns the index of the
                        // matching ')', or the token count if the group never closes.
                        var newscope = ParseToFirstWaveTreeNode( RawTokens, i + 1, out NewEndPoint );
                        // A parenthesised group after an operator is the right operand, else
                        // the left.
                        if ( ParseState == ParseStateEnum.OPERAND_RIGHT )
                            operandRight = newscope;
                        else
                            operandLeft = newscope;
                        // Resuming at that ')' lets the loop increment step past it, so this level
                        // does not see the closing bracket again.
                        i = NewEndPoint;
                        ParseState = ParseStateEnum.OPERATION;
                    }
                    else
                        throw new InvalidScriptFormatException( "Invalid operation sequence" );
                }
                else if ( token == ")" )
                {
                    System.Console.WriteLine( "End of Scope @: " + i );
                    break;
                }
                System.Console.WriteLine( token );
            }
            // Operators are folded left to right as they come. With no right operand the left
            // operand is handed back alone, or null for an empty script.
            EndIndex = i;

            // For '2+' this returns the leaf 2, and for '1+2+' the subtree 1 ADD 2.
            if ( operandRight == null )
                return operandLeft;

            expr = new OperationTree();
            expr.LeftHandSide = operandLeft;
            expr.Operation = operatorVal;
            expr.RightHandSide = operandRight;

            return expr;
        }

        /// <summary>
        /// Same walk as ParseToFirstWaveTreeNode, but it builds Scope nodes with Variable operands
        /// and always returns a Scope. For a single operand, that Scope's right side is null and
        /// its operation is ADD. ParseScript feeds it tokens that keep shifts as two single
        /// characters.
        /// </summary>
        protected Scope ParseToScope(List<String> RawTokens, int StartIndex, out int EndIndex)
        {
            Scope root = new Scope();
            ParseStateEnum ParseState = ParseStateEnum.OPERAND_LEFT;

            bool Composit = false;

            IOperatable operandLeft = null;
            IOperatable operandRight = null;
            OperationEnum operatorVal = OperationEnum.ADD;

            int i = StartIndex;

            for (i = StartIndex; i < RawTokens.Count; i++)
            {
                var token = RawTokens[i];

                Regex varrgx = new Regex(@"[a-zA-Z]");
                Regex numrgx = new Regex(@"[0-9]");

                if (varrgx.IsMatch(token) )
                {
                    System.Console.WriteLine("Variable name here");
                    if (ParseState == ParseStateEnum.OPERAND_LEFT)
                    {
                        // A name becomes an Int16 variable left at 0; the token text is not kept.
                        operandLeft = new Variable<Int16>();
                        ParseState = ParseStateEnum.OPERATION;
                    }
                    else if (ParseState == ParseStateEnum.OPERAND_RIGHT)
                    {
                        operandRight = new Variable<Int16>();
                        ParseState = ParseStateEnum.OPERATION;
                    }
                    else
                    {
                        throw new InvalidScriptFormatException("Invalid operation sequence");
                    }
                }
                else if (numrgx.IsMatch(token))
                {
                    System.Console.WriteLine("Numeric value");
                    if (ParseState == ParseStateEnum.OPERAND_LEFT)
                    {
                        // A number becomes a Variable<short> parsed from the token. Text outside
                        // the Int16 range gives 0, as in VarInt16.
                        Variable<short> tempvar = new Variable<short>(token);
                        System.Console.WriteLine(tempvar.Value);
                        operandLeft = new Variable<short>(token);
                        ParseState = ParseStateEnum.OPERATION;
                    }
                    else if (ParseState == ParseStateEnum.OPERAND_RIGHT)
                    {
                        operandRight = new Variable<short>(token);
                        Variable<short> tempvar = new Variable<short>(token);
                        System.Console.WriteLine(tempvar.Value);
                        ParseState = ParseStateEnum.OPERATION;
                    }
                    else
                    {
                        throw new InvalidScriptFormatException("Invalid operation sequence");
                    }

                }
                else if (token == "+" || token == "-" || token == "*" || token == "/" || token == "|" || token == "&")
                {
                    if (ParseState == ParseStateEnum.OPERATION)
                    {
                        if (Composit) // If we are composing expressions
                        {
                            // Folds the pair read so far into a new Scope, which becomes the left
                            // operand, just as ParseToFirstWaveTreeNode folds trees.
                            root = new Scope();
                            root.leftOperand = operandLeft;
                            root.rightOperand = operandRight;
                            root.Operation = operatorVal;
                            operandLeft = root;
                            operandRight = null;
                        }
                        ParseState = ParseStateEnum.OPERAND_RIGHT;
                        operatorVal = ToOperationEnum(token);
                        Composit = true;
                    }
                    else
                    {
                        throw new InvalidScriptFormatException("Invalid operation sequence");
                    }
                }
                else if (token == "<" || token == ">")
                {
                    // A shift is two equal tokens, '<' '<' or '>' '>'. Both are consumed, and the
                    // next operand becomes the right side. A '<' or '>' as the last token throws.
                    if ( ( i + 1 ) < RawTokens.Count)
                    {
                        if (RawTokens[i + 1] == token)
                        {
                            i++;

                            String shiftOperator = (token == "<") ? "<<" : ">>";

                            ParseState = ParseStateEnum.OPERAND_RIGHT;
                            operatorVal = ToOperationEnum(shiftOperator);
                        }
                    }
                    else
                    {
                        throw new InvalidScriptFormatException("Invalid operation sequence");
                    }
                }
                else if (token == "(")
                {
                    if (ParseState != ParseStateEnum.OPERATION)
                    {
                        int NewEndPoint = 0;
                        System.Console.WriteLine("Start of Scope @: " + (i + 1));
                        // A bracketed group becomes a nested Scope operand. The loop then resumes
                        // at the returned ')' index, as in ParseToFirstWaveTreeNode.
                        var newscope = ParseToScope(RawTokens, i + 1, out NewEndPoint);
                        if (ParseState == ParseStateEnum.OPERAND_RIGHT)
                            operandRight = newscope;
                        else
                            operandLeft = newscope;
                        i = NewEndPoint;
                        ParseState = ParseStateEnum.OPERATION;
                    }
                    else
                        throw new InvalidScriptFormatException("Invalid operation sequence");
                }
                else if (token == ")")
                {
                    System.Console.WriteLine("End of Scope @: " + i);
                    break;
                }
                System.Console.WriteLine(token);
            }
            // Index of the ')' that ended this level, or the token count.
            EndIndex = i;

            // A fresh Scope wraps the final left operand, operation and right operand. Any Scope
            // folded at the last operator is now its left operand.
            root = new Scope();
            root.leftOperand = operandLeft;
            root.rightOperand = operandRight;
            root.Operation = operatorVal;

            return root;
        }

        /// <summary>
        /// Maps an operator symbol to its OperationEnum. Any other text, such as '=' or a lone
        /// '&lt;', gives ADD.
        /// </summary>
        private OperationEnum ToOperationEnum(String val)
        {
            OperationEnum theOpVal = OperationEnum.ADD;
            switch (val)
            {
                case "+":
                    theOpVal = OperationEnum.ADD;
                    break;
                case "-":
                    theOpVal = OperationEnum.SUBTRACT;
                    break;
                case "*":
                    theOpVal = OperationEnum.MULTIPLY;
                    break;
                case "/":
                    theOpVal = OperationEnum.DIVIDE;
                    break;
                case "|":
                    theOpVal = OperationEnum.OR;
                    break;
                case "&":
                    theOpVal = OperationEnum.AND;
                    break;
                case "<<":
                    theOpVal = OperationEnum.SHIFT_LEFT;
                    break;
                case ">>":
                    theOpVal = OperationEnum.SHIFT_RIGHT;
                    break;
            }
            return theOpVal;
        }

        protected interface IOperation
        {
            Object ToOperation( );
        }

        /// <summary>
        /// Shared contract for every operand and node: a type tag read through a property named
        /// GetType.
        /// </summary>
        protected interface IOperatable
        {
            ObjectTypeEnum GetType { get; }
        }

        /// <summary>
        /// Adds a typed value; Variable&lt;T&gt; returns its stored value.
        /// </summary>
        protected interface IOperatable<T> : IOperatable
        {
            T ToValue();            
        }

        /// <summary>
        /// Tree contract used by ParseToFirstWaveTreeNode. ObjectValue is the text form: settable
        /// on leaves, but throwing on OperationTree.
        /// </summary>
        protected interface IOperationTree : IOperatable
        {
            String ObjectValue { get; set; }
        }
    }
}
