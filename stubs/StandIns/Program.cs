// Stand-in for the outside framework's program base class and exception popup: it routes the
// UI thread's and unhandled exceptions to HandleException and shows the main form.
using System;
using System.Threading;
using System.Windows.Forms;
using WelmeVio.Diagnostics;
using WelmeVio.Logging;

namespace WelmeVio {
    public enum ExceptionCatchMethod {
        ThreadException,
        UnhandledException
    }
}

namespace WelmeVio.BackupAssist {
    public abstract class BackupAssistExceptionCatchingProgram {
        /// <summary>
        /// Shows the form that CreateMainForm returns until it closes; nothing when it is null.
        /// </summary>
        public void Run() {
            Application.ThreadException += OnThreadException;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            try {
                Form form = CreateMainForm();
                if(form != null) {
                    Application.Run(form);
                }
            } finally {
                Application.ThreadException -= OnThreadException;
                AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
            }
        }

        protected abstract Form CreateMainForm();

        protected virtual void HandleException(ExceptionCatchMethod method, string exceptionTypeDescription, object exceptionObject) {
            EventLog.LogError(ErrorLevel.Error, "exceptions", method.ToString(), exceptionTypeDescription, exceptionObject as Exception);
        }

        private void OnThreadException(object sender, ThreadExceptionEventArgs e) {
            HandleException(ExceptionCatchMethod.ThreadException, "UI thread exception", e.Exception);
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e) {
            HandleException(ExceptionCatchMethod.UnhandledException, "Unhandled exception", e.ExceptionObject);
        }
    }
}

namespace WelmeVio.BackupAssist.Diagnostics.UI {
    /// <summary>
    /// A dialog with the exception's messages.
    /// </summary>
    public class ExceptionPopup : Form {
        public ExceptionPopup(Exception exception) {
            var textMessages = new TextBox();
            textMessages.Multiline = true;
            textMessages.ReadOnly = true;
            textMessages.Dock = DockStyle.Fill;
            textMessages.Text = exception.GetAllMessages();

            var buttonOk = new Button();
            buttonOk.Text = "OK";
            buttonOk.Dock = DockStyle.Bottom;
            buttonOk.DialogResult = DialogResult.OK;

            this.Text = "Error";
            this.ClientSize = new System.Drawing.Size(420, 180);
            this.StartPosition = FormStartPosition.CenterParent;
            this.AcceptButton = buttonOk;
            this.Controls.Add(textMessages);
            this.Controls.Add(buttonOk);
        }
    }
}
