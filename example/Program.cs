/*
 * Runs the decoder plug-in from the command line, one file per argument. A leading --ftp sets the
 * way for every file. Each file gets a fresh Decoder, so msgs and isSuccess start clean, but the
 * set of paths already read is static and lasts the whole run.
 */
using System;
using System.Collections.Generic;
using Utils;
namespace VD_XLS.Example
{
    // Does the host program's part: hands each file to a new decoder and prints what comes back.
    // Usage: dotnet run --project example -- [--ftp] FILE...
    public class Program
    {
        public static void Main(string[] args)
        {
            CommunicateWay way = CommunicateWay.File;
            int first = 0;
            if (args.Length > 0 && args[0] == "--ftp")
            {
                way = CommunicateWay.FTP;
                first = 1;
            }
            for (int i = first; i < args.Length; i++)
            {
                Decoder decoder = new Decoder();
                decoder.DecodeMethod = way;
                // In File mode a path seen before makes IsComplete false, so a file named twice is
                // decoded once.
                if (!decoder.IsComplete(args[i]))
                {
                    Console.WriteLine(args[i] + ": already read, skipped");
                    continue;
                }
                List<string> records = decoder.Decode(args[i]);
                foreach (string record in records)
                {
                    Console.WriteLine(record);
                }
                foreach (string msg in decoder.msgs)
                {
                    Console.WriteLine(msg);
                }
                // Records and messages print even after a failure.
                if (!decoder.isSuccess)
                {
                    Console.WriteLine(args[i] + ": decode failed, error.log tells why");
                }
            }
        }
    }
}
