/*
 * Stand-in implementation of the host's command bar host (see ICommandBarHost), a service of the
 * root work item. It starts with the template of the shell's main menu, which the stand-in shell
 * does not show.
 */
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.PresentationModel.CommandBars
{
    [Service(typeof(ICommandBarHost))]
    public sealed class CommandBarHost : ICommandBarHost
    {
        public CommandBarHost()
        {
            ControlTemplates.Add(new CommandBarControlTemplate("MainMenu", string.Empty, CommandBarControlTemplateStyle.Menu));
        }

        public IList<ICommandBarControlTemplate> ControlTemplates { get; } = new List<ICommandBarControlTemplate>();

        public ICommandBarControlTemplate GetControlTemplate(string key)
        {
            return ControlTemplates.FirstOrDefault(template => template.Key == key);
        }

        public ICommandBarControlTemplate AddNewControlTemplate(string key, string caption)
        {
            return AddNewControlTemplate(key, caption, CommandBarControlTemplateStyle.MenuItem);
        }

        public ICommandBarControlTemplate AddNewControlTemplate(string key, string caption, CommandBarControlTemplateStyle style)
        {
            var template = new CommandBarControlTemplate(key, caption, style);
            ControlTemplates.Add(template);
            return template;
        }
    }
}
