// Unity 引擎（UnityEngine 程序集）的替身：本机没有 Unity，这里只有 Debuger.cs 调用的成员，
// 以最简单的实现让它在 .NET 下运行。在 Unity 项目里由真正的引擎提供，不用这个文件。
using System.Diagnostics;

namespace UnityEngine
{
    /// <summary>
    /// 日志类型
    /// </summary>
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    /// <summary>
    /// 颜色　各分量0-1
    /// </summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float _r, float _g, float _b, float _a)
        {
            r = _r;
            g = _g;
            b = _b;
            a = _a;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float _value, float _min, float _max)
        {
            // System.Math.Clamp throws ArgumentException when min is greater than max, while
            // Unity's Mathf.Clamp never throws.
            return System.Math.Clamp(_value, _min, _max);
        }
    }

    /// <summary>
    /// 场景对象　日志点击跳转的目标
    /// </summary>
    public class Object
    {
        public string name;
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static LogCallback logCallback;

        /// <summary>
        /// 游戏运行中为true，测试可设为false模拟编辑器
        /// </summary>
        public static bool isPlaying = true;

        /// <summary>
        /// 注册日志监听，只保留一个，传null则移除
        /// </summary>
        public static void RegisterLogCallbackThreaded(LogCallback _handler)
        {
            logCallback = _handler;
        }

        internal static void CallLogCallback(string _condition, string _stackTrace, LogType _type)
        {
            if (logCallback != null)
            {
                logCallback(_condition, _stackTrace, _type);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, null, LogType.Log);
        }

        public static void Log(object message, Object context)
        {
            Write(message, context, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, null, LogType.Warning);
        }

        public static void LogWarning(object message, Object context)
        {
            Write(message, context, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, null, LogType.Error);
        }

        public static void LogError(object message, Object context)
        {
            Write(message, context, LogType.Error);
        }

        /// <summary>
        /// 输出一行到控制台（带跳转对象时写出对象名），再交给注册的监听
        /// </summary>
        private static void Write(object _message, Object _context, LogType _type)
        {
            string condition = _message == null ? "Null" : _message.ToString();
            // The line goes to standard output, whereas Unity's Debug sends it to the editor
            // console and player log.
            System.Console.WriteLine(_context == null ? condition : condition + " [" + _context.name + "]");
            // 跳过Write和Debug.LogXxx两层，堆栈从调用者开始
            Application.CallLogCallback(condition, new StackTrace(2, true).ToString(), _type);
        }
    }
}
