/*
 * Log lines from ClientNetMgr and ClientNetSession reach standard output through this method.
 */
using System;

namespace ClientCore {
    public class NetLog {
        public static void LogMessage(string s) {
            Console.Out.WriteLine(s);
        }

    }
}
