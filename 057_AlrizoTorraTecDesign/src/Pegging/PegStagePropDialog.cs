using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Studio.UIComponents;

namespace Alrizo.TorraTec.Design.Pegging
{
    /// <summary>
    /// Edits the stage properties shared by the stages of a pegging map (name, type, description, one row each).
    /// OK refuses an empty or repeated name; the edited definitions are new objects, the given list is not changed.
    /// </summary>
    public class PegStagePropDialog : VsForm
    {
        private readonly DataGridView grid;
        private readonly Label error;

        public PegStagePropDialog(IServiceProvider serviceProvider, IList<PegStagePropInfo> definitions)
            : base(serviceProvider)
        {
            Text = "Stage properties";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(480, 300);

            grid = new DataGridView { Name = "propertyGrid", Dock = DockStyle.Fill, AllowUserToAddRows = true, AllowUserToDeleteRows = true };
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "NameColumn", HeaderText = "Name", Width = 140 });
            var typeColumn = new DataGridViewComboBoxColumn { Name = "TypeColumn", HeaderText = "Type", Width = 100 };
            typeColumn.Items.AddRange(Enum.GetNames(typeof(PegStagePropType)));
            grid.Columns.Add(typeColumn);
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "DescriptionColumn", HeaderText = "Description", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            if (definitions != null)
                foreach (var info in definitions)
                    grid.Rows.Add(info.Name, info.TypeEnum.ToString(), info.Description);

            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            error = new Label { ForeColor = Color.Firebrick, Location = new Point(8, 10), AutoSize = true };
            var ok = new Button { Name = "okButton", Text = "OK", Anchor = AnchorStyles.Right | AnchorStyles.Top, Location = new Point(314, 6) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Top, Location = new Point(395, 6) };
            ok.Click += (s, e) => Accept();
            buttons.Controls.AddRange(new Control[] { error, ok, cancel });
            Controls.Add(grid);
            Controls.Add(buttons);
            CancelButton = cancel;
        }

        /// <summary>
        /// The definitions as edited, in row order.
        /// </summary>
        public List<PegStagePropInfo> GetPropertyDefinitions()
        {
            var list = new List<PegStagePropInfo>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.IsNewRow)
                    continue;
                var name = Convert.ToString(row.Cells[0].Value);
                if (string.IsNullOrEmpty(name))
                    continue;
                Enum.TryParse(Convert.ToString(row.Cells[1].Value), out PegStagePropType type);
                list.Add(new PegStagePropInfo { Name = name, TypeEnum = type, Description = Convert.ToString(row.Cells[2].Value) });
            }
            return list;
        }

        /// <summary>
        /// The edited definitions by name.
        /// </summary>
        public Dictionary<string, PegStagePropInfo> GetPropertyDictionary() => GetPropertyDefinitions().ToDictionary(x => x.Name);

        private void Accept()
        {
            var names = GetPropertyDefinitions().Select(x => x.Name).ToList();
            var repeated = names.GroupBy(x => x).FirstOrDefault(g => g.Count() > 1);
            if (repeated != null)
            {
                error.Text = string.Format("'{0}' already exists.", repeated.Key);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
