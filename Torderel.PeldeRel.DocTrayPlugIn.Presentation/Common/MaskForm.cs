/*
 * The fields of a mask's view, one below the other: each field is a panel named as the mask
 * configuration names it (panel...), with its caption and its input control (a choice from a list
 * of the presentation, a text, a date, an amount or a check box), bound by property name to the
 * presentation (or extender) that Bind hands it. ApplyConfiguration hides the panels the
 * configuration hides and orders them by their positions. The runtime's bindings do not follow a
 * source's PropertyChanged, so the fields bound to a changed property read it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common
{
    public class MaskForm : FlowLayoutPanel
    {
        private readonly List<Action<object>> binders = new List<Action<object>>();
        private readonly List<Control> inputs = new List<Control>();
        private INotifyPropertyChanged source;

        public MaskForm()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
            Dock = DockStyle.Fill;
        }

        /// <summary>A choice of an entry of the list property; the value member of the chosen entry is the selected property.</summary>
        public ComboBox AddChoice(string panelName, string caption, string listProperty, string displayMember, string valueMember, string selectedProperty)
        {
            return AddChoice(panelName, caption, source => source.GetType().GetProperty(listProperty).GetValue(source, null), displayMember, valueMember, selectedProperty);
        }

        /// <summary>A choice of an entry of the list that the function gives for the bound source.</summary>
        public ComboBox AddChoice(string panelName, string caption, Func<object, object> list, string displayMember, string valueMember, string selectedProperty)
        {
            var box = new ComboBox { Name = selectedProperty, DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
            AddField(panelName, caption, box, source =>
            {
                box.DisplayMember = displayMember;
                box.ValueMember = valueMember;
                box.DataSource = list(source);
                box.DataBindings.Add("SelectedValue", source, selectedProperty, true, DataSourceUpdateMode.OnPropertyChanged);
            });
            return box;
        }

        public TextBox AddText(string panelName, string caption, string property, bool multiline = false)
        {
            var box = new TextBox { Name = property, Width = 260, Multiline = multiline, Height = multiline ? 60 : 20 };
            AddField(panelName, caption, box, source => box.DataBindings.Add("Text", source, property, true, DataSourceUpdateMode.OnValidation, string.Empty));
            return box;
        }

        /// <summary>A date (DateTime?) as text in the short date form; an empty text is no date.</summary>
        public TextBox AddDate(string panelName, string caption, string property)
        {
            return AddConverted(panelName, caption, property, value => value.ToString("d", CultureInfo.CurrentCulture), text => DateTime.Parse(text, CultureInfo.CurrentCulture));
        }

        /// <summary>An amount (double?) as text with two decimals; an empty text is no amount.</summary>
        public TextBox AddAmount(string panelName, string caption, string property)
        {
            return AddConverted(panelName, caption, property, value => value.ToString("N2", CultureInfo.CurrentCulture), text => double.Parse(text, CultureInfo.CurrentCulture));
        }

        private TextBox AddConverted<T>(string panelName, string caption, string property, Func<T, string> format, Func<string, T> parse) where T : struct
        {
            var box = new TextBox { Name = property, Width = 100 };
            AddField(panelName, caption, box, source =>
            {
                var binding = new Binding("Text", source, property, false, DataSourceUpdateMode.OnValidation);
                binding.Format += (sender, e) => e.Value = e.Value is T ? format((T)e.Value) : string.Empty;
                binding.Parse += (sender, e) => e.Value = string.IsNullOrWhiteSpace((string)e.Value) ? null : (object)parse((string)e.Value);
                box.DataBindings.Add(binding);
            });
            return box;
        }

        public CheckBox AddCheck(string panelName, string caption, string property)
        {
            var box = new CheckBox { Name = property, Text = caption, AutoSize = true };
            AddField(panelName, string.Empty, box, source => box.DataBindings.Add("Checked", source, property, false, DataSourceUpdateMode.OnPropertyChanged));
            return box;
        }

        /// <summary>Binds the fields to the presentation (none for null).</summary>
        public void Bind(object source)
        {
            if (this.source != null)
                this.source.PropertyChanged -= OnSourcePropertyChanged;
            this.source = source as INotifyPropertyChanged;
            foreach (Control input in inputs)
            {
                input.DataBindings.Clear();
                if (input is ComboBox)
                    ((ComboBox)input).DataSource = null;
            }
            if (source == null)
                return;
            foreach (Action<object> binder in binders)
                binder(source);
            if (this.source != null)
                this.source.PropertyChanged += OnSourcePropertyChanged;
        }

        private void OnSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            foreach (Binding binding in inputs.SelectMany(input => input.DataBindings.Cast<Binding>()).Where(binding => binding.BindingMemberInfo.BindingField == e.PropertyName).ToList())
            {
                // The field takes the value without writing it back; a choice shows no entry for
                // no value, unless its list has shrunk unannounced below the entry shown (the
                // list's reset that follows clears the choice).
                DataSourceUpdateMode mode = binding.DataSourceUpdateMode;
                binding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
                var choice = binding.Control as ComboBox;
                if (choice != null && sender.GetType().GetProperty(e.PropertyName)?.GetValue(sender, null) == null)
                {
                    if (choice.SelectedIndex < ((choice.DataSource as IList)?.Count ?? 0))
                        choice.SelectedIndex = -1;
                }
                else
                    binding.ReadValue();
                binding.DataSourceUpdateMode = mode;
            }
        }

        public void ApplyConfiguration(IAvailableMaskConfiguration configuration)
        {
            if (configuration == null)
                return;
            foreach (IMaskControlConfiguration control in configuration.ControlConfiguration.Values.OrderBy(control => control.Position))
            {
                Control panel = Controls[control.AssociatedControl];
                if (panel == null)
                    continue;
                panel.Visible = control.Visible;
                Controls.SetChildIndex(panel, Controls.Count - 1);
            }
        }

        private void AddField(string panelName, string caption, Control input, Action<object> binder)
        {
            var panel = new FlowLayoutPanel { Name = panelName, AutoSize = true, WrapContents = false, Margin = new Padding(0) };
            panel.Controls.Add(new Label { Text = caption, Width = 140, TextAlign = System.Drawing.ContentAlignment.MiddleLeft });
            panel.Controls.Add(input);
            Controls.Add(panel);
            inputs.Add(input);
            binders.Add(binder);
        }
    }
}
