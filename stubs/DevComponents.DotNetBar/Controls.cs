// Stand-in for DevComponents.DotNetBar.Controls (commercial WinForms control library): only the
// members GW_Model's dialogs use, each on the nearest WinForms control (CheckBoxX : CheckBox,
// ComboBoxEx : ComboBox, DataGridViewX : DataGridView, GroupPanel : GroupBox,
// TextBoxX : TextBox, Slider : a Label and a TrackBar, RangeSlider : a small two-thumb slider).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    // With CheckBoxStyle RadioButton it behaves like a radio button: checking it unchecks the
    // RadioButton-style CheckBoxX siblings, and a click does not uncheck it.
    public class CheckBoxX : CheckBox
    {
        private eCheckBoxStyle checkBoxStyle = eCheckBoxStyle.CheckBox;

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        /// <summary>
        /// Style and BackgroundStyle are stored but never read in this stub, so they change nothing
        /// on screen; in DotNetBar they select and adjust the control's visual style.
        /// </summary>
        public eDotNetBarStyle Style { get; set; }
        public object CheckValue { get; set; }

        public eCheckBoxStyle CheckBoxStyle
        {
            get { return checkBoxStyle; }
            set
            {
                checkBoxStyle = value;
                AutoCheck = value != eCheckBoxStyle.RadioButton;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (checkBoxStyle == eCheckBoxStyle.RadioButton && !Checked)
                Checked = true;
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && checkBoxStyle == eCheckBoxStyle.RadioButton && Parent != null)
            {
                foreach (Control sibling in Parent.Controls)
                {
                    CheckBoxX other = sibling as CheckBoxX;
                    if (other != null && other != this && other.checkBoxStyle == eCheckBoxStyle.RadioButton)
                        other.Checked = false;
                }
            }
            base.OnCheckedChanged(e);
        }
    }

    // Owner-drawn items: a DevComponents.Editors.ComboItem shows its Image before its text;
    // any other item shows its text (GetItemText, so DisplayMember applies).
    public class ComboBoxEx : ComboBox
    {
        public ImageList Images { get; set; }
        public eDotNetBarStyle Style { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                Rectangle bounds = e.Bounds;
                Image image = (item as DevComponents.Editors.ComboItem)?.Image;
                if (image != null)
                {
                    int height = Math.Min(image.Height, bounds.Height);
                    int width = image.Height > 0 ? image.Width * height / image.Height : image.Width;
                    e.Graphics.DrawImage(image, bounds.X + 2, bounds.Y + (bounds.Height - height) / 2, width, height);
                    bounds.X += width + 6;
                    bounds.Width -= width + 6;
                }
                TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font, bounds, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    public class DataGridViewX : DataGridView
    {
    }

    // A titled group of controls; GroupBox shows the title (Text) and the frame.
    public class GroupPanel : GroupBox
    {
        /// <summary>
        /// These colour and style properties are stored but never read here, so a plain GroupBox is
        /// drawn; DotNetBar's GroupPanel paints its background and border from them.
        /// </summary>
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color DisabledBackColor { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();
    }

    // Enter in the single-line box beeps in WinForms; PreventEnterBeep swallows that key press.
    public class TextBoxX : TextBox
    {
        public ElementStyle Border { get; } = new ElementStyle();
        public bool PreventEnterBeep { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (PreventEnterBeep && e.KeyChar == '\r')
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }

    // A label of LabelWidth pixels showing Text, then a TrackBar holding Value and Maximum.
    public class Slider : Control
    {
        private readonly Label label = new Label();
        private readonly TrackBar trackBar = new TrackBar();

        public event EventHandler ValueChanged;

        public Slider()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            trackBar.AutoSize = false;
            trackBar.TickStyle = TickStyle.None;
            trackBar.Maximum = 100;
            trackBar.Dock = DockStyle.Fill;
            trackBar.ValueChanged += (sender, e) => ValueChanged?.Invoke(this, EventArgs.Empty);
            label.AutoSize = false;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Dock = DockStyle.Left;
            label.Width = 38;
            // The Fill control goes first: docking lays out the last-added control first.
            Controls.Add(trackBar);
            Controls.Add(label);
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }

        public int LabelWidth
        {
            get { return label.Width; }
            set { label.Width = value; }
        }

        public int Maximum
        {
            get { return trackBar.Maximum; }
            set { trackBar.Maximum = value; }
        }

        public int Value
        {
            get { return trackBar.Value; }
            set { trackBar.Value = Math.Max(trackBar.Minimum, Math.Min(trackBar.Maximum, value)); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            label.Text = Text;
            base.OnTextChanged(e);
        }
    }

    // Two thumbs on one track choose Value.Min and Value.Max within Minimum..Maximum; dragging a
    // thumb changes Value and raises ValueChanged.
    public class RangeSlider : Control
    {
        private const int ThumbWidth = 8;
        private int minimum = 0;
        private int maximum = 100;
        private RangeValue value = new RangeValue(0, 100);
        private int dragThumb = -1; // 0 = Min thumb, 1 = Max thumb

        public event EventHandler ValueChanged;

        public RangeSlider()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.UserPaint, true);
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
        public bool FocusCuesEnabled { get; set; }
        /// <summary>
        /// TicksVisible, ShowRangeTooltip and RangeTooltipFormat are stored but never read in this
        /// stub, so no ticks or tooltip appear; DotNetBar's RangeSlider draws ticks and shows a
        /// formatted range tooltip when they are set.
        /// </summary>
        public bool TicksVisible { get; set; }
        public bool ShowRangeTooltip { get; set; }
        public string RangeTooltipFormat { get; set; }

        public int Minimum
        {
            get { return minimum; }
            set
            {
                minimum = value;
                if (maximum < minimum)
                    maximum = minimum;
                Value = this.value;
                Invalidate();
            }
        }

        public int Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                if (minimum > maximum)
                    minimum = maximum;
                Value = this.value;
                Invalidate();
            }
        }

        // Kept within Minimum..Maximum, Min not above Max.
        public RangeValue Value
        {
            get { return value; }
            set
            {
                int low = Clamp(Math.Min(value.Min, value.Max));
                int high = Clamp(Math.Max(value.Min, value.Max));
                if (low == this.value.Min && high == this.value.Max)
                    return;
                this.value = new RangeValue(low, high);
                Invalidate();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private int Clamp(int v)
        {
            return Math.Max(minimum, Math.Min(maximum, v));
        }

        private int TrackLength
        {
            get { return Math.Max(1, ClientSize.Width - ThumbWidth); }
        }

        private int ValueToX(int v)
        {
            if (maximum == minimum)
                return ThumbWidth / 2;
            return ThumbWidth / 2 + (int)Math.Round((double)(v - minimum) * TrackLength / (maximum - minimum));
        }

        private int XToValue(int x)
        {
            double fraction = (double)(x - ThumbWidth / 2) / TrackLength;
            return Clamp(minimum + (int)Math.Round(fraction * ((double)maximum - minimum)));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int middle = ClientSize.Height / 2;
            Rectangle track = new Rectangle(ThumbWidth / 2, middle - 2, TrackLength, 4);
            ControlPaint.DrawBorder3D(e.Graphics, track, Border3DStyle.SunkenOuter);
            int xMin = ValueToX(value.Min);
            int xMax = ValueToX(value.Max);
            e.Graphics.FillRectangle(Enabled ? SystemBrushes.Highlight : SystemBrushes.ControlDark,
                xMin, middle - 1, Math.Max(1, xMax - xMin), 2);
            ButtonState state = Enabled ? ButtonState.Normal : ButtonState.Inactive;
            int thumbHeight = Math.Min(ClientSize.Height, 18);
            int top = middle - thumbHeight / 2;
            ControlPaint.DrawButton(e.Graphics, xMin - ThumbWidth / 2, top, ThumbWidth, thumbHeight, state);
            ControlPaint.DrawButton(e.Graphics, xMax - ThumbWidth / 2, top, ThumbWidth, thumbHeight, state);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            int xMin = ValueToX(value.Min);
            int xMax = ValueToX(value.Max);
            int toMin = Math.Abs(e.X - xMin);
            int toMax = Math.Abs(e.X - xMax);
            if (toMin == toMax)
                dragThumb = e.X < xMin ? 0 : 1;
            else
                dragThumb = toMin < toMax ? 0 : 1;
            Capture = true;
            MoveThumb(e.X);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragThumb >= 0)
                MoveThumb(e.X);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragThumb = -1;
            Capture = false;
        }

        private void MoveThumb(int x)
        {
            int v = XToValue(x);
            if (dragThumb == 0)
                Value = new RangeValue(Math.Min(v, value.Max), value.Max);
            else
                Value = new RangeValue(value.Min, Math.Max(v, value.Min));
        }
    }
}
