/*
 * Stand-in for a template of a menu or menu item of the host's command bars
 * (Torderel.Framework.PresentationModel.CommandBars.ICommandBarControlTemplate): its key (the
 * action a menu item runs), caption, kind and the templates it holds.
 */
using System.Collections.Generic;

namespace Torderel.Framework.PresentationModel.CommandBars
{
    public interface ICommandBarControlTemplate
    {
        string Key { get; }

        /// <summary>The key, as the command bars name a template.</summary>
        string Name { get; }

        string Caption { get; }

        CommandBarControlTemplateStyle Style { get; }

        IList<ICommandBarControlTemplate> ControlTemplates { get; }

        void AddControlTemplate(ICommandBarControlTemplate controlTemplate);

        void RemoveControlTemplate(ICommandBarControlTemplate controlTemplate);
    }
}
