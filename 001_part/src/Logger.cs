using System;
using System.IO;

/*
 A small class for writing text to a log file.  When constructed with a path to a text
 file it will open (or create) that file for logging.  Each call to WriteLine will append
 a new line to the log file, and pre-pend the current datetime to each line.
 */
public class Logger
{
    // The underlying text file
    private FileStream stream;

    // The StreamWriter used to write lines of text to the file
    private StreamWriter writer;

    // A fairly arbitrarily set max size for individual log files.
    private int maxFileSize = 2097152; // 2 * 1024 * 1024;

    /*
     Construct a Logger by passing the path to a text file to log to.
     */
    public Logger(string filePath)
    {
        // An existing file under maxFileSize (2 MiB) is appended to; otherwise it is started anew.
        var lFileMode = File.Exists(filePath) && new FileInfo(filePath).Length < maxFileSize ?
            FileMode.Append : FileMode.Create;
        // FileShare.ReadWrite lets other processes read the log while it stays open.
        stream = new FileStream(filePath, lFileMode, FileAccess.Write, FileShare.ReadWrite);
        writer = new StreamWriter(stream);
        writer.AutoFlush = true; //Don't want missing log entries due to being buffered
    }

    /*
     Write a line of text to the associated log file.
     */
    public void WriteLine(string line)
    {
        // The timestamp uses local time in the current culture's format.
        writer.WriteLine(DateTime.Now + ": " + line);
    }
}
