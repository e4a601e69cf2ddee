/*
 * Code-behind for the main editor window. It builds a GammaEditorVM from Loader.ccfx in the
 * current directory, uses it as the DataContext and attaches a GammaEditVM to the chart. Button
 * clicks are passed to that view model or to the current custom gamma curve.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.IO;
using Cal.CalIO;
using CalMAN_Workflow;

namespace GammaEditor {
	/// <summary>
	/// Interaction logic for MainGammaEditor.xaml
	/// </summary>
	public partial class MainGammaEditor : Window {

        GammaEditorVM mainVM;

        public double[] vals;
        /// <summary>
        /// Seven x positions that pair index by index with yVals, including the near-black and
        /// near-white constants.
        /// </summary>
        private double[] xVals = new double[] { 0, CustomGammaSpline.NearBlack, 0.25, 0.5, 0.75, CustomGammaSpline.NearWhite, 1 };
        private double[] yVals = new double[] { 0, 3.981071705534973e-05, 0.08246924442330589, 0.21763764082403103, 0.48713928962874675, 0.9781319118233635, 1 };

		public MainGammaEditor() {
			this.InitializeComponent();
            var path = Path.Combine(Directory.GetCurrentDirectory(), "Loader.ccfx");
            mainVM = new GammaEditorVM(path);
            this.DataContext = mainVM;
            
            // The chart view model is built over mainVM's chart window, so its bindings follow
            // mainVM.GammaContext.
            GammaChart.ChartVM = new GammaEditVM(mainVM.GammaEditChart, new ChildWindowBaseVM(mainVM.CurrentAppContext));
		}

        private void AddGammaClick(object sender, RoutedEventArgs e)
        {
            mainVM.AddNewGammaCurve();
        }

        private void RemoveCurrentCurve(object sender, RoutedEventArgs e)
        {
            mainVM.RemoveGammaCurve();

        }

        private void Delete_Point_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (null != button)
            {
                // The clicked button's DataContext must be a CustomGammaPoint. Any other value is
                // ignored.
                var point = button.DataContext as CustomGammaPoint;
                if(point != null)
                mainVM.GammaContext.Options.CustomGamma.RemoveGammaPoint(point);
            }
        }

        private void Add_GammaPoint_Click(object sender, RoutedEventArgs e)
        {
            bool success = false;
            double newPointLevel;

            if(double.TryParse(NewPointLevelBox.Text, out newPointLevel))
            {
                // Both bounds are exclusive, so 0.5 is accepted while 0 and 1 are rejected.
                if(newPointLevel > 0 && newPointLevel < 1)
                {
                    success = mainVM.GammaContext.Options.CustomGamma.AddNewGammaPoint(newPointLevel);

                }
            }
            else
            {
                // Text that does not parse is reset to 0.5. Since success stays false, the error
                // message still appears, as it also does when AddNewGammaPoint returns false.
                NewPointLevelBox.Text = "0.5";

            }

            if (success == false)
            {
                MessageBox.Show("Data Points must be between 0 and 1");
            }

        }

        private void SaveGammas_Click(object sender, RoutedEventArgs e)
        {
            // Writes all custom gammas held by the config manager.
            mainVM.ConfigManager.SaveGammasToDisk();
            MessageBox.Show("Custom gammas saved.");
        }
        
    }
}
