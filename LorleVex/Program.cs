/*
 * Starts the scanner and runs the main menu only after a good sign-in; whichever way the sign-in
 * ended, it then stops the scanner and disposes SqlHelper.
 */
using System;
using System.Windows.Forms;
using BarcodeScanner;

namespace LorleVex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Scanner.getScanner().Init();
            Scanner.getScanner().StartRead();

            LoginForm login = new LoginForm(null, true);
            login.ShowDialog();
            login.Dispose();
            // Back at the start leaves the program.
            if (!login.back)
            {
                Application.Run(new MainMenuForm(login.user));
            }

            Scanner.getScanner().StopRead();
            SqlHelper.Dispose();
        }
    }
}
