/*
 * A settings dialog that copies an AppSettings object into its controls on load and writes the
 * edited values back into the session's configuration. Some values are written as soon as they
 * change: phone format, phone-prefix filter and the phone-only checkbox. The interval boxes and
 * the URL filter are only written when OK is pressed. The SdhInit flag keeps the phone-prefix
 * preview from being rebuilt while Load is still filling the controls. The preview is rebuilt
 * after Load has run.
 */
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmAutoDoskaKgSetting : UIEditForm
    {
        AppSession Session;
        private System.ComponentModel.IContainer components = null;
        private UITabControl Tab1;
        private TabPage TabOptions;
        private UITextBox FilterUrls;
        private UILabel LblFilterUrls;
        private UILabel LblSecond1;
        private UITextBox IntervalListMin;
        private UILabel LblIntervalList;
        private UILabel LblDash1;
        private UITextBox IntervalListMax;
        private UILabel LblDash2;
        private UITextBox IntervalNextPageMax;
        private UILabel LblSecond2;
        private UITextBox IntervalNextPageMin;
        private UILabel LblIntervalNextPage;
        private UILabel LblDash3;
        private UITextBox IntervalDetailMax;
        private UILabel LblSecond3;
        private UITextBox IntervalDetailMin;
        private UILabel LblIntervalDetail;
        private UISymbolButton BtnReset;
        private UITextBox Password;
        private UILabel LblPassword;
        private UITextBox Username;
        private UILabel LblUsername;
        private UILabel LblLogin;
        private UILabel LblInterval;
        private UILabel LblOptions;
        private TabPage TabFilters;
        private UICheckBox IsSaveOnlyHasPhone;
        private UILabel FilterPhoneInitialInfo;
        private UITextBox FilterPhoneInitial;
        private UILabel LblPhoneFormat;
        private UILabel LblFilterPhoneInitial;
        private UIComboBox PhoneFormat;
        /// <summary>
        /// False until Load has run SetCfg. Changing the controls in SetCfg raises their change
        /// handlers, and this flag stops those handlers from rebuilding the preview against
        /// half-filled controls.
        /// </summary>
        bool SdhInit = false;

        public FrmAutoDoskaKgSetting(AppSession session)
        {
            // The login labels and boxes are disabled, so they stay read-only.
            InitializeComponent();

            LblLogin.Enabled = false;
            LblUsername.Enabled = false;
            LblPassword.Enabled = false;

            Username.Enabled = false;
            Password.Enabled = false;

            Session = session;
            TabOptions.BackColor = BackColor;
            TabFilters.BackColor = BackColor;

            // Registering the form in App.TranslateForms before the first TranslateForm call puts
            // it on the same list as the application's other translated forms.
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            if (SdhInit) SetFilterPhoneInitial();
        }

        private void FrmAutoDoskaKgSetting_Load(object sender, EventArgs e)
        {
            SetCfg(Session.Cfg);
            // The flag is set only after SetCfg, and then the preview is built once by hand.
            // During SetCfg the guarded handlers do nothing.
            SdhInit = true;
            SetFilterPhoneInitial();
        }

        private void BtnReset_Click(object sender, EventArgs e)
        {
            // A fresh AppSettings supplies the defaults. Once the form has loaded, the change
            // handlers push the new phone values and checkbox into Session.Cfg at once. The
            // intervals and URL filter still wait for OK.
            var cfg = new AppSettings();
            SetCfg(cfg);
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Step records how far the method got, so the debug log can say where an exception
            // came from. For example, a non-numeric interval box logs "Step 3" with the conversion
            // message.
            var step = 0;
            try
            {
                step = 1;

                Session.Cfg.PhoneFormat = PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                step = 2;

                // Blank interval boxes get a default of 5 for a minimum and 7 for a maximum. The
                // default is written back into the box, so the user sees the value that is saved.
                if (IntervalListMin.Text == "") IntervalListMin.Text = "5";
                if (IntervalListMax.Text == "") IntervalListMax.Text = "7";
                if (IntervalNextPageMin.Text == "") IntervalNextPageMin.Text = "5";
                if (IntervalNextPageMax.Text == "") IntervalNextPageMax.Text = "7";
                if (IntervalDetailMin.Text == "") IntervalDetailMin.Text = "5";
                if (IntervalDetailMax.Text == "") IntervalDetailMax.Text = "7";

                if (FilterUrls.Text.Right(1) == "|||") FilterUrls.Text = FilterUrls.Text.Left(FilterUrls.Text.Length - 1);

                step = 3;
                // Every interval box is converted before any interval is stored. If one box fails,
                // none of the six interval settings or the URL filter are changed. The phone
                // values set in step 1 are already stored by then.
                foreach (var box in new[] { IntervalListMin, IntervalListMax, IntervalNextPageMin, IntervalNextPageMax, IntervalDetailMin, IntervalDetailMax })
                    Convert.ToInt32(box.Text);
                Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
                Session.Cfg.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
                Session.Cfg.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);
                Session.Cfg.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
                Session.Cfg.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);
                Session.Cfg.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
                Session.Cfg.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);
                Session.Cfg.FilterUrls = FilterUrls.Text;
                Session.LastUpdate = DateTime.Now;
            }
            catch (Exception ex)
            {
                App.Debug(string.Format("Step {0} {1}", step, ex.Message), "ERROR");
                // Setting DialogResult to None keeps the dialog open, so the user can correct the
                // input after the error box.
                DialogResult = DialogResult.None;
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit) SetFilterPhoneInitial();
        }

        public void SetCfg(AppSettings cfg)
        {
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // The combo box is selected by exact text match against the stored format string, not
            // by index.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);

            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;

            // The integers are shown as text. btnOK converts them back, so the boxes only survive
            // the round trip if they hold integers.
            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();

            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();

            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();

            FilterUrls.Text = cfg.FilterUrls;
        }

        public void TranslateForm()
        {
            var ct = CT.Current;
            Text = ct.Options;

            TabOptions.Text = ct.Options;
            TabFilters.Text = ct.Filters;

            LblLogin.Text = ct.Login;
            LblUsername.Text = ct.Username;
            LblPassword.Text = ct.Password;

            LblOptions.Text = ct.Options;
            IsSaveOnlyHasPhone.Text = ct.IsSaveOnlyHasPhone;

            LblInterval.Text = ct.Interval;
            LblIntervalList.Text = ct.GetList;
            LblIntervalNextPage.Text = ct.NextPage;
            LblIntervalDetail.Text = ct.GetDetail;

            LblSecond1.Text = ct.Seconds;
            LblSecond2.Text = ct.Seconds;
            LblSecond3.Text = ct.Seconds;

            LblFilterUrls.Text = ct.FilterBlockedUrls;


            BtnReset.Text = ct.ResetDefault;
        }

        /// <summary>
        /// This method removes every "|" from the prefix box and stores the result in Session.Cfg.
        /// It then builds the info label from the text that GetBetween extracts from the phone
        /// format, followed by the prefix and "ф". If either box is empty or an exception is
        /// caught, s stays "". The label then reads "||" followed by the translated PhoneInitial
        /// text.
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            string s = "";
            try
            {
                // Assigning Text here changes the same box whose TextChanged handler calls this
                // method.
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace("|", "");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                if (!String.IsNullOrEmpty(PhoneFormat.Text) && !String.IsNullOrEmpty(FilterPhoneInitial.Text))
                {
                    string after = PhoneFormat.Text.GetBetween("ф", "ж");
                    if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
                    {
                        var sInits = FilterPhoneInitial.Text.Split(new string[] { "|" }, StringSplitOptions.None);
                        var strList = new List<string>();
                        foreach (var sInit in sInits)
                            strList.Add(after + sInit + "ф");
                        s = string.Join("||", strList);
                    }
                }
            }
            catch (Exception ex)
            {
                App.Debug(ex.Message, "ERROR");
            }
            // The label is written outside the try, so it is updated even when building the
            // preview fails.
            FilterPhoneInitialInfo.Text = s + "||" + CT.Current.PhoneInitial;
        }

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it was created and the form is being disposed
            // explicitly. The base class then releases the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
