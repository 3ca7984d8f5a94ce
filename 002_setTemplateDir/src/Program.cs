using System;
using System.Collections.Generic;

namespace setTemplateDir
{
    /// <summary>
    /// Points the paths in the session files under Data\SessionFiles at the install folder given
    /// as the argument (ending with a separator).
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: setTemplateDir <install folder>");
                return 2;
            }
            List<String> lstMessages = new chgDir(args[0]).doIt();
            foreach (String sMessage in lstMessages)
                Console.WriteLine(sMessage);
            return lstMessages.Count == 0 ? 0 : 1;
        }
    }
}
