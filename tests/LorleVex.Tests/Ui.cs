using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LorleVex.Tests
{
    /// <summary>
    /// One action on the topmost open form, taken once that form fits.
    /// </summary>
    public class Step
    {
        public Func<Form, bool> Fits;
        public Action<Form> Act;
    }

    /// <summary>
    /// Drives the real forms: a WinForms timer on the test thread keeps ticking inside every modal
    /// loop (ShowDialog, MessageBox) and plays the steps in order on the topmost form.
    /// </summary>
    public static class Ui
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static Step On<T>(Action<T> act, Func<T, bool> ready = null) where T : Form
        {
            return new Step { Fits = f => f is T && (ready == null || ready((T)f)), Act = f => act((T)f) };
        }

        /// <summary>
        /// Answers the open message box; its text is added to texts.
        /// </summary>
        public static Step Box(DialogResult answer, List<string> texts = null)
        {
            return new Step
            {
                Fits = f => f.GetType().Name == "MessageBoxForm",
                Act = f =>
                {
                    if (texts != null)
                        texts.Add((string)f.GetType().GetField("msgbox_text", Private).GetValue(f));
                    f.DialogResult = answer;
                }
            };
        }

        public static T Get<T>(Form form, string field)
        {
            return (T)form.GetType().GetField(field, Private).GetValue(form);
        }

        public static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        public static void Type(Form form, string textBox, string text)
        {
            Get<TextBox>(form, textBox).Text = text;
        }

        /// <summary>
        /// Raises KeyDown on the control, as a key press on it does.
        /// </summary>
        public static void Key(Control control, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", Private).Invoke(control, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>
        /// Runs start, which opens the first form modally, while the steps are played; fails when
        /// a step throws or nothing fits for 20 s, closing every open form.
        /// </summary>
        public static void Drive(Action start, params Step[] steps)
        {
            Exception failure = null;
            int next = 0;
            bool pending = false;
            DateTime deadline = DateTime.Now.AddSeconds(20);
            Action<Exception> fail = ex =>
            {
                failure = failure ?? ex;
                // Forms closed here skip their own way out, so their scan handlers go as well.
                typeof(GenericBarcode.GenericBarcode.GenericScanner).GetField("BarcodeReaded", Private).SetValue(GenericBarcode.GenericBarcode.GenericScanner.Instance, null);
                foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToList())
                    f.Close();
            };
            ThreadExceptionEventHandler onError = (s, e) => fail(e.Exception);
            Application.ThreadException += onError;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 20;
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (pending || failure != null)
                    return;
                if (top != null && next < steps.Length && steps[next].Fits(top))
                {
                    Step step = steps[next++];
                    pending = true;
                    deadline = DateTime.Now.AddSeconds(20);
                    top.BeginInvoke((MethodInvoker)(() =>
                    {
                        pending = false;
                        try
                        {
                            step.Act(top);
                        }
                        catch (Exception ex)
                        {
                            fail(ex);
                        }
                    }));
                }
                else if (DateTime.Now > deadline)
                    fail(new TimeoutException("Step " + next + " did not fit; open: " + (top == null ? "none" : top.GetType().Name)));
            };
            timer.Start();
            try
            {
                start();
            }
            finally
            {
                timer.Dispose();
                Application.ThreadException -= onError;
            }
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            Assert.Equal(steps.Length, next);
        }
    }

    /// <summary>
    /// Standard input for the device stand-in: each scanned code is one line.
    /// </summary>
    public class ScanInput : TextReader
    {
        readonly BlockingCollection<string> _lines = new BlockingCollection<string>();

        public void Scan(string code)
        {
            _lines.Add(code);
        }

        public override string ReadLine()
        {
            return _lines.Take();
        }
    }
}
