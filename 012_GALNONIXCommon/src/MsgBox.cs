/*
 * Static helpers that show modal Windows Forms message boxes built from localized resource format
 * strings. Each method fills its format with the file name, Environment.NewLine and exception
 * text. It then shows the box with fixed buttons and icon, and returns nothing, a bool for Yes, or
 * the raw DialogResult. The argument order differs per method, so the numbered placeholders in
 * each resource string must match the order passed here.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GALNONIX.Common.Properties;

namespace GALNONIX.Common
{
    public static class MsgBox
    {
        /// <summary>
        /// Returns true only when the user picks Yes. In the message format, {0} receives the line
        /// break and {1} the file name.
        /// </summary>
        public static bool PromptDeleteFile(FileSystemInfo file)
        {
            return MessageBox.Show(string.Format(Resources.MsgBox_PromptDeleteFile_Message,
                                                               Environment.NewLine,
                                                               file.Name),
                                   Resources.MsgBox_PromptDeleteFile_Title,
                                   MessageBoxButtons.YesNo,
                                   MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Like PromptDeleteFile but with the warning icon and the opposite argument order: {0} is
        /// the file name and {1} the line break.
        /// </summary>
        public static bool PromptOverwriteFile(FileSystemInfo file)
        {
            return MessageBox.Show(string.Format(Resources.MsgBox_PromptOverwriteFile_Message,
                                                               file.Name,
                                                               Environment.NewLine),
                                   Resources.MsgBox_PromptOverwriteFile_Title,
                                   MessageBoxButtons.YesNo,
                                   MessageBoxIcon.Exclamation) == DialogResult.Yes;
        }

        /// <summary>
        /// Shows an error box and waits for OK. {0} is the file name, {1} a line break and {2} the
        /// exception message; the stack trace is not shown.
        /// </summary>
        public static void ReadFileFail(FileInfo file, Exception ex)
        {
            MessageBox.Show(string.Format(Resources.MsgBox_ReadFileFail_Message,
                                                        file.Name,
                                                        Environment.NewLine,
                                                        ex.Message),
                             Resources.MsgBox_ReadFileFail_Title,
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Error);
        }

        public static void SaveFileFail(FileInfo file, Exception ex)
        {
            MessageBox.Show(string.Format(Resources.MsgBox_SaveFileFail_Message,
                                                        file.Name,
                                                        Environment.NewLine,
                                                        ex.Message),
                             Resources.MsgBox_SaveFileFail_Title,
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Error);
        }

        /// <summary>
        /// Fills eight placeholders: {0}-{2} and {4}-{6} are line breaks, {3} is the exception
        /// message and {7} its stack trace. The Abort, Retry or Ignore choice is returned
        /// unchanged, so the caller decides how to continue.
        /// </summary>
        public static DialogResult ThreadExceptionDialog(string title, Exception ex)
        {
            return MessageBox.Show(string.Format(Resources.MsgBox_ThreadExceptionDialog_Message,
                                                               Environment.NewLine,
                                                               Environment.NewLine,
                                                               Environment.NewLine,
                                                               ex.Message,
                                                               Environment.NewLine,
                                                               Environment.NewLine,
                                                               Environment.NewLine,
                                                               ex.StackTrace),
                                   title,
                                   MessageBoxButtons.AbortRetryIgnore,
                                   MessageBoxIcon.Error);
        }
    }
}
