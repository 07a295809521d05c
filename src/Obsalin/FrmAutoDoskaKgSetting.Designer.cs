/*
 * Builds the settings dialog's controls on its two tabs and hangs the form's handlers on their events.
 */
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    partial class FrmAutoDoskaKgSetting
    {
        private void InitializeComponent()
        {
            Tab1 = new UITabControl { Dock = DockStyle.Fill };
            TabOptions = new TabPage();
            TabFilters = new TabPage();
            Tab1.TabPages.Add(TabOptions);
            Tab1.TabPages.Add(TabFilters);
            Controls.Add(Tab1);
            Tab1.BringToFront();
            ClientSize = new Size(560, 440);

            LblLogin = App.Place(TabOptions, new UILabel(), 10, 10, 200);
            LblUsername = App.Place(TabOptions, new UILabel(), 20, 40, 150);
            Username = App.Place(TabOptions, new UITextBox(), 180, 40, 200);
            LblPassword = App.Place(TabOptions, new UILabel(), 20, 70, 150);
            Password = App.Place(TabOptions, new UITextBox { PasswordChar = '*' }, 180, 70, 200);

            LblOptions = App.Place(TabOptions, new UILabel(), 10, 105, 200);
            LblInterval = App.Place(TabOptions, new UILabel(), 20, 135, 200);
            LblIntervalList = App.Place(TabOptions, new UILabel(), 20, 165, 150);
            IntervalListMin = App.Place(TabOptions, new UITextBox(), 180, 165, 50);
            LblDash1 = App.Place(TabOptions, new UILabel { Text = "-" }, 235, 165, 15);
            IntervalListMax = App.Place(TabOptions, new UITextBox(), 255, 165, 50);
            LblSecond1 = App.Place(TabOptions, new UILabel(), 315, 165, 100);
            LblIntervalNextPage = App.Place(TabOptions, new UILabel(), 20, 195, 150);
            IntervalNextPageMin = App.Place(TabOptions, new UITextBox(), 180, 195, 50);
            LblDash2 = App.Place(TabOptions, new UILabel { Text = "-" }, 235, 195, 15);
            IntervalNextPageMax = App.Place(TabOptions, new UITextBox(), 255, 195, 50);
            LblSecond2 = App.Place(TabOptions, new UILabel(), 315, 195, 100);
            LblIntervalDetail = App.Place(TabOptions, new UILabel(), 20, 225, 150);
            IntervalDetailMin = App.Place(TabOptions, new UITextBox(), 180, 225, 50);
            LblDash3 = App.Place(TabOptions, new UILabel { Text = "-" }, 235, 225, 15);
            IntervalDetailMax = App.Place(TabOptions, new UITextBox(), 255, 225, 50);
            LblSecond3 = App.Place(TabOptions, new UILabel(), 315, 225, 100);

            LblFilterUrls = App.Place(TabOptions, new UILabel(), 10, 260, 300);
            FilterUrls = App.Place(TabOptions, new UITextBox(), 20, 285, 500);
            BtnReset = App.Place(TabOptions, new UISymbolButton(), 20, 320, 150);

            LblPhoneFormat = App.Place(TabFilters, new UILabel { Text = "Phone format" }, 10, 10, 150);
            PhoneFormat = App.Place(TabFilters, new UIComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 170, 10, 200);
            PhoneFormat.Items.AddRange(new object[] { "ф+996ж 555123456", "ф0ж 555123456" });
            LblFilterPhoneInitial = App.Place(TabFilters, new UILabel { Text = "Phone initial" }, 10, 45, 150);
            FilterPhoneInitial = App.Place(TabFilters, new UITextBox(), 170, 45, 200);
            FilterPhoneInitialInfo = App.Place(TabFilters, new UILabel(), 10, 80, 520);
            IsSaveOnlyHasPhone = App.Place(TabFilters, new UICheckBox(), 10, 115, 300);

            Load += FrmAutoDoskaKgSetting_Load;
            PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
            BtnReset.Click += BtnReset_Click;
            btnOK.Click += btnOK_Click;
        }
    }
}
