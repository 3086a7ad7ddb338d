/*
 * The wizard stand-in's view: the caption and description of the current step above its view,
 * and the wizard's buttons below.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.MicroParts.Wizard
{
    public class WizardView : UserControl
    {
        private readonly Label caption = new Label { Dock = DockStyle.Top, Height = 28, Font = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold) };
        private readonly Label description = new Label { Dock = DockStyle.Top, Height = 36 };
        private readonly Panel content = new Panel { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };

        public WizardView()
        {
            Back = new Button { Text = "< Zurück", Name = "Back" };
            Next = new Button { Text = "Weiter >", Name = "Next" };
            Finish = new Button { Text = "Fertig stellen", Name = "Finish", Width = 100 };
            Cancel = new Button { Text = "Abbrechen", Name = "Cancel" };
            buttons.Controls.AddRange(new Control[] { Cancel, Finish, Next, Back });
            Controls.Add(content);
            Controls.Add(description);
            Controls.Add(caption);
            Controls.Add(buttons);
            Size = new Size(700, 500);
        }

        public Button Back { get; }

        public Button Next { get; }

        public Button Finish { get; }

        public Button Cancel { get; }

        public Control CurrentView => content.Controls.Count > 0 ? content.Controls[0] : null;

        public void ShowStep(string stepCaption, string stepDescription, Control stepView)
        {
            caption.Text = stepCaption;
            description.Text = stepDescription;
            content.Controls.Clear();
            stepView.Dock = DockStyle.Fill;
            content.Controls.Add(stepView);
        }
    }
}
