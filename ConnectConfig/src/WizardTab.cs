using System;
using System.Drawing;
using System.Windows.Forms;

namespace ConnectConfig
{
    /// <summary>
    /// TabControl whose pages are the steps of a wizard: the tab headers show in the designer but
    /// are hidden at run time, so the form moves between pages by setting SelectedIndex.
    /// </summary>
    public class WizardTab : TabControl
    {
        /// <summary>
        /// At run time every page fills the whole control, which covers the tab headers.
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                if (DesignMode)
                {
                    return base.DisplayRectangle;
                }
                return ClientRectangle;
            }
        }
    }
}
