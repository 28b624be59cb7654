using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace EasyTabParts
{

    /// <summary>
    /// This control provides functionality for displaying tab buttons and managing
    /// their click events.  To enable the tabs' functionality, a containing page or
    /// UserControl should handle the <see cref="ListControl.SelectedIndexChanged">SelectedIndexChanged</see>
    /// event.  This event provides all the necessary information to indicate which
    /// tab was selected.
    /// </summary>
    [ToolboxData("<{0}:TabList ID='TabListID' runat=\"server\"></{0}:TabList>")]
    public class TabList : ListControl, INamingContainer
    {
        /// <summary>
        /// This enumeration provides the choices for the available tab color themes.
        /// </summary>
        public enum TabThemeOption
        {
            gray,
            blue,
            black,
            gold
        }

        private enum TabStyleOptions
        {
            embossed,
            flat
        }

        private TabThemeOption _tabTheme = TabThemeOption.gray;
        private Orientation _tabOrientation = Orientation.Horizontal;
        private bool _tabColorsReversed = false;
        private TabStyleOptions _tabStyle = TabStyleOptions.embossed;
        private int _fontSize = 10;
        private bool _bold = false;

        /// <summary>
        /// This property represents the tab color theme used by this instance.
        /// </summary>
        public TabThemeOption TabTheme
        {
            get { return _tabTheme; }
            set { _tabTheme = value; }
        }

        /// <summary>
        /// This property represents the orientation of the tabs - vertical or 
        /// horizontal.
        /// </summary>
        public Orientation TabOrientation
        {
            get { return _tabOrientation; }
            set { _tabOrientation = value; }
        }

        /// <summary>
        /// This property represents whether or not the tab colors are reversed
        /// for the specified color theme.  The color themes are all two-toned,
        /// so this option turns one color into the other and vice versa.
        /// </summary>
        public bool TabColorsReversed
        {
            get { return _tabColorsReversed; }
            set { _tabColorsReversed = value; }
        }

        /// <summary>
        /// This private property represents whether or not the tabs are
        /// rendered with an embossed CSS style or the flat CSS style.
        /// </summary>
        private TabStyleOptions TabStyle
        {
            get { return _tabStyle; }
            set { _tabStyle = value; }
        }

        /// <summary>
        /// This property represents the font size of tab buttons.  The default is 10 points.
        /// </summary>
        public int FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        /// <summary>
        /// This property flags whether the tab buttons are to appear in bold font.
        /// The default is false.
        /// </summary>
        public bool Bold
        {
            get { return _bold; }
            set { _bold = value; }
        }

        protected override void CreateChildControls()
        {
            CreateTabControls();
        }

        protected override void OnDataBound(EventArgs e)
        {
            // DataBound runs after the items are filled from the data source, so the tabs built
            // here reflect the bound Items.
            base.OnDataBound(e);
            // The tabs may already have been built from the items held before binding, and
            // CreateChildControls may still run later, so CreateTabControls starts afresh.
            CreateTabControls();
        }

        /// <summary>
        /// Creates LinkButton controls based on the Items collection.
        /// </summary>
        private void CreateTabControls()
        {
            // Create LinkButton tabs based on the Items collection, replacing any built before
            Controls.Clear();
            int tabcount = 0;
            foreach (ListItem lItem in Items)
            {
                LinkButton tab = new LinkButton();
                // The ID is the item's position in Items. Render and tab_Click turn it back into
                // an index with Convert.ToInt32, so IDs must stay numeric and in Items order.
                tab.ID = (tabcount++).ToString();
                tab.Text = lItem.Text;
                // Font settings are copied when the tab is created. Changing FontSize or Bold
                // after the tabs exist does not affect tabs already built.
                tab.Font.Size = FontUnit.Point(_fontSize);
                tab.Font.Bold = _bold;
                // Every tab shares one handler, which tells tabs apart only by their ID.
                tab.Click += new EventHandler(tab_Click);
                this.Controls.Add(tab);
            }
        }

        /// <summary>
        /// Renders this control to the output parameter specified.
        /// </summary>
        /// <param name="writer">The HTML writer to write out to</param>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"" + GetTabCssClassName() + "\">");
            writer.Write("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr><td><ul>");

            // At design time there are no real items, so four fixed sample tabs are drawn, with
            // the second one marked selected.
            if (this.DesignMode)
            {
                writer.Write("<li><a>Tab 1</a></li><li class=\"selected\"><a>Tab 2</a></li><li><a>Tab 3</a></li><li><a>Tab 4</a></li>");
            }
            else
            {
                foreach (Control child in this.Controls)
                {
                    // Only LinkButton children are tabs. Any other child control is left out of the
                    // list.
                    if (child is LinkButton)
                    {
                        int tabIndex = Convert.ToInt32(child.ID);
                        // When SelectedIndex is -1, nothing is selected and no tab gets the selected
                        // class.
                        if (tabIndex == SelectedIndex)
                        {
                            writer.Write("<li class=\"selected\">");
                        }
                        else
                        {
                            writer.Write("<li>");
                        }
                        child.RenderControl(writer);
                        writer.Write("</li>");
                    }
                }
            }
            writer.Write("</ul></td>");
            
            // In horizontal mode the underline cell goes in a new row below the tabs. In vertical
            // mode it stays in the same row, beside them.
            if (_tabOrientation == Orientation.Horizontal)
            {
                writer.Write("</tr><tr>");
            }
            writer.Write("<td class=\"underline\">&nbsp;&nbsp;&nbsp;&nbsp;</td></tr></table></div>");
        }

        private string GetTabCssClassName()
        {
            string colorSuffix = "";
            if (_tabColorsReversed)
            {
                colorSuffix = "_r";
            }
            if (_tabOrientation == Orientation.Vertical)
            {
                colorSuffix += "_v";
            }
            // For example, the blue theme, reversed and vertical, gives "blue_embossed_tabs_r_v".
            // The defaults give "gray_embossed_tabs". The stylesheet must define classes with
            // these names.
            return _tabTheme.ToString() + "_" + _tabStyle.ToString() + "_tabs" + colorSuffix;

        }

        /// <summary>
        /// This is the function that actually swaps the tab buttons.  It retrieves
        /// the LinkButton control that was clicked and finds its index.
        /// </summary>
        /// <param name="sender">The LinkButton that received the click event</param>
        /// <param name="e">Click event arguments</param>
        private void tab_Click(object sender, EventArgs e)
        {
            if (sender is LinkButton)
            {
                LinkButton tab = sender as LinkButton;
                int oldTabIndex = SelectedIndex;
                int newTabIndex = Convert.ToInt32(tab.ID);
                // Clicking the tab that is already selected changes nothing and raises no event.
                if (oldTabIndex != newTabIndex)
                {
                    // SelectedIndex is -1 when nothing is selected, and Items[-1] would throw.
                    if (oldTabIndex >= 0)
                    {
                        Items[oldTabIndex].Selected = false;
                    }
                    // The old item is cleared first because ListControl reports the first selected
                    // item as SelectedIndex.
                    Items[newTabIndex].Selected = true;
                    // The event is raised only after Items reflects the new choice, so handlers
                    // can read SelectedIndex.
                    OnSelectedIndexChanged(e);
                }
            }
        }
    }
}
