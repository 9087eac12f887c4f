// Device stand-in for the Honeywell decoder SDK of the handheld terminal: not the vendor's code.
// It holds only the members that BarcodeScanner.Scanner calls. While connected, each line of the
// program's standard input is one good read, raised as DecodeEvent on the UI thread.
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Honeywell.DataCollection
{
    public enum Result { SUCCESS, FAILURE }
}

namespace Honeywell.DataCollection.WinCE
{
    public enum ScanLightsMode { ILLUM_AIM_ON }
}

namespace Honeywell.DataCollection.Decoding
{
    public enum SymID { SYM_ALL }

    public class DecodeBase
    {
        public class DecodeResult
        {
            public Result rResult;
            public string pchMessage;
        }

        public class DecodeEventArgs : EventArgs
        {
            public DecodeResult DecodeResults = new DecodeResult();
        }
    }
}

namespace Honeywell.DataCollection.WinCE.Decoding
{
    using Honeywell.DataCollection.Decoding;

    public class DecodeControl : IDisposable
    {
        public delegate void DecodeEventHandler(object sender, DecodeBase.DecodeEventArgs e);
        public event DecodeEventHandler DecodeEvent;

        public bool AutoScan { get; set; }
        public ScanLightsMode LightsMode { get; set; }
        public bool AutoSounds { get; set; }

        private volatile bool _connected;
        private Control _invoker;

        public void EnableSymbology(SymID symbology, bool enable)
        {
        }

        /// <summary>
        /// Reads standard input on a background thread and hands each line to the thread that
        /// connected, so a handler may touch forms and show message boxes.
        /// </summary>
        public void Connect()
        {
            _connected = true;
            _invoker = new Control();
            _invoker.CreateControl();
            TextReader input = Console.In;
            Thread reader = new Thread(() =>
            {
                string line;
                while (_connected && (line = input.ReadLine()) != null)
                {
                    DecodeBase.DecodeEventArgs e = new DecodeBase.DecodeEventArgs();
                    e.DecodeResults.rResult = Result.SUCCESS;
                    e.DecodeResults.pchMessage = line.Trim();
                    if (_connected)
                        _invoker.BeginInvoke((MethodInvoker)(() => { if (_connected && DecodeEvent != null) DecodeEvent(this, e); }));
                }
            });
            reader.IsBackground = true;
            reader.Start();
        }

        public void CancelScanBarcode()
        {
        }

        public void Disconnect()
        {
            _connected = false;
        }

        public void Dispose()
        {
            _connected = false;
        }
    }
}
