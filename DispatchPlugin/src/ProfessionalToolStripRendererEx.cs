using System.Drawing;
using System.Windows.Forms;

namespace ToolStripRendererEx
{
    /// <summary>
    /// The renderer of every tool strip and menu of the program (ToolStripManager.Renderer): the
    /// professional renderer in the console's dark colours.
    /// </summary>
    public class ProfessionalToolStripRendererEx : ToolStripProfessionalRenderer
    {
        public ProfessionalToolStripRendererEx()
            : base(new DarkColorTable())
        {
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            e.TextColor = e.Item.Enabled ? ColorTranslator.FromHtml("#acb3ea") : ColorTranslator.FromHtml("#7a7fac");
            base.OnRenderItemText(e);
        }

        private class DarkColorTable : ProfessionalColorTable
        {
            public override Color ToolStripDropDownBackground { get { return Color.FromArgb(47, 50, 76); } }
            public override Color ImageMarginGradientBegin { get { return Color.FromArgb(47, 50, 76); } }
            public override Color ImageMarginGradientMiddle { get { return Color.FromArgb(47, 50, 76); } }
            public override Color ImageMarginGradientEnd { get { return Color.FromArgb(47, 50, 76); } }
            public override Color MenuItemSelected { get { return Color.FromArgb(78, 82, 129); } }
            public override Color MenuItemBorder { get { return Color.FromArgb(78, 82, 129); } }
            public override Color MenuBorder { get { return Color.FromArgb(26, 28, 41); } }
        }
    }
}
