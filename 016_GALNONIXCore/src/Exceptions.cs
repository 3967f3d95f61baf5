/*
 * Shows error dialogs for an unhandled exception, a rejected command line, or a command-line path
 * that does not exist. Each method builds its caption from the product name, the literal " java "
 * and a localized resource string, then shows one OK-only MessageBox with the stop icon.
 */
using System;
using System.Windows.Forms;

namespace GALNONIX.Core {
    public static class Exceptions {
        public static void ShowDetails(Exception ex) {
            string text = Application.ProductName + " java " + Properties.Resources.jExceptionCaption;
            // ex.ToString() supplies type, message and stack trace, placed after a blank line.
            MessageBox.Show(Properties.Resources.ExceptionMessage + Environment.NewLine + Environment.NewLine + ex.ToString(), text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        public static void ShowBadCommandline(string commandLine) {
            string text = Application.ProductName + " java " + Properties.Resources.javaFatalErrorCaption;
            MessageBox.Show(Properties.Resources.javaBadCommandLineError + Environment.NewLine + Environment.NewLine + commandLine, text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        public static void CommandLinePathDoesNotExist(string path, string commandline) {
            string text = Application.ProductName + " java " + Properties.Resources.javaFatalErrorCaption;
            // The missing path and the full command line each get their own labeled block.
            MessageBox.Show(Properties.Resources.pathNotFoundCommandLine + Environment.NewLine + Environment.NewLine + Properties.Resources.missingPath + ": " + path + Environment.NewLine + Environment.NewLine + Properties.Resources.commandLine + ": " + commandline, text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}
