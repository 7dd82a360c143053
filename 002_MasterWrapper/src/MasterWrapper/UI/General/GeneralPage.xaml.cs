using Microsoft.UI.Xaml.Controls;

namespace MasterWrapper.UI.General
{
    public partial class GeneralPage : Page
    {
        /// <summary>
        /// Code-behind only loads the XAML; page content is defined in markup.
        /// </summary>
        public GeneralPage()
        {
            // Must run first so named XAML elements exist before any use.
            InitializeComponent();
        }
    }
}
