/*
 * Declares a ResourceDictionary linked by attribute to Resources\Styles\Styles.xaml and compiled
 * at build time, whose constructor fills it by calling InitializeComponent.
 */
using Microsoft.Maui.Controls.Xaml;

namespace __XamlGeneratedCode__ {
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePath("Resources\\Styles\\Styles.xaml"), global::Microsoft.Maui.Controls.Xaml.XamlCompilation(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile), global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public partial class __TypeA6FAEE3E07E74596 : Microsoft.Maui.Controls.ResourceDictionary {
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        public __TypeA6FAEE3E07E74596() {
            // Runs during construction, so the dictionary's entries exist before any caller reads
            // them.
            this.InitializeComponent();
        }
    }
}
