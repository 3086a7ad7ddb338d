/*
 * Stand-in for the host of the command bars (menus, tool bars, context menus) of the host
 * framework (Torderel.Framework.PresentationModel.CommandBars.ICommandBarHost): its templates by
 * key.
 */
using System.Collections.Generic;

namespace Torderel.Framework.PresentationModel.CommandBars
{
    public interface ICommandBarHost
    {
        IList<ICommandBarControlTemplate> ControlTemplates { get; }

        /// <summary>The template with the key, or null.</summary>
        ICommandBarControlTemplate GetControlTemplate(string key);

        ICommandBarControlTemplate AddNewControlTemplate(string key, string caption, CommandBarControlTemplateStyle style);

        /// <summary>A menu item template.</summary>
        ICommandBarControlTemplate AddNewControlTemplate(string key, string caption);
    }
}
