// Stand-in for CSharpWin.TabControlEx, an outside tab control that SalesDetailForm uses. It is a
// plain TabControl here; ArrowColor (the colour of the tab scroll arrows) is only kept.
using System.Drawing;
using System.Windows.Forms;

namespace CSharpWin
{
    public class TabControlEx : TabControl
    {
        private Color arrowColor = Color.Black;

        public Color ArrowColor
        {
            get { return arrowColor; }
            set { arrowColor = value; }
        }
    }
}
