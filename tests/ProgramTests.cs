using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class ProgramTests
{
    const string Log = "Loading player data from {game}/data.unity3d";

    static string Run(string log, string data)
    {
        string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string game = Path.Combine(root, "Game/StarRail_Data");
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "Roaming"));
        Write(Path.Combine(root, "LocalLow/miHoYo/崩坏：星穹铁道/Player.log"), log?.Replace("{game}", game));
        Write(Path.Combine(game, "webCaches/Cache/Cache_Data/data_2"), data);
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader(""));
        Type.GetType("Program, Program", true).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
        return output.ToString();
    }

    static void Write(string path, string text)
    {
        if (text != null)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }
    }

    [Fact]
    public void PrintsAndCopiesLastUrl()
    {
        string last = "https://api-takumi.mihoyo.com/b?end_id=0";
        string output = Run(Log, "x https://api-takumi.mihoyo.com/a?end_id=0 y " + last + " z");
        Assert.Equal("找到的最后一个URL: " + last + "\n路径已复制到剪切板。\n", output);
        Assert.Equal(last, Clipboard.GetText());
    }

    [Theory]
    [InlineData(null, null, "指定的日志文件不存在。\n未找到指定的路径.")]
    [InlineData("no install line", null, "未找到指定的路径.")]
    [InlineData(Log, null, "指定的数据文件不存在。\n未找到符合条件的URL.")]
    [InlineData(Log, "https://api-takumi.mihoyo.com/a?end_id=1", "未找到符合条件的URL.")]
    public void ReportsMissingFileOrMatch(string log, string data, string expected)
    {
        Assert.Equal(expected + "\n", Run(log, data));
    }
}
