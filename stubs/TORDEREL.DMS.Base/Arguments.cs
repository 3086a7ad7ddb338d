/*
 * Stand-in for the command-line parser of the classic TORDEREL DMS programs. An argument that
 * begins with '-' names an option (the name after the dashes, in any letter case); the argument
 * after it is its value unless that begins with '-' too, else the option is a switch with the value
 * "true". Arguments that follow no option are ignored. The indexer answers null for an option that
 * is not given; a later option of the same name wins.
 */
using System;
using System.Collections.Generic;

namespace TORDEREL.DMS.Base
{
    public class Arguments
    {
        private readonly Dictionary<string, string> options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Arguments(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                if (!IsOption(args[i]))
                    continue;
                string name = args[i].TrimStart('-');
                if (i + 1 < args.Length && !IsOption(args[i + 1]))
                    options[name] = args[++i];
                else
                    options[name] = "true";
            }
        }

        public string this[string name]
        {
            get
            {
                string value;
                return options.TryGetValue(name, out value) ? value : null;
            }
        }

        private static bool IsOption(string argument)
        {
            return argument.Length > 1 && argument[0] == '-';
        }
    }
}
