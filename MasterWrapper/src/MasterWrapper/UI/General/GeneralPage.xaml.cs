using MasterWrapper.UI.Detection;
using Microsoft.UI.Xaml.Controls;

namespace MasterWrapper.UI.General
{
    public partial class GeneralPage : Page
    {
        /// <summary>
        /// Code-behind loads the XAML and holds the rules that it binds to; page content is defined in
        /// markup.
        /// </summary>
        public GeneralPage()
        {
            // Must run first so named XAML elements exist before any use.
            InitializeComponent();
        }

        /// <summary>
        /// Set by the app start before the page loads, when the markup's bindings are first read.
        /// </summary>
        internal DetectionRulesViewModel? ViewModel { get; set; }
    }
}
