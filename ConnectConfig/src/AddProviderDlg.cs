using System;
using System.Collections.Generic;
using System.Windows.Forms;

using static ConnectConfig.ConfigModelProviders;

namespace ConnectConfig
{
    /// <summary>
    /// Lists the registered component types (providers, capture connectors or transformation
    /// interfaces) that can be added, and lets the user pick one and name the new item. The caller
    /// creates the item from TypeAdded and NameAdded.
    /// </summary>
    public partial class AddProviderDlg : Form
    {
        /// <summary>
        /// Type of the chosen component; it is created with NameAdded as its only argument.
        /// </summary>
        public Type TypeAdded { get; private set; }

        /// <summary>
        /// Name given to the new item, the chosen type's default name unless the user changed it.
        /// </summary>
        public string NameAdded { get; private set; }

        public AddProviderDlg(List<CnctComponent> available, string kind)
        {
            InitializeComponent();

            this.Text = "Add " + kind;
            labelType.Text = "&" + kind + " type:";

            // The registered instances are listed in registration order; those that may only be
            // read from existing files are left out.
            foreach (CnctComponent comp in available)
            {
                if (comp.CanBeAdded())
                {
                    ListViewItem item = new ListViewItem(new string[] { comp.GetClass(), comp.GetDescription() ?? "" });
                    item.Tag = comp;
                    listTypes.Items.Add(item);
                }
            }
            UpdateOK();
        }

        private CnctComponent SelectedComponent
        {
            get { return (listTypes.SelectedItems.Count == 1) ? (CnctComponent)listTypes.SelectedItems[0].Tag : null; }
        }

        private void UpdateOK()
        {
            butOK.Enabled = (SelectedComponent != null) && (textName.Text.Length > 0);
        }

        private void listTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a type proposes its default name
            if (SelectedComponent != null)
            {
                textName.Text = SelectedComponent.GetDefaultName();
            }
            UpdateOK();
        }

        private void textName_TextChanged(object sender, EventArgs e)
        {
            UpdateOK();
        }

        private void listTypes_DoubleClick(object sender, EventArgs e)
        {
            if (butOK.Enabled)
            {
                butOK.PerformClick();
            }
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            TypeAdded = SelectedComponent.GetType();
            NameAdded = textName.Text;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
