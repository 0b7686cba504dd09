using System;
using Xunit;
using static App;

namespace DecompileInput
{
    // Known input of the decompiler: methods of this test assembly, built in Debug as the tests are.
    public class Sample
    {
        internal static int Total;

        // A loop, a condition with an else and a call.
        public static int SumPositive(int[] values)
        {
            int sum = 0;
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] > 0)
                    sum += values[i];
                else
                    Record(values[i]);
            }
            return sum;
        }

        static void Record(int value)
        {
            Total = Total + value;
        }

        // Conditions joined with and / or, and a value chosen by a condition.
        public static int Choose(int a, int b)
        {
            if (a > 0 && b > 0)
                return 1;
            if (a < 0 || b < 0)
                return 2;
            return a > b ? a : b;
        }

        public static int Pick(int k)
        {
            switch (k)
            {
                case 0:
                    return 10;
                case 1:
                case 2:
                    return 20;
                case 3:
                    return 30;
                case 4:
                    return 40;
                default:
                    return -1;
            }
        }

        public static int Parse(string text)
        {
            try
            {
                return int.Parse(text);
            }
            catch (FormatException e)
            {
                Console.WriteLine(e.Message);
                return -1;
            }
        }

        // A call of a generic method: its instantiation (a MethodSpec token) is not decompiled.
        public static int Count()
        {
            return Array.Empty<int>().Length;
        }

        // Types named by a type specification: a generic instance and an array of two dimensions.
        public static Type[] Specs()
        {
            return new Type[] { typeof(System.Collections.Generic.List<int>), typeof(int[,]) };
        }

        // Constants that print in exponent form.
        public static double Tiny()
        {
            return 1e-10;
        }

        public static float Huge()
        {
            return 1e20f;
        }
    }
}

[Collection("App")]
public class DecompileTests
{
    /// <summary>
    /// Loads the test assembly as File › Load does, selects a method of Sample, runs a method view
    /// command on it and returns the text of the tab it opened, which is closed again.
    /// </summary>
    static string View(CommandBase command, string method)
    {
        App.Start();
        Assert.True(TreeLoader.Open(typeof(DecompileInput.Sample).Assembly.Location));
        TreeItem type = Child(Child(AppGlobals.SelectedItem, "DecompileInput"), "Sample");
        AppGlobals.SetActiveView(Child(type, method));
        command.Invoke();
        Assert.Equal(method, CommandHub.Tabs.SelectedTitle());
        return TabText();
    }

    /// <summary>
    /// Asserts that the parts occur in the text in this order.
    /// </summary>
    static void InOrder(string text, params object[] parts)
    {
        int at = 0;
        foreach (object part in parts)
        {
            int found = text.IndexOf(part.ToString(), at, StringComparison.Ordinal);
            Assert.True(found >= 0, part + " after " + at + " in\n" + text);
            at = found + part.ToString().Length;
        }
    }

    [Fact]
    public void MethodViewShowsTheLoopTheConditionAndTheCallInTheirOrder()
    {
        string text = View(CommandBase.DecompileMethod, "SumPositive");
        object open = SyntaxTokens.ParenOpen;
        InOrder(text,
            Join(Keywords.While, open), "values", KnownNames.ProductName, SyntaxTokens.BlockOpen,
            Join(Keywords.If, open), SyntaxTokens.GreaterOperatorPadded, "0",
            SyntaxTokens.AddAssignOperatorPadded, "values",
            Keywords.Else,
            Join("Sample", SyntaxTokens.SyntaxToken13, "Record", open, "values", SyntaxTokens.BracketOpen),
            Join(Keywords.Return, KnownNames.NoneValue));
        Assert.DoesNotContain(Keywords.Goto.ToString(), text);
    }

    [Fact]
    public void RawMethodViewKeepsTheJumpsAndTheDecompiledViewIsBackAfterIt()
    {
        string raw = View(CommandBase.DecompileMethodRaw, "SumPositive");
        InOrder(raw, Keywords.Goto, KnownNames.ToolName, Join(Keywords.If, SyntaxTokens.ParenOpen), Keywords.ConditionalGoto);
        Assert.DoesNotContain(Join(Keywords.While, SyntaxTokens.ParenOpen), raw);
        Assert.Contains(Join(Keywords.While, SyntaxTokens.ParenOpen), View(CommandBase.DecompileMethod, "SumPositive"));
    }

    [Fact]
    public void ConditionsJoinedWithAndOrAndValuesChosenByAConditionAreRebuilt()
    {
        string text = View(CommandBase.DecompileMethod, "Choose");
        InOrder(text,
            Join(Keywords.If, SyntaxTokens.ParenOpen), "a", SyntaxTokens.GreaterOperatorPadded, SyntaxTokens.LogicalAndOperatorPadded, "b", SyntaxTokens.GreaterOperatorPadded,
            Join(Keywords.Return, KnownNames.NoneValue, "1"),
            Keywords.If, "a", SyntaxTokens.LessOperatorPadded, SyntaxTokens.LogicalOrOperatorPadded, "b", SyntaxTokens.LessOperatorPadded,
            Join(Keywords.Return, KnownNames.NoneValue, "2"),
            Keywords.Return, SyntaxTokens.ConditionalOperatorPadded, SyntaxTokens.SyntaxToken18);
        Assert.DoesNotContain(Keywords.Goto.ToString(), text);
    }

    [Fact]
    public void SwitchAndTryCatchAreRebuilt()
    {
        string pick = View(CommandBase.DecompileMethod, "Pick");
        InOrder(pick, Keywords.Switch, Join(Keywords.Case, KnownNames.NoneValue, "0"), Join(Keywords.Return, KnownNames.NoneValue, "10"),
            Join(Keywords.Case, KnownNames.NoneValue, "1"), Join(Keywords.Case, KnownNames.NoneValue, "2"), Join(Keywords.Return, KnownNames.NoneValue, "20"),
            Join(Keywords.Case, KnownNames.NoneValue, "4"), Keywords.Default, "-1");
        string parse = View(CommandBase.DecompileMethod, "Parse");
        InOrder(parse, Keywords.Try, "Int32", "Parse", Keywords.Scope, "FormatException", "e", SyntaxTokens.ParenClose, "Console", Join("e", SyntaxTokens.SyntaxToken13));
        Assert.DoesNotContain(Keywords.Goto.ToString(), pick + parse);
    }

    [Fact]
    public void AMethodTheEngineCannotRebuildShowsItsInstructions()
    {
        string text = View(CommandBase.DecompileMethod, "Count");
        // The listing names each instruction: ldlen (Owner 141) follows the call.
        InOrder(text, BranchBase.FormatLabel((Owner)41), BranchBase.FormatLabel((Owner)141), BranchBase.FormatLabel((Owner)43));
        Assert.DoesNotContain(Keywords.Return.ToString(), text);
    }

    [Fact]
    public void TypesNamedByATypeSpecificationAreWrittenFromIt()
    {
        // The generic instance is not parsed and writes no name; the array is written as it is.
        string text = View(CommandBase.DecompileMethod, "Specs");
        InOrder(text, "GetTypeFromHandle", "GetTypeFromHandle", Join(Keywords.Int, SyntaxTokens.BracketOpen, SyntaxTokens.ListSeparator, SyntaxTokens.BracketClose));
    }

    [Fact]
    public void AMethodOfMoreThan65535StatementsHasEachStatementInItsPlace()
    {
        // The statements of one method, as the builder leaves them, are given their places before
        // the passes run.
        CacheRegistry.Reset();
        for (int i = 0; i <= 65536; i++)
            CacheRegistry.Pending.Add(new ListNode());
        System.Threading.Thread worker = new System.Threading.Thread(IndexAssigner.AssignIndices);
        worker.IsBackground = true;
        worker.Start();
        Assert.True(worker.Join(TimeSpan.FromSeconds(30)));
        Assert.Same(CacheRegistry.Pending[65536], CacheRegistry.Items[65536]);
        CacheRegistry.Reset();
    }

    [Fact]
    public void ConstantsInExponentFormKeepThatForm()
    {
        // The decompiled view writes the double, the IL listing (Alt+F6) the float as it is loaded.
        Assert.Contains(Join(Keywords.Return, KnownNames.NoneValue, "1E-10", SyntaxTokens.StatementEnd), View(CommandBase.DecompileMethod, "Tiny"));
        Assert.Matches(@" 1E\+20\r?\n", View(CommandBase.MethodIlListing, "Huge"));
    }
}
