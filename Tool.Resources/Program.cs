/*
 * Compiles selected .resx files from the StringResources folder beside the executable into
 * .resources files, by sending resgen.exe command lines to a hidden cmd.exe shell. It first checks
 * that resgen.exe sits next to the executable. It then starts the shell with redirected input and
 * output and writes one resgen command per matching file. Finally it sends exit and prints
 * everything the shell wrote.
 */
using System;
using System.Diagnostics;
using System.IO;
namespace Tool.Resources
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("***********This is the resources Generator********");
            Console.WriteLine("                                  Made By Jordan Vale\n\n");
            string strCurrentPath = AppDomain.CurrentDomain.BaseDirectory;
            string genTools = strCurrentPath + "resgen.exe";
            string strStringResourcePath = Path.Combine(strCurrentPath, "StringResources");
            if (!File.Exists(genTools))
            {
                Console.WriteLine("resgen.exe lost. Generate Resources Failed");
                // Waits for a key so the failure message stays visible before the program ends.
                Console.ReadKey();
                return;
            }
            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            // Errors go straight to this console: a redirected stream that is never read would
            // fill and stall resgen.
            p.StartInfo.RedirectStandardError = false;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            Console.WriteLine("Generate The String Resources.......");
             foreach (var strResource in Directory.GetFiles(strStringResourcePath))
                {
                    // Only .resx names containing DalbetixStringRes are compiled. Example: a
                    // 20-character path passes when ".resx" is last found at 15.
                    if ((strResource.IndexOf("DalbetixStringRes") != -1 ) &&
                        (strResource.LastIndexOf(".resx") == ( strResource.Length - 5)))
                    {
                        // Replace changes every ".resx" in the path, so "a.resx" becomes
                        // "a.resources".
                        string strResFilename = strResource.Replace(".resx", ".resources");
                        // GetFiles returns full paths, so Path.Combine keeps only the rooted last
                        // part, and both paths equal the file's own location.
                        string strSrcResPath = Path.Combine(strCurrentPath,
                            "StringResources", strResource);
                        string strDstResPath = Path.Combine(strCurrentPath,
                            "StringResources", strResFilename);
                        // Quoting each path keeps folders with spaces from splitting the
                        // arguments. The shell runs the queued commands in the order written.
                        p.StandardInput.WriteLine("\"" + genTools + "\" \"" + strSrcResPath + "\" \"" + strDstResPath + "\"");
                    }
                }
               
            // Sending exit ends the shell, which lets ReadToEnd below reach end of stream instead
            // of waiting forever.
            p.StandardInput.WriteLine("exit");
            Console.WriteLine( p.StandardOutput.ReadToEnd());
            p.Close();
            // Keeps the console open so the resgen output can be read.
            Console.ReadKey();

        }
    }
}
