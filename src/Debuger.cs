/*
 * Filters Unity console logging by a 32-bit layer mask and can also copy error-level messages into
 * a timestamped text file. Each Log, LogWarning and LogError overload shifts 1 by its layer, tests
 * that bit against debugerMask, and forwards to UnityEngine.Debug, sometimes wrapping the text in
 * a rich-text color tag. File output needs InitLogText first to set the folder and the session
 * file name. OpenWrite(true) then opens the shared writer and registers HandleLog as Unity's
 * threaded log callback, while OpenWrite(false) or DisposeLog unregisters it and closes the
 * writer. ClearAll deletes every other file in that folder.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 重写系统的debuger类方法　　可以屏蔽不同功能出现的消息
/// 也　可以　输出到文件　查看
/// </summary>
public static class Debuger
{
    #region 文本输出

    /// <summary>
    /// Session file name set by InitLogText; ClearAll compares file names against it to decide what
    /// to keep.
    /// </summary>
    private static string pathName;
    private static string dirPath;
    /// <summary>
    /// Writer shared by OpenWrite, HandleLog, ClearAll and DisposeLog; it stays null until
    /// OpenWrite(true) opens a file.
    /// </summary>
    private static StreamWriter mSwLog;
    private static string LogTextPath = string.Empty;

    /// <summary>
    /// 初始化日志文本对象
    /// </summary>
    /// <param name="_logTextPath"></param>
    public static void InitLogText(string _logTextPath)
    {
        LogTextPath = _logTextPath;
        // Built from the current time with underscores instead of colons, so it can serve as a
        // file name; calling InitLogText again picks a new session file name.
        pathName = System.DateTime.Now.ToString("yyyy_MM_dd HH_mm_ss") + ".txt";
        dirPath = LogTextPath + "//log//";
    }

    /// <summary>
    /// 显示层级初始为0-31,
    /// 为什么不是1-32?
    /// 因为int32最大数值为：2147483647
    /// 如果第32位设为1，则int为负，再进行int32份运算时，会为0，
    /// </summary>
    public static int debugerMask = int.MaxValue;

    //------------Log

    /// <summary>
    /// 日志输出
    /// </summary>
    /// <param name="message">内容</param>
    /// <param name="_layer">内容所属层级0-31</param>

    public static void Log(object message, int _layer = 0)
    {
        // The int shift uses only the low five bits of _layer, so layer 32 acts as layer 0. With
        // the default mask, layer 3 gives 8, and int.MaxValue & 8 is nonzero, so the message is
        // shown.
        int _intLayer = 1 << _layer;
        if ((debugerMask & _intLayer) != 0)
        {
            UnityEngine.Debug.Log(message);
        }
    }

    /// <summary>
    /// 日志输出(带有颜色)
    /// </summary>
    /// <param name="message">内容</param>
    /// <param name="_color">颜色</param>
    /// <param name="_layer">层级</param>
    public static void Log(object message, Color _color, int _layer = 0)
    {
        int _intLayer = 1 << _layer;
        if ((debugerMask & _intLayer) != 0)
        {
            // The message is wrapped in a color tag, then padded with two spaces on each side
            // outside that tag.
            string msg = RichTextByColor(message.ToString(), _color);
            msg = "  " + msg + "  ";
            UnityEngine.Debug.Log(msg);
        }
    }
    /// <summary>
    /// 日志输出 加入点击跳转
    /// </summary>
    /// <param name="message">内容</param>
    /// <param name="context">跳转对象</param>
    public static void Log(object message, Object context, int _layer = 0)
    {
        int _intLayer = 1 << _layer;
        if ((debugerMask & _intLayer) != 0)
        {
            UnityEngine.Debug.Log(message, context);
        }
    }
    /// <summary>
    /// 日志输出 加入点击跳转带有颜色输出
    /// </summary>
    /// <param name="message">内容</param>
    /// <param name="context">跳转对象</param>
    /// <param name="_color">颜色</param>
    public static void Log(object message, Object context, Color _color, int _layer = 0)
    {
        int _intLayer = 1 << _layer;
        if ((debugerMask & _intLayer) != 0)
        {
            string msg = RichTextByColor(" " + message.ToString() + " ", _color);
            UnityEngine.Debug.Log(msg, context);
        }
    }

    //------------LogWarning

    /// <summary>
    /// 警告
    /// </summary>
    /// <param name="message">内容</param>
    /// <param name="_layer">层级</param>
    public static void LogWarning(object message, int _layer = 0)
    {
        int _intLayer = 1 << _layer;
        if ((debugerMask & _intLayer) != 0)
        {
            UnityEngine.Debug.LogWarning(message);
        }
    }
    /// <summary>
    /// 警告　带跳转
    /// </summary>
    /// <param name="message">内容</param>
    /// <param name="context">跳转对象</param>
    public static void LogWarning(object message, Object context, int _layer = 0)
    {
        int _intLayer = 1 << _layer;
        if ((debugerMask & _intLayer) != 0)
        {
            UnityEngine.Debug.LogWarning(message, context);
        }
    }

    //-----------LogError

    /// <summary>
    /// 错误
    /// </summary>
    /// <param name="message">内容</param>
    /// <param name="_layer">层级</param>
    public static void LogError(object message, int _layer = 0)
    {
        int _intLayer = 1 << _layer;
        if ((debugerMask & _intLayer) != 0)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
    /// <summary>
    /// 错误 带跳转
    /// </summary>
    /// <param name="message">内容</param>
    /// <param name="context">跳转对象</param>
    public static void LogError(object message, Object context, int _layer = 0)
    {
        int _intLayer = 1 << _layer;
        if ((debugerMask & _intLayer) != 0)
        {
            UnityEngine.Debug.LogError(message, context);
        }
    }

    //-------------Other

    private static string ColorToString(Color _color)
    {
        // Each channel is clamped to 0..1, scaled by 255, truncated and written as two lowercase
        // hex digits. For example, Color(1, 0.5, 0, 1) gives "#ff7f00ff", because 127.5 truncates
        // to 127.
        return "#" + ((int)(Mathf.Clamp(_color.r, 0f, 1f) * 255f)).ToString("x2")
             + ((int)(Mathf.Clamp(_color.g, 0f, 1f) * 255f)).ToString("x2")
             + ((int)(Mathf.Clamp(_color.b, 0f, 1f) * 255f)).ToString("x2")
             + ((int)(Mathf.Clamp(_color.a, 0f, 1f) * 255f)).ToString("x2");
    }
    private static string RichTextByColor(string _text, Color _color, bool _disableInArabic = true)
    {
        return "<color=" + ColorToString(_color) + ">" + _text + "</color>";
    }
    #endregion
    /// <summary>
    /// 清空文件
    /// </summary>
    public static void ClearAll()
    {
        // Closing the writer first releases its file handle, but the current session file is
        // skipped by name anyway.
        if (mSwLog != null)
        {
            mSwLog.Close();
        }
        // dirPath is set only by InitLogText; if it is still null, the DirectoryInfo constructor
        // throws ArgumentNullException.
        DirectoryInfo TheFolder = new DirectoryInfo(dirPath);
        FileInfo[] TheFileInfo = null;

        if (TheFolder.Exists)
        {
            TheFileInfo = TheFolder.GetFiles();
        }

        if (TheFileInfo != null)
        {
            for (int i = 0; i < TheFileInfo.Length; i++)
            {
                if (TheFileInfo[i] != null)
                {
                    if (TheFileInfo[i].Name != pathName)
                    {
                        TheFileInfo[i].Delete();
                        TheFileInfo[i] = null;
                    }
                }
            }
            TheFileInfo = null;
        }
    }

    /// <summary>
    /// 释放引用类
    /// </summary>
    public static void DisposeLog()
    {
        // Unregisters the callback before closing, so no later message reaches the writer.
        Application.RegisterLogCallbackThreaded(null);
        if (mSwLog != null)
        {
            mSwLog.Close();
            mSwLog.Dispose();
        }
    }

    /// <summary>
    /// 监听开启关闭
    /// </summary>
    public static void OpenWrite(bool _open)
    {
        // Outside play mode this returns without opening, closing or registering anything.
        if (!Application.isPlaying)
        {
            return;
        }
        if (_open)
        {
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            string fileName = dirPath + pathName;
            FileInfo fileInfo = new FileInfo(fileName);
            // If the session file already exists, its contents are appended to rather than
            // overwritten.
            if (!fileInfo.Exists)
            {
                mSwLog = fileInfo.CreateText();
            }
            else
            {
                mSwLog = fileInfo.AppendText();
            }
            // With the threaded variant, HandleLog may run on threads other than the main thread.
            Application.RegisterLogCallbackThreaded(HandleLog);
        }
        else
        {
            Application.RegisterLogCallbackThreaded(null);
            if (mSwLog != null)
            {
                mSwLog.Close();
                mSwLog.Dispose();
            }
        }
    }

    private static void HandleLog(string condition, string stackTrace, LogType type)
    {
        if (mSwLog == null)
        {
            return;
        }
        // Only Assert, Exception and Error entries are written; ordinary logs and warnings are
        // ignored. Each entry holds a timestamp, the type and message, the stack trace and a
        // separator line, and Flush sends it to disk at once.
        switch (type)
        {
            case LogType.Assert:
            case LogType.Exception:
            case LogType.Error:
                mSwLog.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                mSwLog.WriteLine(type + ":" + condition + "\n");
                mSwLog.WriteLine(stackTrace);
                mSwLog.WriteLine("---------------------------------------");
                mSwLog.Flush();
                break;
        }
    }

}
