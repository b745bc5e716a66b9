/*
 * Contact form page that pre-fills sender details from the signed-in user and a subject from the
 * passed item. When the send button is clicked it validates each field in turn and posts the
 * message through AppContactUsServiceAPI. Validation stops at the first failing field and writes
 * an error beside it; labels of later fields keep their old text until reached. The static
 * CheckISErrorORCallUs chooses the heading and is read only in the constructor, so callers set it
 * before creating the page.
 */
using System.Windows.Controls;
using System.Net.Mail;
using System.Windows;
using MelroBex.Properties;
using MelroBex.Sqlite.Engine;
using MelroBex.UserControls;
using MelroBex.Helpers;
using System.Text.RegularExpressions;
using MelroBex.Core.Models;
using MelroBex.APIs.Services;
using System.Collections.Generic;
using System.Linq;
using MelroBex.Sqlite.DataModel;
using MelroBex.APIs.Models;
using System.Windows.Input;

namespace MelroBex.Views
{
    /// <summary>
    /// Interaction logic for ContactUs.xaml
    /// </summary>
    public partial class ContactUs
    {
        /// <summary>
        /// A value of 2 shows the error heading and 1 the contact heading; any other value leaves
        /// the heading from the markup.
        /// </summary>
        public static int CheckISErrorORCallUs = 0;

        List<AppContactUs> AppContactUsList;
        public ContactUs(object data)
        {
            AppContactUsList = new List<AppContactUs>();
            InitializeComponent();
            if (CheckISErrorORCallUs == 2)
            {
                txtCurrentVersion.Text = Properties.Resources.ContactUsErorr;
            }
            else if (CheckISErrorORCallUs == 1)
            {
                txtCurrentVersion.Text = Properties.Resources.ContactWithUS;
            }


            if (GeneralSetting.User != null)
            {
                txtEmail.Text = GeneralSetting.User.Email;
                if (!string.IsNullOrEmpty(GeneralSetting.User.First_Name))
                {
                    txtName.Text = GeneralSetting.User.First_Name + " " + GeneralSetting.User.Last_Name;
                }
                txtPhoneNum.Text = GeneralSetting.User.Mobile;
            }
            // For an ayah the subject reads as the sura's translated name followed by the ayah
            // number, e.g. name (7). Translation language id 1 is used for right-to-left resources
            // and 4 otherwise. Any other data, including null, leaves the subject untouched unless
            // a Books item supplies its title.
            if (data is ayah)
            {
                int IntegerLangID;
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    IntegerLangID = 1;
                }
                else
                {
                    IntegerLangID = 4;
                }
                var _DbSets = new SqliteDContextService();
                var sura = _DbSets.sura_translations.Where(x => x.sura_id == (data as ayah).surah_id && x.language_id == IntegerLangID).FirstOrDefault();
                txtSubject.Text = sura.name + " (" + (data as ayah).ayah_number + ")";
            }
            else if (data is Books)
            {
                txtSubject.Text = (data as Books).Title;
            }
        }


        #region btn Sendmessage
        private void btnSendMessage(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtName.Text))
            {
                txt_ErrorNameMess.Text = "* " + Properties.Resources.MsgTitleReguerd;
                return;
            }
            // The current keyboard input language decides which name and country pattern applies.
            // Only eng and ara are accepted; any other layout fails validation even for valid
            // text.
            var keyboardLanguage = System.Windows.Input.InputLanguageManager.Current.CurrentInputLanguage.ThreeLetterISOLanguageName.ToString();

            // regexEN allows letters of any script plus space, dot, apostrophe and hyphen; regexAR
            // allows only characters in its two listed ranges and spaces. Both require at least
            // one character.
            Regex regexEN = new Regex(@"^[\p{L} \.'\-]+$");
            Regex regexAR = new Regex(@"^[\u0621-\u064A\u0660-\u0669 ]+$");
            if (keyboardLanguage == "eng")
            {
                if (!regexEN.IsMatch(txtName.Text))
                {
                    txt_ErrorNameMess.Text = "* " + Properties.Resources.Error;
                    return;
                }
            }
            else if (keyboardLanguage == "ara")
            {
                if (!regexAR.IsMatch(txtName.Text))
                {
                    txt_ErrorNameMess.Text = "* " + Properties.Resources.Error;
                    return;
                }
            }
            else
            {
                txt_ErrorNameMess.Text = "* " + Properties.Resources.Error;
                return;
            }
            txt_ErrorNameMess.Text = "";

            if (string.IsNullOrEmpty(txtEmail.Text))
            {
                txt_ErrorEmailMess.Text = "* " + Properties.Resources.MsgTitleReguerd;
                return;
            }
            else
            {
                Regex regexEmail = new Regex(@"^[\w-\.]+@([\w-]+\.)+[\w-]{1,15}$");
                if (!regexEmail.IsMatch(txtEmail.Text))
                {
                    txt_ErrorEmailMess.Text = "* " + Properties.Resources.Error;
                    return;
                }
                txt_ErrorEmailMess.Text = "";
            }

            if (string.IsNullOrEmpty(txtPhoneNum.Text))
            {
                txt_ErrorPhone.Text = "* " + Properties.Resources.MsgTitleReguerd;
                return;
            }
            else
            {
                // The pattern has no ^ or $ anchors, so IsMatch is true when any part of the text
                // has the shape three digits, optional separators, then two to four digits, e.g.
                // 555 1234 or 12345.
                Regex regexPhone = new Regex(@"\s*(?:\+?(\d{1,3}))?([-. (]*(\d{3})[-. )]*)?((\d{3})[-. ]*(\d{2,4})(?:[-.x ]*(\d+))?)\s*");
                if (!regexPhone.IsMatch(txtPhoneNum.Text))
                {
                    txt_ErrorPhone.Text = "* " + Properties.Resources.Error;
                    return;
                }

                txt_ErrorPhone.Text = "";
            }

            if (keyboardLanguage == "eng")
            {
                // An empty country also fails here, since both patterns need at least one
                // character.
                if (!regexEN.IsMatch(txtCountry.Text))
                {
                    txt_ErrorCountry.Text = "* " + Properties.Resources.Error;
                    return;
                }
            }
            else if (keyboardLanguage == "ara")
            {
                if (!regexAR.IsMatch(txtCountry.Text))
                {
                    txt_ErrorCountry.Text = "* " + Properties.Resources.Error;
                    return;
                }
            }
            else
            {
                txt_ErrorCountry.Text = "* " + Properties.Resources.Error;
                return;
            }
            txt_ErrorCountry.Text = "";

            if (string.IsNullOrEmpty(txtSubject.Text))
            {
                txt_ErrorSubMess.Text = "* " + Properties.Resources.MsgTitleReguerd;
                return;
            }
            txt_ErrorSubMess.Text = "";

            if (string.IsNullOrEmpty(txtMessage.Text))
            {
                txt_ErrorMessage.Text = "* " + Properties.Resources.MsgTitleReguerd;
                return;
            }
            else
            {
                // Two characters or fewer are rejected: ab fails, abc passes.
                if (txtMessage.Text.Length <= 2)
                {
                    txt_ErrorMessage.Text = "* " + Properties.Resources.MoreThan2Char;
                    return;
                }
                else
                {
                    txt_ErrorMessage.Text = "";
                }
            }
            SendMessage();
        }
        #endregion btn Sendmessage

        private void SendMessage()
        {
            // .Result blocks the UI thread until the post completes.
            var returnAPIs = new AppContactUsServiceAPI("").PostSendMessageAsync<ReturnAPIs>(txtName.Text, txtEmail.Text, txtPhoneNum.Text, txtSubject.Text, txtMessage.Text, "").Result;

            // Success needs both code 200 and status equal to the string true. The fields and the
            // message label are cleared, so the confirmation remains only in the message box.
            if (returnAPIs.code == 200 && returnAPIs.status == "true")
            {
                txt_ErrorMessage.Text = Properties.Resources.SendingDone;
                MessageBox.Show(Properties.Resources.SendingDone, Properties.Resources.SendMessage, MessageBoxButton.OK, MessageBoxImage.Information);
                txtMessage.Text = "";
                txtCountry.Text = "";
                txtEmail.Text = "";
                txtPhoneNum.Text = "";
                txtName.Text = "";
                txtSubject.Text = "";
                txt_ErrorMessage.Text = "";
            }
            else if (returnAPIs.code == 404 && returnAPIs.status == "false")
            {
                string returnMessage = "";
                if (returnAPIs.errors != null)
                {
                    foreach (var messageAPIs in returnAPIs.errors)
                    {
                        // Each error is put in front of the text so far, so errors a then b yield
                        // b, newline, a, newline; the list shows in reverse order.
                        returnMessage = messageAPIs + "\r\n" + returnMessage;
                    }
                    txt_ErrorMessage.Text = returnMessage;
                }
                else
                {
                    txt_ErrorMessage.Text = returnAPIs.message;
                }
            }
            else if (returnAPIs.code == 500 && returnAPIs.status == "false")
            {
                string returnMessage = "";
                if (returnAPIs.errors != null)
                {
                    foreach (var messageAPIs in returnAPIs.errors)
                    {
                        returnMessage = messageAPIs + "\r\n" + returnMessage;
                    }
                    txt_ErrorMessage.Text = returnMessage;
                }
                else
                {
                    txt_ErrorMessage.Text = returnAPIs.message;
                }
            }
            else
            {
                // Any other code and status pair also shows a box and clears the form; the API
                // message set here is wiped by the last line.
                txt_ErrorMessage.Text = returnAPIs.message;
                MessageBox.Show(Properties.Resources.Done, Properties.Resources.ContactUsErorr, MessageBoxButton.OK, MessageBoxImage.Information);
                txtMessage.Text = "";
                txtCountry.Text = "";
                txtEmail.Text = "";
                txtPhoneNum.Text = "";
                txtName.Text = "";
                txtSubject.Text = "";
                txt_ErrorMessage.Text = "";
            }
        }
    }
}
