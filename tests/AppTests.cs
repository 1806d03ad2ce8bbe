/*
 * Runs the sample program through CmdLineApp.Enter with the console swapped for string readers and
 * writers, then checks the exit code, standard output and standard error together. The last tests
 * check CharBufferReader.Expand directly.
 */
using System;
using System.IO;
using LR.App;
using LR.IO;
using Shell.NET.Translate;
using Xunit;

// The sample in src/NamespaceDoc.cs, as written; the tests run through it.
class MyTranslate: App {
    string MyCmd() { return CmdName; }
    [STAThread]
    static void Main(string[] args) {
        CmdLineApp cmd = new MyTranslate();
        Environment.Exit(cmd.Enter(args));
    }
}

public class AppTests {
    /// <summary>Runs the sample with the console redirected: exit code, output, error.</summary>
    static (int, string, string) Run(TextReader input, params string[] args) {
        TextWriter output = new StringWriter(), error = new StringWriter();
        // Enter reads and writes through Console.In and Console.Out, so the console must be
        // redirected before it runs. Its finally block flushes the output, so the writer holds all
        // of it afterwards.
        Console.SetIn(input);
        Console.SetOut(output);
        Console.SetError(error);
        int rc = new MyTranslate().Enter(args);
        return(rc, output.ToString(), error.ToString());
    }

    [Theory]
    [InlineData("Hello, World", "HELLO, WORLD", "a-z", "A-Z")]
    [InlineData("abcd", "xyyy", "abcd", "xy")]
    [InlineData("education", "dctn", "-d", "aeiou", "x")]
    [InlineData("ab C\n", "ab___", "-c", "a-z", "_")]
    [InlineData("aB c\n", "ac", "-cd", "a-z", "x")]
    [InlineData("aa   b", "aa b", "-s", " ", " ")]
    [InlineData("aba", "a", "-d", "-s", "b", "a")]
    [InlineData("a\nb\n", "a b ", @"\n", " ")]
    [InlineData("aB c", "ac", "--complement", "--delete", "a-z", "x")]
    [InlineData("a-b", "b", "-d", "--", "-a", "x")]
    [InlineData("a-b", "axb", "-", "x")]
    public void CopiesInputWithOptions(string input, string expected, params string[] args) {
        Assert.Equal((0, expected, ""), Run(new StringReader(input), args));
    }

    [Theory]
    [InlineData("a")]
    [InlineData("-x", "a", "b")]
    [InlineData("--bogus", "a", "b")]
    public void MistakesPrintUsage(params string[] args) {
        var (rc, output, error) = Run(new StringReader("abc"), args);
        Assert.Equal((2, ""), (rc, output));
        Assert.Contains("usage: Translate [options] string1 string2", error);
        Assert.Contains("-s  squeeze repeated characters of string2.", error);
        // Only the three-argument cases give an option that was never added, so only they expect
        // the unknown-option line.
        Assert.Equal(args.Length == 3, error.Contains("unknown option " + args[0]));
    }

    class FailingReader: TextReader {
        public override int Read() { throw new IOException("disk gone"); }
    }

    [Fact]
    public void ReadErrorIsFatal() {
        var (rc, output, error) = Run(new FailingReader(), "a", "b");
        Assert.Equal(1, rc);
        // Enter appends ": " and the cause's message after the FatalError message, which gives the
        // "disk gone" ending.
        Assert.EndsWith(": Error occured in translate(): disk gone" + Environment.NewLine, error);
    }

    [Theory]
    [InlineData("a-e", "abcde")]
    [InlineData("-a-", "-a-")]
    [InlineData(@"\n\t\r\\\q", "\n\t\r\\q")]
    [InlineData(@"a\-c", "a-c")]
    [InlineData(@"\a-\c", "abc")]
    public void ExpandRules(string set, string expected) {
        Assert.Equal(expected, CharBufferReader.Expand(set));
    }
}
