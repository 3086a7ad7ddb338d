/*
 * Stand-in implementation of a command bar template (see ICommandBarControlTemplate).
 */
using System.Collections.Generic;

namespace Torderel.Framework.PresentationModel.CommandBars
{
    public sealed class CommandBarControlTemplate : ICommandBarControlTemplate
    {
        public CommandBarControlTemplate(string key, string caption, CommandBarControlTemplateStyle style)
        {
            Key = key;
            Caption = caption;
            Style = style;
        }

        public string Key { get; }

        public string Name => Key;

        public string Caption { get; }

        public CommandBarControlTemplateStyle Style { get; }

        public IList<ICommandBarControlTemplate> ControlTemplates { get; } = new List<ICommandBarControlTemplate>();

        public void AddControlTemplate(ICommandBarControlTemplate controlTemplate)
        {
            ControlTemplates.Add(controlTemplate);
        }

        public void RemoveControlTemplate(ICommandBarControlTemplate controlTemplate)
        {
            ControlTemplates.Remove(controlTemplate);
        }
    }
}
