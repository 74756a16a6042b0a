/*
 * Runs a Debuger demo: it takes a log directory from the command line, clears old logs, turns on
 * file writing, masks layer 2 and sends one message of each kind. It disposes the log when done.
 */
using UnityEngine;

/// <summary>
/// 示例　游戏里这样使用Debuger
/// 用法: dotnet run --project example -- 日志目录
/// </summary>
public static class Program
{
    public static void Main(string[] _args)
    {
        // Without an argument there is no directory for InitLogText, so the program prints the
        // usage line and stops before touching Debuger.
        if (_args.Length == 0)
        {
            System.Console.WriteLine("用法: dotnet run --project example -- 日志目录");
            return;
        }
        Debuger.InitLogText(_args[0]);
        Debuger.ClearAll();
        Debuger.OpenWrite(true);

        //屏蔽第2层(战斗)的消息
        Debuger.debugerMask &= ~(1 << 2);
        Debuger.Log("游戏启动");
        Debuger.Log("网络: 已连接服务器", 1);
        Debuger.Log("战斗: 这条被屏蔽，不会出现", 2);
        Debuger.Log("关卡加载完成", new Color(0f, 1f, 0f, 1f));

        // The named object is passed as the click target, so the stub console line ends with "
        // [Player]".
        Object player = new Object();
        player.name = "Player";
        Debuger.Log("玩家出生", player);
        Debuger.LogWarning("血量过低");
        Debuger.LogError("存档失败");

        Debuger.DisposeLog();
    }
}
