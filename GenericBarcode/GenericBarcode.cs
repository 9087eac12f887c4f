/*
 * A single shared scanner object relays scanned codes to subscribers. A driver passes each code to
 * DoBarcodeReaded wrapped in BarcodeEventArgs, and that raises BarcodeReaded synchronously on the
 * driver's thread. The instance is created lazily on first access to Instance.
 */
using System;

namespace GenericBarcode
{
    public class GenericBarcode
    {

        #region Sigleton GenericScanner class
        public class GenericScanner
        {
            private GenericScanner()
            {
            }

            /// <summary>
            /// Volatile so a thread that skips the lock sees a fully constructed object, not a
            /// half-published reference.
            /// </summary>
            private static volatile GenericScanner _instance;
            private static object _syncRoot = new Object();

            public static GenericScanner Instance
            {
                get
                {
                    if (_instance == null)
                    {
                        lock (_syncRoot)
                        {
                            // The second null test stops two threads that both saw null from each
                            // creating an instance.
                            if (_instance == null)
                                _instance = new GenericScanner();
                        }
                    }

                    return _instance;
                }
            }


            public event BarcodeReadedHandler BarcodeReaded;

            private void OnBarcodeReaded(BarcodeEventArgs e)
            {
                // With no subscribers, a scan is silently dropped. The handlers are read once, so a
                // handler removed on another thread meanwhile cannot leave a null to call.
                BarcodeReadedHandler handler = BarcodeReaded;
                if (handler != null)
                    handler(null, e);
            }

            // Metodo diisi oleh Driver
            public void DoBarcodeReaded(BarcodeEventArgs e)
            {
                OnBarcodeReaded(e);
            }

        }
        #endregion

        #region Code Scanner

        public class BarcodeEventArgs : EventArgs
        {
            public string code;
            public BarcodeEventArgs(string code)
            {
                // Stored exactly as the driver passed it, null or empty included.
                this.code = code;
            }
        }

        public delegate void BarcodeReadedHandler(object sender, BarcodeEventArgs e);

        #endregion


    }
}
