/*
 * Applies one or more named templates to an existing MSI, optionally through a transform. Execute
 * first resolves every template name against TemplateManager, so an unknown name fails before any
 * file is opened. It then opens the MSI through the static MsiDatabaseManager, applies or creates
 * the transform, runs each template through TemplateService in argument order, saves, and always
 * closes the database. The two path helpers find their flags case-insensitively and take the
 * following argument as the value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MasterPackager.CLBase;
using MasterPackager.Commons;
using MasterPackager.Database;
using MasterPackager.Logging;
using MasterPackager.Templates;

namespace MasterRepackagerCL
{

    public class ApplyTemplateCommand : ICLCommand
    {
        private const string MsiPathArgName = "-MsiPath";

        private const string MstPathArgName = "-MstPath";

        public string[] Commands
        {
            get
            {
                return new[] { "applyTemplate" };
            }
        }

        public void Execute(string[] args)
        {
            // args[0] is the command name, so fewer than two elements means nothing follows it.
            if (args.Length < 2)
            {
                throw new UnsupportedCLArgException("At least one template name must be provided to execute this command");
            }

            var templateManager = DependencyManager.Find<TemplateManager>();
            var templateService = DependencyManager.Find<TemplateService>();

            var templatesList = new List<Template>();
            // Template names are the arguments directly after the command, and scanning stops at
            // the first one starting with a dash. For "applyTemplate T1 T2 -MsiPath a.msi" the
            // list is T1, T2.
            foreach (var arg in args.ToList().Skip(1))
            {
                if (arg.StartsWith("-"))
                {
                    break;
                }

                // Names are matched exactly and case-sensitively; if names are duplicated, the
                // first configured template wins.
                var template = templateManager.Templates.Where(templateConfig => templateConfig.TemplateName == arg).FirstOrDefault();
                if (template == null)
                {
                    throw new UnsupportedCLArgException($"Failed to locate template with name \"{arg}\"");
                }

                templatesList.Add(template);
            }

            var msiPath = this.GetMsiPath(args);
            Logger.Info($"Opening database: {msiPath}");
            MsiDatabaseManager.OpenDatabase(msiPath);

            try
            {
                var newMstCreated = false;
                var mstPath = this.GetMstPath(args);
                // An existing MST is applied so the templates change it; a path with no file
                // behind it creates a new transform there.
                if (StringExtensions.IsNotEmpty(mstPath))
                {
                    if (File.Exists(mstPath))
                    {
                        Logger.Info($"Applying transform: {mstPath}");
                        MsiDatabaseManager.GetDatabase().ApplyTransform(mstPath);
                    }
                    else
                    {
                        newMstCreated = true;
                        Logger.Info($"Creating new transform: {mstPath}");
                        MsiDatabaseManager.GetDatabase().CreateNewTransform(mstPath);
                    }
                }

                foreach (var template in templatesList)
                {
                    Logger.Info($"Applying template: {template.TemplateName}");
                    templateService.ApplyTemplate(template);
                    Logger.Info($"Template applied successfully: {template.TemplateName}");
                }

                // Only a newly created transform must contain changes, and an existing one is
                // saved even when the templates changed nothing. Throwing here skips Save, and the
                // finally block still closes the database.
                if (!MsiDatabaseManager.GetDatabase().HasPendingChanges && newMstCreated)
                {
                    throw new Exception("Failed to generate transform. No changes identified after applying templates");
                }

                Logger.Info($"Closing database: {msiPath}");
                MsiDatabaseManager.GetDatabase().Save();
            }
            finally
            {
                // Runs on success and on any exception from the steps above, so the database is
                // closed either way.
                MsiDatabaseManager.CloseDatabase();
            }
        }

        private string GetMsiPath(string[] args)
        {
            if (!args.Where(arg => MsiPathArgName.Equals(arg, StringComparison.OrdinalIgnoreCase)).Any())
            {
                throw new UnsupportedCLArgException($"{MsiPathArgName} argument is missing");
            }

            // Lower-cases every argument to find the flag's position, and the value is the next
            // element. With ["applyTemplate","T","-msipath","C:\a.msi"] the flag is at index 2 and
            // the value at index 3. A flag in last position leaves the value empty and throws.
            var argIndex = args.Select(arg => arg.ToLower()).ToList().IndexOf(MsiPathArgName.ToLower());
            var argValueIndex = argIndex + 1;
            var argValue = string.Empty;

            if (argIndex >= 0 && args.Length > argValueIndex)
            {
                argValue = args.ElementAt(argValueIndex);
            }

            if (StringExtensions.IsEmpty(argValue))
            {
                throw new UnsupportedCLArgException($"{MsiPathArgName} argument value is missing");
            }

            return argValue;
        }

        private string GetMstPath(string[] args)
        {
            // Same lookup as GetMsiPath, but the flag is optional: if it is absent the method
            // returns null, and if it is present without a value it throws.
            if (args.Where(arg => MstPathArgName.Equals(arg, StringComparison.OrdinalIgnoreCase)).Any())
            {
                var argIndex = args.Select(arg => arg.ToLower()).ToList().IndexOf(MstPathArgName.ToLower());
                var argValueIndex = argIndex + 1;
                var argValue = string.Empty;

                if (argIndex >= 0 && args.Length > argValueIndex)
                {
                    argValue = args.ElementAt(argValueIndex);
                }

                if (StringExtensions.IsEmpty(argValue))
                {
                    throw new UnsupportedCLArgException($"{MstPathArgName} argument value is missing");
                }

                return argValue;
            }

            return null;
        }
    }
}
