// Stand-in for DevComponents.Editors (part of the commercial DotNetBar WinForms control
// library): only the members GW_Model's dialogs use, each on the nearest WinForms control
// (IntegerInput : NumericUpDown, IpAddressInput : TextBox; ComboItem is an item with text and
// image that ComboBoxEx draws).
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.Editors
{
    public class ComboItem
    {
        public string Text { get; set; }
        public Image Image { get; set; }

        public override string ToString()
        {
            return Text ?? "";
        }
    }

    // Settings of the free-text button of an input control; held only.
    public class InputButtonSettings
    {
        public eShortcut Shortcut { get; set; }
        public bool Visible { get; set; }
    }

    // Whole numbers over the full int range; the dialog reads and writes the value as Text.
    // NumericUpDown already implements ISupportInitialize (BeginInit/EndInit).
    public class IntegerInput : NumericUpDown
    {
        public IntegerInput()
        {
            DecimalPlaces = 0;
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public InputButtonSettings ButtonFreeText { get; } = new InputButtonSettings();
        public bool ShowUpDown { get; set; }
    }

    // An IP address (or host name) typed as text; Value is the text.
    public class IpAddressInput : TextBox, ISupportInitialize
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public InputButtonSettings ButtonFreeText { get; } = new InputButtonSettings();
        public eDotNetBarStyle Style { get; set; }

        // Whether typing replaces the selected text; a TextBox always does that.
        public bool AutoOverwrite { get; set; }

        public string Value
        {
            get { return Text; }
            set { Text = value; }
        }

        // Nothing is deferred during designer initialisation.
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
