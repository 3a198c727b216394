/*
 * Writes diagnostic text to one log file per day, with all writes going through a single lock.
 */
using System;
using System.IO;

namespace lanrilin.Controls
{
    public static class Log
    {
        static readonly object writeLock = new object();

        //appends one timestamped line to Log/yyyyMMdd.log under the program's folder
        public static void WriterNormalLog(string msg)
        {
            // Read once so the file name and the line's timestamp agree even across midnight.
            DateTime now = DateTime.Now;
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            // Holding the lock keeps lines from concurrent callers whole.
            lock (writeLock)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, now.ToString("yyyyMMdd") + ".log"),
                    now.ToString("HH:mm:ss.fff") + " " + msg + Environment.NewLine);
            }
        }
    }
}
