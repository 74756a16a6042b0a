/*
 * Tests Debuger's static state from one class. Each test gets a new instance whose constructor
 * opens all 31 non-sign mask bits and marks the game as playing, undoing changes left by earlier
 * tests. Listen records every message that reaches the registered handler as "type:message". The
 * tests then check filtering by layer, colour formatting, which entries go to the dated log file
 * and what ClearAll deletes.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Debuger的状态是静态的，测试都放在这一个类里，依次运行
/// </summary>
public class DebugerTests
{
    /// <summary>
    /// 日志文件名 yyyy_MM_dd HH_mm_ss.txt
    /// </summary>
    private const string LogFileName = @"/\d{4}_\d\d_\d\d \d\d_\d\d_\d\d\.txt$";

    /// <summary>
    /// Collects "type:message" strings in arrival order for the current test only.
    /// </summary>
    private readonly List<string> received = new List<string>();

    public DebugerTests()
    {
        Debuger.debugerMask = int.MaxValue;
        Application.isPlaying = true;
    }

    /// <summary>
    /// 像游戏一样注册监听，收集到达的类型和内容
    /// </summary>
    private void Listen()
    {
        // The stub keeps one handler, so this replaces the handler registered by any earlier test.
        Application.RegisterLogCallbackThreaded((condition, stackTrace, type) => received.Add(type + ":" + condition));
    }

    [Fact]
    public void 屏蔽的层级什么也收不到_打开的层级按类型到达()
    {
        Listen();
        Object context = new Object();
        Color color = new Color(1f, 1f, 1f, 1f);
        // Closing bit 3 leaves layer 2 open. The loop sends eight calls per layer, so only layer
        // 2's eight arrive, and their types follow call order.
        Debuger.debugerMask &= ~(1 << 3);
        for (int layer = 2; layer <= 3; layer++)
        {
            Debuger.Log("a", layer);
            Debuger.Log("b", color, layer);
            Debuger.Log("c", context, layer);
            Debuger.Log("d", context, color, layer);
            Debuger.LogWarning("e", layer);
            Debuger.LogWarning("f", context, layer);
            Debuger.LogError("g", layer);
            Debuger.LogError("h", context, layer);
        }
        Assert.Equal(new[] { "Log", "Log", "Log", "Log", "Warning", "Warning", "Error", "Error" },
            received.ConvertAll(_item => _item.Split(':')[0]));
    }

    [Fact]
    public void 颜色分量夹在0到1之间_带跳转的保留自己的空格()
    {
        Listen();
        // Red 1 gives ff, green 0 gives 00, blue 0.5 gives 7f and alpha 2 is clamped to ff.
        Debuger.Log("hi", new Color(1f, 0f, 0.5f, 2f));
        // Red -1 is clamped to 00, and with a context the padding spaces sit inside the colour tag
        // instead of outside it.
        Debuger.Log("hi", new Object(), new Color(-1f, 1f, 0f, 0f));
        Assert.Equal(new[] { "Log:  <color=#ff007fff>hi</color>  ", "Log:<color=#00ff0000> hi </color>" }, received);
    }

    [Fact]
    public void 错误写入带日期的日志文件_关闭或释放后不再写入()
    {
        string dir = Directory.CreateTempSubdirectory("debuger").FullName;
        Debuger.InitLogText(dir);
        // While not playing, OpenWrite must not create the log folder.
        Application.isPlaying = false;
        Debuger.OpenWrite(true);
        Assert.False(Directory.Exists(dir + "/log"));

        Application.isPlaying = true;
        Debuger.OpenWrite(true);
        Debuger.Log("普通");
        Debuger.LogWarning("警告");
        Debuger.LogError("出错1");
        Debuger.OpenWrite(false);
        Debuger.LogError("关闭后");
        Debuger.OpenWrite(true);
        Debuger.LogError("出错2");
        Debuger.DisposeLog();
        Debuger.LogError("释放后");

        string file = Assert.Single(Directory.GetFiles(dir + "/log"));
        Assert.Matches(LogFileName, file);
        // Each entry has a timestamp line, "Error:" with the text, a blank line, a stack starting
        // at Debuger.LogError and a line of 39 dashes. Only the two errors written while open
        // match, because Log, Warning, closed and disposed output are absent.
        string entry = @"\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\nError:出错N\n\n +at Debuger\.LogError[\s\S]+?\n-{39}\n";
        Assert.Matches("^" + entry.Replace("N", "1") + entry.Replace("N", "2") + "$", File.ReadAllText(file));
    }

    [Fact]
    public void ClearAll只删除旧的日志文件()
    {
        string dir = Directory.CreateTempSubdirectory("debuger").FullName;
        File.WriteAllText(dir + "/save.dat", "");
        Debuger.InitLogText(dir);
        //还没有log目录时什么也不做
        Debuger.ClearAll();
        Directory.CreateDirectory(dir + "/log");
        File.WriteAllText(dir + "/log/old.txt", "");
        Debuger.OpenWrite(true);
        Debuger.ClearAll();
        Debuger.DisposeLog();

        Assert.True(File.Exists(dir + "/save.dat"));
        // old.txt is gone, but the dated file opened by OpenWrite remains, as does save.dat
        // outside the log folder.
        Assert.Matches(LogFileName, Assert.Single(Directory.GetFiles(dir + "/log")));
    }
}
