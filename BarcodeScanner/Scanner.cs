/*
 * Wraps one Honeywell DecodeControl behind a lazily created shared instance and turns successful
 * decodes into barcode events on GenericScanner. Init must succeed before StartRead, which
 * attaches the decode handler and connects. StopRead disconnects, detaches and disposes the
 * control, so reading again needs another Init.
 */
using System;
using Honeywell.DataCollection;
using Honeywell.DataCollection.WinCE;
using Honeywell.DataCollection.Decoding;
using Honeywell.DataCollection.WinCE.Decoding;
using CYBEREL.Common.Lib.Helpers;
using static GenericBarcode.GenericBarcode;

namespace BarcodeScanner
{
    public class Scanner
    {
        static private Scanner _scanner = null;
        private DecodeControl _control = null;

        /// <summary>
        /// Creates the instance on the first call and returns the same one afterward, but does not
        /// call Init.
        /// </summary>
        static public Scanner getScanner()
        {
            if (_scanner == null)
            {
                _scanner = new Scanner();
            }
            return _scanner;
        }

        public bool Init()
        {
           // Once Init has succeeded, later calls return true and leave the existing control's
           // settings unchanged.
           if (_control != null)
               return true;
          
            try
            {
                _control = new DecodeControl();
                _control.AutoScan = true;
                 _control.EnableSymbology(SymID.SYM_ALL, true);
                _control.LightsMode = ScanLightsMode.ILLUM_AIM_ON;
                _control.AutoSounds = true;
            }
            catch (Exception ex)
            {
                LogHelper.Instance.logMessage("BARCODE: FATAL ERROR: ", ex);
                // A control that failed its settings is dropped, so the next Init builds a new one.
                if (_control != null)
                    _control.Dispose();
                _control = null;
                return false;
            }
            return true;
        }

        public void StartRead()
        {
            if (_control == null)
                return;
            _control.DecodeEvent += new DecodeControl.DecodeEventHandler(control_DecodeEvent);
            _control.Connect();
        }

        public void StopRead()
        {
            if (_control == null)
                return;
            _control.CancelScanBarcode();
            _control.Disconnect();
            // Detaching works with a new delegate instance because delegates compare equal by
            // target and method.
            _control.DecodeEvent -= new DecodeControl.DecodeEventHandler(control_DecodeEvent);
            _control.Dispose();          
            _control = null;
        }

        void control_DecodeEvent(object sender, Honeywell.DataCollection.Decoding.DecodeBase.DecodeEventArgs e)
        {
            // Any result other than SUCCESS is dropped, so only decoded text reaches listeners.
            if (e.DecodeResults.rResult == Result.SUCCESS)
            {
                GenericScanner.Instance.DoBarcodeReaded(new BarcodeEventArgs(e.DecodeResults.pchMessage));
            }
        }
    }
}
