using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.InstallerApplication.Controls
{
  /// <summary>
  /// This class encapsulates the standard .net label and keeps its font size dpi independent
  /// </summary>
  
  [ComVisible(false)]
  public class Label : System.Windows.Forms.Label
  {
    /// <summary>
    /// Label whose Font setter converts every assigned font through the DPI-independent size.
    /// </summary>
    public Label()
    {
    }    
    public override Font Font
    {
      get { return base.Font; }
      set
      {
        // A new Font is built on each assignment; unit, family and style are kept.
        base.Font = GetFont(value);
        // Only the height follows the font; the width stays as it was.
        this.Size = new Size(this.Size.Width, base.Font.Height);  // ensures, that the size is dpi independent too
      }
    }
    private Font GetFont(Font FontIn)
    {
      return new Font(FontIn.FontFamily, WindowsTools.GetDPIIndependentFontSize(FontIn.Size), FontIn.Style, FontIn.Unit);
    }
  }
}
