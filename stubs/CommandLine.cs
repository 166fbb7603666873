// Stand-in for the 1.x API of the CommandLineParser package: the members Program.cs calls.
using System;
using System.Linq;
using System.Reflection;

namespace CommandLine
{
    /// <summary>
    /// This stub ignores the short name and matches options only as "--" plus the long name, while
    /// the real parser also accepts short names.
    /// </summary>
    public class OptionAttribute(string shortName, string longName) : Attribute
    {
        public string LongName = longName, HelpText;
        public bool Required;
    }

    public class HelpOptionAttribute() : OptionAttribute(null, "help");

    public record CommandLineParserSettings(System.IO.TextWriter HelpWriter);

    public class CommandLineParser(CommandLineParserSettings settings)
    {
        public bool ParseArguments(string[] args, object options)
        {
            var fields = options.GetType().GetFields().ToDictionary(f => "--" + f.GetCustomAttribute<OptionAttribute>().LongName);
            var ok = args.Length % 2 == 0;
            for (var i = 0; ok && i < args.Length; i += 2)
            {
                ok = fields.Remove(args[i], out var field);
                field?.SetValue(options, args[i + 1]);
            }
            if (!ok || fields.Values.Any(f => f.GetCustomAttribute<OptionAttribute>().Required))
            {
                settings.HelpWriter.WriteLine(options.GetType().GetMethods().First(m => m.IsDefined(typeof(HelpOptionAttribute))).Invoke(options, null));
                return false;
            }
            return true;
        }
    }
}

namespace CommandLine.Text
{
    public class HelpText(string heading)
    {
        private string text = heading + "\n";
        public bool AdditionalNewLineAfterOption;
        public void AddPreOptionsLine(string line) => text += line + "\n";
        public static implicit operator string(HelpText help) => help.text;

        public void AddOptions(object options)
        {
            foreach (var option in options.GetType().GetMembers().SelectMany(m => m.GetCustomAttributes<OptionAttribute>()))
            {
                AddPreOptionsLine("  --" + option.LongName.PadRight(32) + (option.Required ? "Required. " : "") + option.HelpText + (AdditionalNewLineAfterOption ? "\n" : ""));
            }
        }
    }
}
