// Stand-in for the host middleware's CommonService.LogHelper: appends time-stamped lines to
// CommonService.log beside the running program.
using System;
using System.IO;

namespace CommonService
{
    public static class LogHelper
    {
        static readonly object locker = new object();

        public static void Info(string msg)
        {
            Info(msg, "");
        }

        public static void Info(string msg, string tag)
        {
            Write("INFO " + tag + " " + msg);
        }

        public static void InfoInterface(string title, string content)
        {
            Write("INTERFACE " + title + " " + content);
        }

        static void Write(string line)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommonService.log");
            lock (locker)
            {
                File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + line + Environment.NewLine);
            }
        }
    }
}
