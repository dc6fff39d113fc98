/*
 * Shows message boxes whose title joins the application name with a French word for the dialog
 * type, and whose icon matches that type. Each overload that takes a DialogTypes builds its title
 * and icon through the two private helpers. The overload that takes an Exception opens an
 * exception viewer dialog instead and returns its result. When no buttons are given, Question gets
 * Yes and No, and every other type gets OK.
 */
using System;
using System.Windows.Forms;

namespace BrideLor.UI
{
    /// <summary>
    /// The style of any message box used in the application
    /// </summary>
    public static class MessageBoxGh
    {
        public enum DialogTypes
        {
            Information,
            Question,
            Warning,
            Error
        }

        #region helper

        private static String getDialogTypeTitle(DialogTypes dialogType)
        {
            // A null or empty application name drops the prefix; for example, the name "App" with
            // Warning gives "App - Attention", and no name gives just "Attention".
            String appName = String.IsNullOrEmpty(Utils.ApplicationName) ? String.Empty : String.Format("{0} - ", Utils.ApplicationName);
            String titleDialogBoxString = null;
            switch (dialogType)
            {
                case DialogTypes.Error:
                    titleDialogBoxString = "Erreur";            break;
                case DialogTypes.Information:
                    titleDialogBoxString = "Information";       break;
                case DialogTypes.Question:
                    titleDialogBoxString = "Question";          break;
                case DialogTypes.Warning:
                    titleDialogBoxString = "Attention";         break;
                // Reached only for a value outside the four members, such as a cast integer, which
                // gets the generic title.
                default:
                    titleDialogBoxString = "Message";           break;
            }
            return String.Format("{0}{1}", appName, titleDialogBoxString);
        }

        private static MessageBoxIcon getDialogTypeIcon(DialogTypes dialogType)
        {
            switch (dialogType)
            {
                case DialogTypes.Error:
                    // Hand is the stop-sign icon, used here for errors.
                    return MessageBoxIcon.Hand;
                case DialogTypes.Information:
                    return MessageBoxIcon.Information;
                case DialogTypes.Question:
                    return MessageBoxIcon.Question;
                case DialogTypes.Warning:
                    return MessageBoxIcon.Warning;
                default:
                    // An undefined type gets no icon.
                    return MessageBoxIcon.None;
            }
        }

        #endregion helper

        /// <summary>
        /// Displays the BrideLor-modified <see cref="MessageBoxGh"/> with the specified message and dialog type.
        /// </summary>
        public static DialogResult Show(String message, DialogTypes dialogType, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            // defaultButton chooses which button has focus when the box opens.
            return MessageBox.Show(message, getDialogTypeTitle(dialogType), buttons, getDialogTypeIcon(dialogType), defaultButton);
        }

        #region overloads

        /// <summary>
        /// Displays the BrideLor-modified <see cref="MessageBoxGh"/> with the specified message and dialog type.
        /// </summary>
        public static DialogResult Show(String message, DialogTypes dialogType, MessageBoxButtons buttons)
        {
            // Behaves like the four-argument overload with the first button as the default.
            return MessageBox.Show(message, getDialogTypeTitle(dialogType), buttons, getDialogTypeIcon(dialogType), MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Displays the BrideLor-modified <see cref="ExceptionViewerDialog"/> with the specified message and exception.
        /// </summary>
        public static DialogResult Show(String message, Exception exception)
        {
            // The using block disposes the dialog after ShowDialog returns, because a form shown
            // modally is not disposed when it closes.
            using (BrideLor.UI.Exceptions.ExceptionViewerDialog dialog = new BrideLor.UI.Exceptions.ExceptionViewerDialog(exception, message))
                return dialog.ShowDialog();
        }

        public static DialogResult Show(String message, DialogTypes dialogType)
        {
          // OK also serves as the fallback for undefined values, so only Question changes the
          // buttons.
          MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
          switch (dialogType)
          {
            case DialogTypes.Information:
              messageBoxButtons = MessageBoxButtons.OK;
              break;
            case DialogTypes.Question:
              messageBoxButtons = MessageBoxButtons.YesNo;
              break;
            case DialogTypes.Warning:
              messageBoxButtons = MessageBoxButtons.OK;
              break;
            case DialogTypes.Error:
              messageBoxButtons = MessageBoxButtons.OK;
              break;
            default:
              break;
          }
          // No default button is passed, so MessageBox gives focus to the first button.
          return MessageBox.Show(message,getDialogTypeTitle(dialogType),messageBoxButtons,getDialogTypeIcon(dialogType));
        }

        #endregion overloads
    }
}
