// Stand-in for the Windows Media Player ActiveX control and its type library (a renderer, not
// rebuilt here). It takes the members the home screen calls; no video is decoded: setting URL to a
// file that exists reports that playback started and shows the file's name.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPaused = 2,
        wmppsPlaying = 3
    }

    public class IWMPSettings
    {
        /// <summary>
        /// Sets a play mode such as "loop".
        /// </summary>
        public void setMode(string bstrMode, bool varfMode)
        {
        }
    }
}

namespace AxWMPLib
{
    public class _WMPOCXEvents_PlayStateChangeEvent
    {
        public int newState;

        public _WMPOCXEvents_PlayStateChangeEvent(int newState)
        {
            this.newState = newState;
        }
    }

    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);

    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private string url = string.Empty;

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;

        public AxHost.State OcxState { get; set; }

        public string uiMode { get; set; }

        public bool stretchToFit { get; set; }

        public WMPLib.IWMPSettings settings { get; } = new WMPLib.IWMPSettings();

        public string URL
        {
            get { return url; }
            set
            {
                url = value;
                Text = Path.GetFileName(value);
                if (File.Exists(value) && PlayStateChange != null)
                    PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent((int)WMPLib.WMPPlayState.wmppsPlaying));
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
