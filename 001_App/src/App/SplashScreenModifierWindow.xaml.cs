/*
 * Window that shows a single image element, defined in its markup.
 */
namespace App {
    
    
    public sealed partial class SplashScreenModifierWindow : System.Windows.Window {
        
        public SplashScreenModifierWindow() {
            this.InitializeComponent();
        }
    }
}
