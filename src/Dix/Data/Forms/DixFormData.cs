using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Data
{
    /// <summary>
    /// A text shown on a page (caption, message line).
    /// </summary>
    [ComVisible(false)]
    public class DixTextData
    {
        public string Text = "";
    }

    /// <summary>
    /// The last progress reported to a context.
    /// </summary>
    [ComVisible(false)]
    public class DixProgressData
    {
        public int Percent;
        public string Message = "";

        public void SetProgress(int percent, string msg)
        {
            Percent = percent;
            Message = msg;
        }
    }

    /// <summary>
    /// What the states tell the page they show: one instance per state context, written by the
    /// states (Forms) and read by the pages (GetFormData&lt;DixFormData&gt;()).
    /// </summary>
    [ComVisible(false)]
    public class DixFormData
    {
        public DixTextData Caption = new DixTextData();
        public List<DixTextData> Messages = new List<DixTextData> { new DixTextData() };
        public DixSoftKeyBarData SoftKeys = new DixSoftKeyBarData();
        public DixProgressData Progress = new DixProgressData();
        public object Data;
        public string HelpID = "";
        public string HelpBaseHref = "";

        public void Clear()
        {
            Caption.Text = "";
            foreach (DixTextData message in Messages)
            {
                message.Text = "";
            }
            SoftKeys.Clear();
            Progress.SetProgress(0, "");
            Data = null;
        }
    }
}
