// Stand-in for DevComponents.DotNetBar (commercial WinForms control library): only the members
// GW_Model's dialogs use, each on the nearest WinForms control (Office2007Form : Form,
// ButtonX : Button, LabelX : Label, PanelEx : Panel, ColorPickerButton : ButtonX with a
// ColorDialog, TabControl : Control with a painted tab strip over its tab panels).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class Office2007Form : Form
    {
    }

    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }

    // A button that lets the user pick a colour (here with the standard ColorDialog) and
    // paints the selected colour into SelectedColorImageRectangle of its image.
    public class ColorPickerButton : ButtonX
    {
        private Color selectedColor = Color.Empty;

        public event EventHandler SelectedColorChanged;

        public Rectangle SelectedColorImageRectangle { get; set; }
        public Color SymbolColor { get; set; }

        public Color SelectedColor
        {
            get { return selectedColor; }
            set
            {
                if (selectedColor == value)
                    return;
                selectedColor = value;
                Invalidate();
                SelectedColorChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.FullOpen = true;
                if (!selectedColor.IsEmpty)
                    dialog.Color = selectedColor;
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                    SelectedColor = dialog.Color;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (selectedColor.IsEmpty)
                return;
            Rectangle swatch;
            if (Image != null && !SelectedColorImageRectangle.IsEmpty)
            {
                // The image is drawn centred; the rectangle is given in image coordinates.
                swatch = SelectedColorImageRectangle;
                swatch.Offset((Width - Image.Width) / 2, (Height - Image.Height) / 2);
            }
            else
            {
                swatch = ClientRectangle;
                swatch.Inflate(-4, -4);
            }
            Rectangle inner = ClientRectangle;
            inner.Inflate(-2, -2);
            swatch.Intersect(inner);
            if (swatch.Width <= 0 || swatch.Height <= 0)
                return;
            using (SolidBrush brush = new SolidBrush(Enabled ? selectedColor : ControlPaint.Light(selectedColor)))
                e.Graphics.FillRectangle(brush, swatch);
        }
    }

    public class LabelX : Label
    {
        public LabelX()
        {
            TextAlign = ContentAlignment.MiddleLeft;
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
    }

    public class PanelEx : Panel
    {
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color DisabledBackColor { get; set; }
        public ItemStyle Style { get; } = new ItemStyle();
    }

    public struct RangeValue
    {
        public RangeValue(int min, int max)
        {
            Min = min;
            Max = max;
        }

        public int Min { get; set; }
        public int Max { get; set; }
    }

    // One tab of a TabControl; AttachedControl is the panel shown while the tab is selected.
    public class TabItem : Component
    {
        private Control attachedControl;
        private string text;

        public TabItem(IContainer container)
        {
            container?.Add(this);
        }

        internal TabControl Owner { get; set; }

        public string Name { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                Owner?.Invalidate();
            }
        }

        public Control AttachedControl
        {
            get { return attachedControl; }
            set
            {
                attachedControl = value;
                Owner?.UpdateTabs();
            }
        }
    }

    public class TabsCollection : CollectionBase
    {
        private readonly TabControl owner;

        internal TabsCollection(TabControl owner)
        {
            this.owner = owner;
        }

        internal TabItem this[int index]
        {
            get { return (TabItem)List[index]; }
        }

        public int Add(TabItem tab)
        {
            return List.Add(tab);
        }

        protected override void OnValidate(object value)
        {
            if (!(value is TabItem))
                throw new ArgumentException("Only TabItem objects can be added.", nameof(value));
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((TabItem)value).Owner = owner;
            owner.UpdateTabs();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            ((TabItem)value).Owner = null;
            owner.UpdateTabs();
        }
    }

    // Tab strip painted along the top; the tab panels (TabControlPanel, docked Fill) lie below
    // it, and only the selected tab's AttachedControl is visible. A click on a tab selects it.
    public class TabControl : Control, ISupportInitialize
    {
        private const int StripHeight = 26;
        private int selectedTabIndex = -1;
        private bool initializing;

        public TabControl()
        {
            Tabs = new TabsCollection(this);
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.UserPaint, true);
        }

        public TabsCollection Tabs { get; }
        /// <summary>
        /// Only held: tabs here cannot be dragged into a new order, whereas the DotNetBar
        /// TabControl lets the user drag tabs to reorder them when this is true.
        /// </summary>
        public bool CanReorderTabs { get; set; }
        public Font SelectedTabFont { get; set; }
        /// <summary>
        /// Only held: tabs are laid out left to right at their text width with no navigation box,
        /// so tabs past the right edge are clipped and cannot be clicked, unlike the DotNetBar
        /// layout of this name, which adds navigation buttons for them.
        /// </summary>
        public eTabLayoutType TabLayoutType { get; set; }

        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            set
            {
                selectedTabIndex = value;
                UpdateTabs();
            }
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                Size size = ClientSize;
                return new Rectangle(0, StripHeight, size.Width, Math.Max(0, size.Height - StripHeight));
            }
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            UpdateTabs();
        }

        internal void UpdateTabs()
        {
            if (initializing)
                return;
            for (int i = 0; i < Tabs.Count; i++)
            {
                Control attached = Tabs[i].AttachedControl;
                if (attached != null)
                    attached.Visible = i == selectedTabIndex;
            }
            Invalidate();
        }

        private Rectangle[] GetTabBounds(Graphics g)
        {
            Rectangle[] bounds = new Rectangle[Tabs.Count];
            int x = 2;
            for (int i = 0; i < Tabs.Count; i++)
            {
                Font font = i == selectedTabIndex && SelectedTabFont != null ? SelectedTabFont : Font;
                int width = TextRenderer.MeasureText(g, Tabs[i].Text ?? "", font).Width + 16;
                bounds[i] = new Rectangle(x, 2, width, StripHeight - 2);
                x += width;
            }
            return bounds;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle[] bounds = GetTabBounds(e.Graphics);
            for (int i = 0; i < bounds.Length; i++)
            {
                bool selected = i == selectedTabIndex;
                Font font = selected && SelectedTabFont != null ? SelectedTabFont : Font;
                e.Graphics.FillRectangle(selected ? SystemBrushes.Window : SystemBrushes.Control, bounds[i]);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds[i].X, bounds[i].Y, bounds[i].Width - 1, bounds[i].Height);
                TextRenderer.DrawText(e.Graphics, Tabs[i].Text ?? "", font, bounds[i], ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            }
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, StripHeight - 1, Width, StripHeight - 1);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || e.Y >= StripHeight)
                return;
            using (Graphics g = CreateGraphics())
            {
                Rectangle[] bounds = GetTabBounds(g);
                for (int i = 0; i < bounds.Length; i++)
                {
                    if (bounds[i].Contains(e.Location))
                    {
                        SelectedTabIndex = i;
                        break;
                    }
                }
            }
        }
    }

    public class TabControlPanel : PanelEx
    {
        public TabItem TabItem { get; set; }
    }
}
