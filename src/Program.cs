/*
 * Creates an application in IIS from command-line options. Main parses the arguments into an
 * Options instance, then doCore passes every field to NAntTasks.MWAMethods.CreateApplication. The
 * yes/no options are kept as strings and turned into booleans only at that call. A parse failure
 * or any exception from the call ends the process with exit code 1.
 */
using System;
using CommandLine;
using CommandLine.Text;

namespace CreateApplication
{
    internal class Program
    {
        private static void doCore(Options options)
        {
            // Convert.ToBoolean accepts "true" or "false" in any case and gives false for null;
            // other text throws FormatException, which Main catches.
            NAntTasks.MWAMethods.CreateApplication(options.host, options.websitename, options.name, options.parentApp, options.path, Convert.ToBoolean(options.enableanonymousauthentication), Convert.ToBoolean(options.enablebasicauthentication), options.apppoolname, options.hostusername, options.hostpassword, Convert.ToBoolean(options.replaceExisting), options.enabledprotocols);
        }

        private static void Main(string[] args)
        {
            var options = new Options();
            var parser = new CommandLineParser(new CommandLineParserSettings(Console.Error));
            if (!parser.ParseArguments(args, options))
            {
                // Exit stops the process at once, so doCore never runs on a failed parse.
                Environment.Exit(1);
            }
            try
            {
                doCore(options);
            }
            catch (Exception x)
            {
                // GetAllMessagesAndStackTrace is an extension method on Exception.
                Console.WriteLine(x.GetAllMessagesAndStackTrace());
                // Only ExitCode is set here, so Main returns normally and the process still ends
                // with code 1.
                Environment.ExitCode = 1;
            }
        }

        private class Options
        {
            [Option(null, "host", HelpText = "Host name or IP address")]
            public string host;

            [Option(null, "websitename", Required = true, HelpText = "Name of the WebSite where the Application is stored")]
            public string websitename;

            [Option(null, "name", Required = true, HelpText = "Name of the Application")]
            public string name;

            [Option(null, "parentApp", HelpText = "Parent application of the current Application")]
            public string parentApp = "";

            [Option(null, "path", Required = true, HelpText = "Path of the Application of the Application")]
            public string path;

            /// <summary>
            /// Both authentication options default to "true", so each is turned on unless the
            /// option is given as false.
            /// </summary>
            [Option(null, "enableanonymousauthentication", HelpText = "true or false")]
            public string enableanonymousauthentication = "true";

            [Option(null, "enablebasicauthentication", HelpText = "true or false")]
            public string enablebasicauthentication = "true";


            [Option(null, "apppoolname", HelpText = "Name of the Application Pool")]
            public string apppoolname;

            [Option(null, "hostusername", HelpText = "Username to be used to connect to the host machine.")]
            public string hostusername;

            [Option(null, "hostpassword", HelpText = "Password to be used to connect to the host machine.")]
            public string hostpassword;

            [Option(null, "replaceexisting", HelpText = "Indicates if it should replace the existing Virtual Directory or not.")]
            public string replaceExisting = "false";

            [Option(null, "enabledprotocols", HelpText = "Protocols to assign to Application.")]
            public string enabledprotocols;

            /// <summary>
            /// The parser calls this for the help option; the HelpText it builds becomes the string
            /// that is returned.
            /// </summary>
            [HelpOption(HelpText = "Display this help screen.")]
            public string GetUsage()
            {
                var help = new HelpText("CreateApplication");
                help.AdditionalNewLineAfterOption = true;
                help.AddPreOptionsLine("Create an Application in IIS");
                help.AddPreOptionsLine("By Ixrora");
                help.AddOptions(this);
                return help;
            }
        }
    }
}
