/*
 * The command bars of one host grid (see ICommandBarHost), which the stand-in grid gets when it
 * learns its work item: the grid's own templates, starting with its header context menu (hide a
 * column, group by a column, the group-by box, the grid settings), and those of the work item's
 * command bar host.
 */
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.PresentationModel.CommandBars;

namespace Torderel.Framework.Windows.Controls
{
    public sealed class GridCommandBarHost : ICommandBarHost
    {
        public const string HeaderContextMenuKey = "Torderel.Framework.Windows.Controls.GridHeaderContextMenu";

        private readonly ICommandBarHost parent;

        public GridCommandBarHost(ICommandBarHost parent)
        {
            this.parent = parent;
            var header = AddNewControlTemplate(HeaderContextMenuKey, string.Empty, CommandBarControlTemplateStyle.ContextMenu);
            header.AddControlTemplate(new CommandBarControlTemplate("Torderel.Framework.Windows.Controls.HideColumn", "Spalte ausblenden", CommandBarControlTemplateStyle.MenuItem));
            header.AddControlTemplate(new CommandBarControlTemplate("Torderel.Framework.Windows.Controls.GroupBy", "Nach dieser Spalte gruppieren", CommandBarControlTemplateStyle.MenuItem));
            header.AddControlTemplate(new CommandBarControlTemplate("Torderel.Framework.Windows.Controls.GroupByBox", "Gruppierungsfeld", CommandBarControlTemplateStyle.MenuItem));
            header.AddControlTemplate(new CommandBarControlTemplate(typeof(GridSettings).FullName, "Einstellungen", CommandBarControlTemplateStyle.MenuItem));
        }

        public IList<ICommandBarControlTemplate> ControlTemplates { get; } = new List<ICommandBarControlTemplate>();

        public ICommandBarControlTemplate GetControlTemplate(string key)
        {
            return ControlTemplates.FirstOrDefault(template => template.Key == key) ?? parent?.GetControlTemplate(key);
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
